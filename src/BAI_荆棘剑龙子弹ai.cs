/*
 * Moves a straight piercing bullet that damages up to 生命值_当前值 units. It can also apply a timed
 * 荆棘剑龙BUFF status to each unit it hits. When the hits run out, FixedUpdate destroys the object at
 * once and plays no death animation. The buff is given only to living units that do not block and
 * are not immune. It spawns a visual object only when the unit has no active buff.
 */
using DragonBones;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_荆棘剑龙子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public GameObject 物体_BUFF;
    public bool 命中;

    private void Start()
    {
         Data_主属性.Data_Arm.animation.Play("zd_stand", -1);
        // Sets the position, sorting and collider before the first physics step.
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    private void FixedUpdate()
    {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0,Data_主属性.判断_高度);
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100) + 100;
        if (Data_主属性.生命值_当前值 > 0) this.transform.Translate(Data_主属性.移动_方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
        // Stretches the collider over the distance moved since the last step. For example, a move
        // of 0.4 with thickness 0.2 gives a width of 0.6 and an offset of -0.2.
        float 碰撞编移量 = Mathf.Abs(this.transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(碰撞编移量 + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(- 碰撞编移量 / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = this.transform.position.x;
        if (Data_主属性.生命值_当前值 <= 0 && !命中)
        {
            命中 = true;
            // Removal happens here and does not wait for the DEATH frame event.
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
        输出.输出_伤害(this.gameObject, data.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.刺穿, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药, false);
        输出.输出_状态(data.gameObject, "受伤", 0.1f);
        输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
        // Damage is already applied by this point. These checks only decide the buff: blocking
        // armor, 特性_穿透抵挡, units that are not 判断_生物, and 特性_免疫负面效果 all skip it.
        if (data.防具_当前值 > 0 && data.防具_名称 != "" && data.防具_特性_穿透抵挡) return;
        if (data.特性_穿透抵挡) return;
        if (!data.判断_生物) return;
        if (data.特性_免疫负面效果) return;
        // Without an active buff, a new TX_荆棘剑龙Buff is spawned and bound to the unit. If a buff is
        // active, only the status call runs again.
        if (data.状态_荆棘剑龙BUFF <= 0)
        {
            TX_荆棘剑龙Buff Buff = Instantiate(物体_BUFF).GetComponent<TX_荆棘剑龙Buff>();
            Buff.Data_主属性 = data;
            // Sets the buff height above the scaled body: 身高 2 and 尺寸 1.2 give 2.4 + 0.5 = 2.9.
            Buff.高度 = data.判断_身高 * data.属性修正_尺寸 + 0.5f;
        }
        输出.输出_状态(data.gameObject, "荆棘剑龙BUFF", 5f);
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
