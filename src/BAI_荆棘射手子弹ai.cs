/*
 * Moves a piercing bullet whose damage drops to 75% after each unit it hits, for example 40, 30,
 * 22.5. Blocking armor or 特性_穿透抵挡 stops it and sets 弹开. That flag keeps FixedUpdate from
 * destroying the bullet, so zd_death plays and its DEATH event removes it. When the bullet runs
 * out of hits normally, FixedUpdate destroys it right away.
 */
using DragonBones;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_荆棘射手子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    /// <summary>
    /// 弹开 marks a stop by a blocking target and holds back the immediate Destroy in FixedUpdate.
    /// </summary>
    public bool 命中, 弹开;

    private void Start()
    {
         Data_主属性.Data_Arm.animation.Play("zd_stand", -1);
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    private void FixedUpdate()
    {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0,Data_主属性.判断_高度);
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100) + 100;
        if (Data_主属性.生命值_当前值 > 0) this.transform.Translate(Data_主属性.移动_方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
        float 碰撞编移量 = Mathf.Abs(this.transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(碰撞编移量 + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(- 碰撞编移量 / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = this.transform.position.x;
        // After a normal last hit, the object is destroyed at once. After a block, it waits for
        // the death animation.
        if (Data_主属性.生命值_当前值 <= 0 && !命中 && ! 弹开)
        {
            命中 = true;
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data_主属性.生命值_当前值 <= 0) return;
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data == null) return;
        if (!判断_目标判断(data)) return;
        Data_主属性.生命值_当前值--;
        // && binds tighter than ||, so either blocking armor or 特性_穿透抵挡 stops the bullet. The
        // damage calls below still run.
        if (data.防具_当前值 > 0 && data.防具_名称 != "" && data.防具_特性_穿透抵挡 || data.特性_穿透抵挡)
        {
            弹开 = true;
            Data_主属性.生命值_当前值 = 0;
            Data_主属性.Data_Arm.animation.Play("zd_death", -1);
        }
        else
        {
            // The hit sound plays only when the bullet was not stopped.
            输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
        }
        bool 免疫 = false;
        // Front-only or partial armor without 穿透抵挡 takes armor damage, and 免疫 = true is passed on
        // to the health damage call.
        if (data.防具_特性_仅前端保护 || data.防具_特性_仅局部保护)
        {
            if (!data.防具_特性_穿透抵挡)
            {
                免疫 = true;
                输出.输出_防具伤害(this.gameObject, data.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.刺穿, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药);
            }
        }
        输出.输出_状态(data.gameObject, "受伤", 0.1f);
        输出.输出_伤害(this.gameObject, data.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.刺穿, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药, 免疫);
        // The reduction happens after every hit, including the one that stopped the bullet.
        Data_主属性.攻击_伤害值 *= 0.75f;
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
