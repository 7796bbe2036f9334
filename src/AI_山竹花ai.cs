/*
 * Runs a melee unit through a cycle of stand, qd, stand_mz, attack and sq states. Some transitions
 * come from the per-frame state machine and others from armature frame events named QD, SQ,
 * ATTACK_END and DEATH. A staggered repeating scan keeps the nearest valid enemy in the row as the
 * current target, and a per-frame check drops it once it stops qualifying. On the ATTACK event the
 * target takes damage scaled by how close it is, and up to two other enemies near the target take
 * splash damage at half that base share. Update runs the health, state machine, animation and
 * sorting steps in order.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Video;

public class AI_山竹花ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;

    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    private void Start()
    {
        Mannger_游戏管理器 manager = Mannger_游戏管理器.GetMannger;
        // The first scan waits for the manager's shared 检测_时间点, which is then advanced and wrapped
        // so that later units scan at staggered offsets. This scan runs whether or not the attack
        // timer is charged.
        InvokeRepeating("行动_目标集判断", manager.检测_时间点, manager.检测_时间间隔);
        manager.检测_时间点 += Time.deltaTime;
        if (manager.检测_时间点 > manager.检测_时间上限)
        {
            manager.检测_时间点 = 0;
        }

        Data_主属性.状态机_状态 = "stand";

        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);

        this.Update();
    }

    void Update()
    {
        this.行动_生命值检测();

        this.行动_状态机();
        this.行动_动画更新();
        this.行动_层更新();
    }

    private void 行动_生命值检测()
    {
        if (Data_主属性.生命值_当前值 <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    private void 行动_层更新()
    {
        this.Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100);
    }

    public string 状态机_当前动画;
    private void 行动_动画更新()
    {
        this.Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        this.Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            this.Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 0, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        // All non-attack states play at the movement-speed rate and attack plays at the
        // attack-speed rate, each with a fresh 0.8–1.2 random factor every frame.
        if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "stand_mz"|| Data_主属性.状态机_状态 == "sq" || Data_主属性.状态机_状态 == "qd")
        {
            this.Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            this.Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
    }

    private void 行动_状态机()
    {
    if (Data_主属性.判断_当前目标 != null)
        {
            if(!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

    string 当前状态 = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        // Only stand and stand_mz may request an attack, and only while attacking is allowed.
        if (Data_主属性.特征_无法攻击 == false)
        {
            if (当前状态 == "stand" || 当前状态 == "stand_mz")
            {
                状态改变_攻击();
            }
        }
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        // Path through the states: stand with a target goes to qd, the QD event gives stand_mz,
        // and stand_mz with a charged timer attacks. ATTACK_END returns to stand_mz, or to sq when
        // there is no target. stand_mz that loses its target also goes to sq, and the SQ event
        // gives stand.
        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                if (Data_主属性.判断_当前目标 != null)
                {

                    Data_主属性.状态机_状态 = "qd";
                    return;
                }
                break;
            case "stand_mz":
                if (Data_主属性.判断_当前目标 == null)
                {
                    Data_主属性.状态机_状态 = "sq";
                    return;
                }
                break;
            case "attack":

                if (Data_主属性.特征_无法攻击 == true)
                {
                    状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
            case "death":
                break;
        }
    }

    private void 行动_目标集判断()
    {
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            // The whole row is walked and each passing unit replaces the target. Because 判断_目标判断
            // rejects any unit not strictly nearer than the current target, the loop ends holding
            // the nearest one. A scan that finds none leaves the old target in place.
            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null)
                {
                    if (判断_目标判断(单位集[i]))
                    {
                        Data_主属性.判断_当前目标 = 单位集[i];
                    }
                }

            }
        }
    }

    void 状态改变_攻击()
    {
        if (Data_主属性.判断_当前目标 != null)
        {
            if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
            {
                // From stand_mz a charged timer starts the attack. From stand it only moves to qd,
                // so the attack waits for the QD event to reach stand_mz.
                if (Data_主属性.状态机_状态 == "stand_mz")
                {
                    if (Data_主属性.状态机_状态 != "attack")
                    {
                        状态机_当前动画 = "";
                        Data_主属性.状态机_状态 = "attack";
                    }
                }
                else
                {
                    Data_主属性.状态机_状态 = "qd";
                }
            }
        }
    }

    bool 判断_目标判断(Data_单位主属性 data)
    {
        // A unit at or below its 生命值_临界值 is treated as no longer a target.
        if (data.生命值_当前值 <= data.生命值_临界值)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.无 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }
        if (Data_主属性.判断_当前方向 > 0)
        {
            if (data.transform.position.x < this.transform.position.x)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x > this.transform.position.x)
            {
                return false;
            }
        }
        // Distance is measured to the target's near surface by subtracting its 判断_厚度. Example: a
        // centre 3.5 away with thickness 0.5 gives 3, which is within 攻击_范围 3 at size 1.
        if ((Vector2.Distance(this.transform.position, data.transform.position) - data.判断_厚度) > Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        if(Data_主属性.判断_当前目标 != null)
        {
            // A unit other than the current target qualifies only if it is strictly nearer by
            // surface distance, so a tie keeps the current target.
            if (data != Data_主属性.判断_当前目标 && (Vector2.Distance(this.transform.position, data.transform.position) - data.判断_厚度) >= (Vector2.Distance(this.transform.position, Data_主属性.判断_当前目标.transform.position)- Data_主属性.判断_当前目标.判断_厚度))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Chooses splash victims. It follows 判断_目标判断 but excludes the current target and accepts units
    /// whose surface distance from the current target is within 0.5 times size. It reads 判断_当前目标
    /// without a null check, and its only caller runs it while a target is held.
    /// </summary>
    bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= data.生命值_临界值)
        {
            return false;
        }
        if (data == Data_主属性.判断_当前目标)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.无 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }
        if (Data_主属性.判断_当前方向 > 0)
        {
            if (data.transform.position.x < this.transform.position.x)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x > this.transform.position.x)
            {
                return false;
            }
        }
        if ((Vector2.Distance(Data_主属性.判断_当前目标.transform.position, data.transform.position) - data.判断_厚度) > 0.5f * Data_主属性.属性修正_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
       
        return true;
    }

    private void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                // The timer restarts between -0.05 and 0.05, which staggers the recharge slightly.
                Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.05f, 0.05f);
                输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                if (Data_主属性.判断_当前目标 != null)
                {
                    float 倍率 = 0.5f;
                    // 倍率 is chosen from the horizontal surface gap compared with 攻击_范围: 0.5 by
                    // default, 1 inside the range, 2.5 inside half, and 5 inside a quarter.
                    // Example with range 4: gap 5 gives 0.5, 3 gives 1, 1.5 gives 2.5 and 0.8
                    // gives 5.
                    float 间隔 = Mathf.Abs(this.transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_厚度;
                    if (间隔 < Data_主属性.攻击_范围 * 1f)
                    {
                        倍率 = 1;
                    }
                    if (间隔 < Data_主属性.攻击_范围 * 0.5f)
                    {
                        倍率 = 2.5f;
                    }
                    if (间隔 < Data_主属性.攻击_范围 * 0.25f)
                    {
                        倍率 = 5;
                    }
                    // The main hit is sent as two equal halves of 攻击_伤害值 × 属性修正_伤害值 × 倍率 that
                    // differ only in the last flag.
                    输出.输出_伤害(this.gameObject, Data_主属性.判断_当前目标.gameObject, Data_主属性.攻击_伤害值 * 0.5f * Data_主属性.属性修正_伤害值 * 倍率, 伤害_攻击类型.刺穿, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药, false);
                    输出.输出_伤害(this.gameObject, Data_主属性.判断_当前目标.gameObject, Data_主属性.攻击_伤害值 * 0.5f * Data_主属性.属性修正_伤害值 * 倍率, 伤害_攻击类型.刺穿, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药, true);
                    输出.输出_状态(Data_主属性.判断_当前目标.gameObject, "受伤", 0.1f);
                    List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();
                    // The row list is copied into a fresh list before iterating, and a null row
                    // list leaves it empty.
                    if(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行)!=null)
                    {
                        单位集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                    }
                    int 溅射数 = 0;
                    for (int i = 0; i < 单位集.Count; i++)
                    {
                        if (单位集[i] != null)
                        {
                            if (判断_目标判断_范围(单位集[i]))
                            {
                                // Splash reuses 倍率 with the same distance bands, measured from
                                // this unit, but each splash hit is two quarter shares instead of
                                // two halves.
                                倍率 = 0.5f;
                                float 间隔2 = Mathf.Abs(this.transform.position.x - 单位集[i].transform.position.x) - 单位集[i].判断_厚度;
                                if (间隔2 < Data_主属性.攻击_范围 * 1f)
                                {
                                    倍率 = 1;
                                }
                                if (间隔2 < Data_主属性.攻击_范围 * 0.5f)
                                {
                                    倍率 = 2.5f;
                                }
                                if (间隔2 < Data_主属性.攻击_范围 * 0.25f)
                                {
                                    倍率 = 5;
                                }
                                输出.输出_伤害(this.gameObject, 单位集[i].gameObject, Data_主属性.攻击_伤害值 * 0.25f * Data_主属性.属性修正_伤害值 * 倍率, 伤害_攻击类型.刺穿, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药, false);
                                输出.输出_伤害(this.gameObject, 单位集[i].gameObject, Data_主属性.攻击_伤害值 * 0.25f * Data_主属性.属性修正_伤害值 * 倍率, 伤害_攻击类型.刺穿, 伤害_属性类型.物理, 伤害_弹药类型.直线弹药, true);
                                输出.输出_状态(单位集[i].gameObject, "受伤", 0.1f);
                                溅射数 += 1;
                                // At most two splash victims are hit per attack, taken in row-list
                                // order.
                                if(溅射数 >= 2)
                                {
                                    break;
                                }
                            }
                        }
                    }

                }
                break;
            case "ATTACK_END":
                // With no target left the unit goes to sq instead of waiting in stand_mz.
                if (Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.状态机_状态 = "stand_mz";
                }
                else
                {
                    Data_主属性.状态机_状态 = "sq";
                }
                break;
            case "QD":
                
                Data_主属性.状态机_状态 = "stand_mz";
                break;
            case "SQ":

                Data_主属性.状态机_状态 = "stand";
                break;
            case "DEATH":
                Destroy(this.gameObject);
                break;

        }
    }

}
