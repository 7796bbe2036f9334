/*
 * Simulates a lobbed projectile. Each physics step, while alive, it raises or lowers 判断_高度 under a
 * constant downward acceleration, spins the armature, moves horizontally and tracks 判断_当前目标. Life
 * is set to zero when the projectile reaches a tracked target, or when it lands after its one
 * re-check near the ground. On that step it plays the death animation and sound, damages and
 * knocks back the direct target, and, unless blocked, splashes 40% damage over nearby rows until
 * it reaches a unit with 特性_投掷阻挡. OnTriggerEnter2D only picks the target; all damage is dealt from
 * FixedUpdate.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_鸡草子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;

    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    public bool 重判定;

    // 命中
    public bool 命中;

    //投掷值
    public bool 投掷阻挡;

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
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;

        // 本体移动
        if (Data_主属性.生命值_当前值 > 0)
        {
            // Height integrates the vertical speed. Both lines scale by game speed and 判断_速度倍率, so
            // the arc shape stays the same at any rate.
            Data_主属性.判断_高度 += Data_主属性.移动_高度速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Data_主属性.判断_速度倍率;
            // Gravity is 60 height units per second squared. A start speed of 15 peaks after 0.25
            // s at a height near 1.9.
            Data_主属性.移动_高度速度 -= 60 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Data_主属性.判断_速度倍率;

            if (Data_主属性.判断_当前目标 != null)
            {
                // 判断碰撞
                if (判断_目标判断_碰撞(Data_主属性.判断_当前目标))
                {
                    Data_主属性.生命值_当前值 = 0;
                }
                // 判断目标消失
                else if (!判断_目标判断_存活(Data_主属性.判断_当前目标))
                {
                    // Dropping a target that died or became undetectable lets OnTriggerEnter2D
                    // pick a new one.
                    Data_主属性.判断_当前目标 = null;
                }
            }


            if (!重判定)
            {
                // At 0.3 or lower, the collider is switched off and on once. This lets overlapping
                // units raise trigger enter events again just before landing.
                if (Data_主属性.判断_高度 <= 0.3f)
                {
                    重判定 = true;
                    Data_主属性.Data_Col.enabled = false;
                    Data_主属性.Data_Col.enabled = true;
                }
            }
            else
            {
                // 高度归零
                if (Data_主属性.判断_高度 <= 0)
                {
                    // Clamps height so the armature is not drawn below ground, then ends the
                    // projectile.
                    Data_主属性.判断_高度 = 0;
                    Data_主属性.生命值_当前值 = 0;
                }
            }

            // 旋转
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * -Data_主属性.判断_当前方向 * 600 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);

            // 移动
            transform.Translate(Data_主属性.移动_方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, Space.World);
        }

        // 伸长碰撞箱
        float 补救x = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(补救x + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-补救x / 2, Data_主属性.Data_Col.offset.y);
        // Updated even when the projectile is no longer alive, so the box does not jump when
        // movement stops.
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;

        // 命中判断
        if (Data_主属性.生命值_当前值 <= 0)
        {
            if (!命中)
            {
                命中 = true;
                Data_主属性.Data_Arm.animation.Play("zd_death");
                // The sound plays on landing as well as on a hit, because this block runs whenever
                // life first reaches zero.
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);

                // Direct damage needs the target to still pass the reach test at the moment of
                // landing; a target that has moved away takes nothing.
                if (Data_主属性.判断_当前目标 != null && 判断_目标判断_碰撞(Data_主属性.判断_当前目标))
                {
                    // Mechanical targets also block the splash, not just those with 特性_投掷阻挡.
                    if (Data_主属性.判断_当前目标.特性_投掷阻挡 || Data_主属性.判断_当前目标.判断_机械)
                    {
                        投掷阻挡 = true;
                    }

                    bool 防具 = false;
                    if (Data_主属性.判断_当前目标.防具_特性_仅前端保护)
                    {
                        防具 = true;
                        // Front-only armour gets its own damage call first, and the flag tells the
                        // main damage call that armour was involved.
                        输出.输出_防具伤害(gameObject, Data_主属性.判断_当前目标.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.投掷弹药);
                    }

                    输出.输出_伤害(gameObject, Data_主属性.判断_当前目标.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.投掷弹药, 防具);
                    输出.输出_状态(Data_主属性.判断_当前目标.gameObject, "受伤", 0.1f);
                    // Knockback shrinks with the target's height. A height of 1 gives 7 - 2.5 =
                    // 4.5, and any height above 2.8 gives a negative value.
                    输出.输出_状态(Data_主属性.判断_当前目标.gameObject, "一次性击退", 7 - Data_主属性.判断_当前目标.判断_身高 * 2.5f);
                }

                if (!投掷阻挡)
                {
                    List<Data_单位主属性> 扩散集合 = new List<Data_单位主属性>();

                    // Collects units from the bullet's row and the rows on both sides. Each row is
                    // fetched twice, once for the null check and once to add it.
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null) 扩散集合.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null) 扩散集合.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null) 扩散集合.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));

                    for (int a = 0; a < 扩散集合.Count; a++)
                    {
                        if (扩散集合[a] != null)
                        {
                            if (判断_目标判断(扩散集合[a]))
                            {
                                bool 防具 = false;
                                if (扩散集合[a].防具_特性_仅前端保护)
                                {
                                    防具 = true;
                                    输出.输出_防具伤害(gameObject, 扩散集合[a].gameObject, Data_主属性.攻击_伤害值 * 0.4f, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害);
                                }

                                // Splash damage is 40% of the base value. Its knockback is 5 - 2 ×
                                // height, so a height of 1 gives 3.
                                输出.输出_伤害(gameObject, 扩散集合[a].gameObject, Data_主属性.攻击_伤害值 * 0.4f, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害, 防具);
                                输出.输出_状态(扩散集合[a].gameObject, "受伤", 0.1f);
                                输出.输出_状态(扩散集合[a].gameObject, "一次性击退", 5 - 扩散集合[a].判断_身高 * 2f);

                                // Stops the splash at the first unit that blocks throws. Units
                                // later in the list are skipped, even if they are in a row already
                                // collected.
                                if (扩散集合[a].特性_投掷阻挡) break;
                            }
                        }
                    }
                }
            }
        }
    }

    // 判断目标存在
    private bool 判断_目标判断_存活(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0) return false;
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;
        if (data.特性_无法被子弹检测) return false;
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 &&
            data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 &&
            data.判断_碰撞类型 != 单位_碰撞类型.伏地) return false;
        return true;
    }

    // 判断目标是否在碰撞范围内
    private bool 判断_目标判断_碰撞(Data_单位主属性 data)
    {

        if (data.生命值_当前值 <= 0) return false;
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;
        // Height must fall between the target's base and base + 身高 × 属性修正_尺寸 + 1. A unit at 0 with
        // 身高 1.5 and size 1 is hit from 0 to 2.5.
        if (!(Data_主属性.判断_高度 >= data.判断_高度 && Data_主属性.判断_高度 <= data.判断_高度 + data.判断_身高 * data.属性修正_尺寸 + 1)) return false;
        if (data.特性_无法被子弹检测) return false;
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 &&
            data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 &&
            data.判断_碰撞类型 != 单位_碰撞类型.伏地) return false;
        // Horizontal reach is 1.5 beyond the target's 判断_厚度, measured from its centre.
        if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <= 1.5f)) return false;
        return true;
    }

    // 判断目标是否符合条件
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (!(data.生命值_当前值 > 0)) return false; // 已死亡
        // Excluding the direct target keeps the splash from damaging it a second time.
        if (data == Data_主属性.判断_当前目标) return false; // 直击目标
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false; // 无误伤
        if (data.特性_无法被子弹检测) return false; // 无法被检测到
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.伏地) return false;
        if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <= 2.5f)) return false; // 在小范围内
        // Rows are already limited by the collection above; this test also covers units whose 判断_行
        // differs from the row list they were found in.
        if (Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1) return false;
        return true;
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
                // A unit that blocks throws replaces an already chosen target; other units are
                // ignored once a target is set.
                if (Data_主属性.判断_当前目标 == null || 触发目标.特性_投掷阻挡 == true)
                {
                    if (判断_目标判断_碰撞(触发目标))
                    {
                        Data_主属性.判断_当前目标 = 触发目标;
                        if (触发目标.特性_投掷阻挡)
                        {
                            投掷阻挡 = true;
                        }
                        // Setting life to zero here defers damage to the next FixedUpdate, where
                        // the hit block runs.
                        Data_主属性.生命值_当前值 = 0;
                    }
                }   
            }
        }
    }

    // 事件响应
    private void 响应_事件响应(string type, EventObject obj)
    {
        if (obj.name == "DEATH") Destroy(gameObject);
    }

}
