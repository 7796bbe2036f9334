/*
 * Drives a straight bullet that deals blast fire damage to the first valid unit it touches, then
 * splash damage to other units in the same row nearby. FixedUpdate moves it and stretches its
 * collider back to the previous x, and starts the death animation once 生命值_当前值 is used up.
 * OnTriggerEnter2D checks the direct hit with 判断_目标判断 and each splash target with 判断_目标判断_范围. The
 * DEATH frame event destroys the object.
 */
using DragonBones;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_燃爆豌豆火焰子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public bool 命中;
    /// <summary>
    /// Splash damage for the next unit in the splash loop. Each splash hit multiplies it by 0.75,
    /// and the smaller value stays on the field for later contacts, e.g. 20, 15, 11.25.
    /// </summary>
    private float 溅射伤害 = 20;

    private void Start()
    {
        Data_主属性.Data_Arm.animation.Play("hzd_stand", -1);
        // Runs one step right away so the armature position, sorting order and collider are set
        // before the first physics step.
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    private void FixedUpdate()
    {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0,Data_主属性.判断_高度);
        // Lower units draw on top: y = 1.5 gives -150 + 100 = -50, and y = -1 gives 200.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100) + 100;
        if (Data_主属性.生命值_当前值 > 0) this.transform.Translate(Data_主属性.移动_方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
        // The collider is widened by the distance moved since the last step and shifted back by
        // half of it, so it spans from the old x to the new x. Moving 0.3 with thickness 0.2 gives
        // width 0.5 and offset -0.15.
        float 碰撞编移量 = Mathf.Abs(this.transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(碰撞编移量 + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(- 碰撞编移量 / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = this.transform.position.x;
        // 命中 makes this death setup run only once, and the random rotation varies how the death
        // animation looks.
        if (Data_主属性.生命值_当前值 <= 0 && !命中) 
        {
            命中 = true;
            Data_主属性.Data_Arm.animation.Play("hzd_death", -1);
            Data_主属性.Data_Arm.animation.timeScale = 1;
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * UnityEngine.Random.Range(0f, 360f));
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data_主属性.生命值_当前值 <= 0) return;
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data == null) return;
        if (!判断_目标判断(data)) return;
        // Each valid contact uses one point of 生命值_当前值, which works as a hit counter.
        Data_主属性.生命值_当前值--;
        bool 免疫 = false;
        // && binds tighter than ||. The test is true for a unit with 特性_穿透抵挡, or for a unit with
        // remaining, named armor that has 防具_特性_穿透抵挡. Such a hit still deals the direct damage,
        // but it ends the bullet and skips unfreezing and splash.
        if (data.防具_当前值 > 0 && data.防具_名称 != "" && data.防具_特性_穿透抵挡 || data.特性_穿透抵挡)
        {
            免疫 = true;
            Data_主属性.生命值_当前值 = 0;
            Data_主属性.Data_Arm.animation.Play("hzd_death", -1);
        }
        输出.输出_伤害(this.gameObject, data.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.爆炸, 伤害_属性类型.火焰, 伤害_弹药类型.直线弹药, false);
        输出.输出_状态(data.gameObject, "受伤", 0.1f);
        // The int overload of Random.Range excludes the upper bound, so the chosen index is valid
        // when the list is not empty.
        输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
        if (免疫) return;
        if (data.状态_冰冻 > 0)
        {
            data.状态_冰冻 = 0;
            data.状态_冻结 = 0;
        }
        // Row units are copied into a separate list before the loop reads them.
        List<Data_单位主属性> 群体 = new List<Data_单位主属性>();
        if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
        {
            群体.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
        }
        for (int i = 0; i < 群体.Count; i++)
        {
            // Nothing here excludes the unit hit directly, so it can take splash as well if it is
            // still alive and in the row list.
            if (群体[i] == null || !判断_目标判断_范围(群体[i])) continue;
            {
                // A blocking unit ends the loop, so units after it in list order take no splash,
                // however close they are.
                if (群体[i].防具_当前值 > 0 && 群体[i].防具_名称 != "" && 群体[i].防具_特性_穿透抵挡 || 群体[i].特性_穿透抵挡) break;
                输出.输出_伤害(this.gameObject, 群体[i].gameObject, 溅射伤害, 伤害_攻击类型.爆炸, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害, false);
                溅射伤害 *= 0.75f;
                输出.输出_状态(群体[i].gameObject, "受伤", 0.1f);
                if (群体[i].状态_冰冻 > 0)
                {
                    群体[i].状态_冰冻 = 0;
                    群体[i].状态_冻结 = 0;
                }
            }
        }

    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0) return false;//穿过死者
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;//穿过同阵营
        if (data.特性_无法被子弹检测) return false;//穿过
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空) return false;//跳过碰撞类型为空中的单位
        return true;
    }

    private bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0) return false;//穿过死者
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;//穿过同阵营
        if (data.特性_无法被子弹检测) return false;//穿过
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空) return false;//跳过碰撞类型为空中的单位
        // The gap minus 判断_厚度 must be at most 2. For example, a gap of 2.5 with thickness 0.6
        // gives 1.9, which passes.
        if (!(Mathf.Abs(this.transform.position.x - data.transform.position.x) - data.判断_厚度 <= 2) || Data_主属性.判断_行 != data.判断_行) return false;//判断范围为2，处在同行的僵尸
        return true;
    }

    private void 响应_事件响应(string type, EventObject eventObject)  //接受动画事件触发回调
    {
        if (eventObject.name == "DEATH")
        {
            Destroy(gameObject);
        }
    }
}
