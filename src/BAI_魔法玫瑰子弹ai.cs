/*
 * Drives a straight-flying magic bullet. On each physics step it places and sorts its armature,
 * moves along 移动_方向 while 生命值_当前值 is above zero, and stretches its trigger box over the ground it
 * just covered. OnTriggerEnter2D spends one point of that life for each valid unit it hits, and
 * sends damage, a short 受伤 state and a random attack sound through 输出. Once life reaches zero, the
 * death animation starts once, and the armature's DEATH frame event destroys the object.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_魔法玫瑰子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;

    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    // 命中
    public  bool 命中;

    // 初始化
    private void Start()
    {
        // 动画
        Data_主属性.Data_Arm.animation.Play("zd_stand");

        // 更新
        FixedUpdate();

        // 游戏事件响应
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);

    }

    // 游戏固定循环
    private void FixedUpdate()
    {
        // 画面位置
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // 画面排序
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder =  (int)(transform.position.y * -100) +100;

        // 本体移动
        if (Data_主属性.生命值_当前值 > 0) transform.Translate(Data_主属性.移动_方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, Space.World);

        // 伸长碰撞箱
        float 补救x = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        // Widens the box by the x distance moved since the last step and shifts it toward negative
        // x by half of that, so it spans the stretch just travelled. For example, a move of 0.5
        // with thickness 0.2 gives width 0.7 and offset -0.25.
        Data_主属性.Data_Col.size = new Vector2(补救x + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-补救x / 2, Data_主属性.Data_Col.offset.y);
        // Stored so the next step can measure its own movement from here.
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;

        // 命中判断
        if (Data_主属性.生命值_当前值 <= 0)
        {
            if (!命中)
            {
                // The flag keeps the death animation from being restarted on every later step
                // while life stays at or below zero.
                命中 = true;
                Data_主属性.Data_Arm.animation.Play("zd_death");
                Data_主属性.Data_Arm.animation.timeScale = 1;
            }
        }
    }

    // 碰撞开始
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // 子弹存活
        if (Data_主属性.生命值_当前值 > 0)
        {
            Data_单位主属性 触发目标 = collision.GetComponent<Data_单位主属性>();
            if (触发目标 != null)
            {
                if (判断_目标判断(触发目标))
                {
                    Data_主属性.生命值_当前值 -= 1;
                    输出.输出_伤害(gameObject, 触发目标.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.元素, 伤害_属性类型.魔法, 伤害_弹药类型.直线弹药);
                    输出.输出_状态(触发目标.gameObject, "受伤", 0.1f);
                    // Random.Range with ints excludes the upper bound, so any clip in the list can
                    // be picked; the list must not be empty.
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                }
            }
        }
    }

    /// <summary>
    /// Accepts only living units of another camp that bullets can detect and whose collision type
    /// is 地面 or 低空.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0) return false;
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;
        if (data.特性_无法被子弹检测) return false;
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空) return false;
        return true;
    }

    // 事件响应
    private void 响应_事件响应(string type, EventObject obj)
    {
        if (obj.name == "DEATH") Destroy(gameObject);
    }

}
