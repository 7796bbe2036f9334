/*
 * Moves a straight physical bullet that hits up to 生命值_当前值 valid units. Each hit damages both the
 * target's armor and its health, and also clears its freeze. Movement, collider stretching and
 * sorting work the same way as in the other bullet scripts. When the hits run out, FixedUpdate
 * plays zd_death once at 1.5 times speed. The DEATH frame event then destroys the object.
 */
using DragonBones;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_竹笋炮子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public bool 命中;

    private void Start()
    {
         Data_主属性.Data_Arm.animation.Play("zd_stand", -1);
        // Sets the layout from the spawn position before the first physics step.
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    private void FixedUpdate()
    {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0,Data_主属性.判断_高度);
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100) + 100;
        if (Data_主属性.生命值_当前值 > 0) this.transform.Translate(Data_主属性.移动_方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
        // The collider covers the path travelled since the last step, for example a width of 0.3 +
        // 0.2 = 0.5 after moving 0.3.
        float 碰撞编移量 = Mathf.Abs(this.transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(碰撞编移量 + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(- 碰撞编移量 / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = this.transform.position.x;
        if (Data_主属性.生命值_当前值 <= 0 && !命中) 
        {
            命中 = true;
            Data_主属性.Data_Arm.animation.Play("zd_death", -1);
            // This speeds up only the death animation, so the DEATH event and the removal come
            // sooner.
            Data_主属性.Data_Arm.animation.timeScale = 1.5f;
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * UnityEngine.Random.Range(0f, 360f));
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A spent bullet ignores any further contacts.
        if (Data_主属性.生命值_当前值 <= 0) return;
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data == null) return;
        if (!判断_目标判断(data)) return;
        // Freeze is cleared before damage, even on the last hit.
        if (data.状态_冰冻 > 0)
        {
            data.状态_冰冻 = 0;
            data.状态_冻结 = 0;
        }
        Data_主属性.生命值_当前值--;
        // Armor damage is half of 攻击_伤害值 minus 0.2 for each point of the PlayerPrefs int 开关实验模式.
        // With damage 40 and the key at 1, this gives 20 - 0.2 = 19.8. An unset key reads as 0,
        // which gives 20.
        输出.输出_防具伤害(this.gameObject, data.gameObject, Data_主属性.攻击_伤害值 * 0.5f - PlayerPrefs.GetInt("开关实验模式") * 0.2f, 伤害_攻击类型.爆炸, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药);
        // Health damage is a separate call that uses the full 攻击_伤害值.
        输出.输出_伤害(this.gameObject, data.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.爆炸, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药, false);
        输出.输出_状态(data.gameObject, "受伤", 0.1f);
        输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0) return false;//穿过死者
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;//穿过同阵营
        if (data.特性_无法被子弹检测) return false;//穿过
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空) return false;//跳过碰撞类型为空中的单位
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
