/*
 * Drives a unit that waits in stand until a foe is in reach on its row, then switches to attack,
 * moves onto that foe and deals area damage around itself. Each frame, Update checks health, runs
 * the stand/attack state machine, refreshes the animation and sets the draw order, all through the
 * shared Data_主属性. A repeating scan keeps 判断_当前目标 set to the nearest valid foe. DragonBones frame
 * events steer the attack: WALK1 switches collision to 飞行 and starts moving toward 位置, WALK0 stops
 * moving, ATTACK deals the damage and zeroes the unit's own health, and DEATH destroys the object.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;

public class AI_窝瓜ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    /// <summary>
    /// World point the unit moves toward while 移动 is set; it starts at the spawn position and,
    /// during attack, follows the current target.
    /// </summary>
    public Vector2 位置;

    public List<AudioClip> 音效_准备攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    /// <summary>
    /// Set by the WALK1 frame event and cleared by WALK0; the attack state moves the unit only
    /// while this is true.
    /// </summary>
    public bool 移动 = false;
    /// <summary>
    /// Set by WALK1 and not cleared anywhere in this class; while true, facing no longer follows
    /// the target and the draw order is raised by 100.
    /// </summary>
    public bool 攻击 = false;

    /// <summary>
    /// Name of the state whose animation is playing; blanking it makes the next 行动_动画更新 fade the
    /// animation in again.
    /// </summary>
    public string 状态机_当前动画;

    void Start()
    {
        // For 无尽创建 units the spawn point comes from 初始位置, and it is applied before 位置 is captured.
        if (Data_主属性.无尽创建)
        {
            transform.position = Data_主属性.初始位置;
        }
        位置 = transform.position;
        Mannger_游戏管理器 Mannger = Mannger_游戏管理器.GetMannger;
        // The target scan starts at once and repeats every 检测_时间间隔 seconds, independent of the
        // frame rate.
        InvokeRepeating("行动_目标集判断", 0, Mannger.检测_时间间隔);
        // Advances the manager's shared 检测_时间点 and wraps it to 0 past 检测_时间上限; AI_竹笋炮ai uses this
        // counter as its scan delay.
        Mannger.检测_时间点 += Time.deltaTime;

        if (Mannger.检测_时间点 > Mannger.检测_时间上限)
        {
            Mannger.检测_时间点 = 0;
        }
        Data_主属性.状态机_状态 = "stand";
        // Armature frame events drive movement, damage and removal through 响应_事件响应.
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // Runs one full Update at once, so scale, animation and draw order are set before the
        // first frame.
        Update();
    }

    void Update()
    {
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
    }

    void 行动_生命值检测()
    {
        // Destroys only in stand, so the zero health set by the ATTACK event mid attack does not
        // end the object; the DEATH frame event does that.
        if (Data_主属性.生命值_当前值 <= 0 && Data_主属性.状态机_状态 == "stand")
        {
            Destroy(gameObject);
        }
    }

    void 行动_层更新()
    {
        if (攻击)
        {
            // Draw order drops as y rises, so lower units draw in front: y = 2 gives -200, or -100
            // once 攻击 is set.
            Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100f) + 100;
        }
        else
        {
            Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
        }

    }

    void 行动_动画更新()
    {
        // A negative 判断_当前方向 mirrors the unit horizontally, and every axis is scaled by 属性修正_尺寸.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            // Animations are named as the state plus "0", such as "attack0"; fading in only on a
            // change keeps a running animation from restarting every frame.
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 0.ToString(), -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        if (Data_主属性.状态机_状态 == "stand")
        {
            // Speed is recomputed every frame with a fresh 0.8–1.2 random factor, so playback
            // jitters around the product of the speed modifiers.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }

    void 行动_状态机()
    {
        // Drops a target that fails the filter; 判断_目标判断 accepts the current target against itself,
        // so only health, faction, detection, collision type, range or row can drop it.
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false)
        {
            Data_主属性.判断_当前目标 = null;
        }

        string StateName = Data_主属性.状态机_状态;

        // Facing follows the target, or 前进方向 when there is none, only until 攻击 is set.
        if (攻击 == false)
        {
            if (Data_主属性.判断_当前目标 == null)
            {
                Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
            }
            else
            {
                if (transform.position.x > Data_主属性.判断_当前目标.transform.position.x)
                {
                    Data_主属性.判断_当前方向 = -1;
                }
                else
                {
                    Data_主属性.判断_当前方向 = 1;
                }
            }
        }


        if (Data_主属性.特征_无法攻击 == false)
        {
            // Entering attack needs only a target here; the attack interval is not checked.
            if (StateName == "stand")
            {
                状态改变_攻击();
            }
        }

        // The interval grows in scaled time up to 攻击_间隔上限, and in this class it gates only the
        // scan in 行动_目标集判断.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }

        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                {


                    break;
                }
            case "attack":
                {
                    Data_主属性.特征_无敌 = true;
                    if (移动)
                    {
                        // Snaps onto 位置 when it is within one frame's step, so the unit does not
                        // overshoot. With speed 5, delta 0.02 and game speed 1 the step is 0.1, so
                        // a unit 0.08 away lands exactly on the point.
                        if (Vector2.Distance(transform.position, 位置) <= Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度)
                        {
                            transform.position = 位置;
                        }
                        else
                        {
                            this.transform.Translate((位置 - (Vector2)transform.position).normalized * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, Space.World);
                        }
                    }
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        // 位置 is refreshed after the move, so the unit chases where the target
                        // stood last frame; with no target it keeps the last point.
                        位置 = Data_主属性.判断_当前目标.transform.position;
                    }
                    break;
                }
            case "death":
                {

                    break;
                }
        }

    }

    private void 行动_目标集判断()
    {
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
        {
            if (Data_主属性.判断_行 != 0)
            {
                // Scans only its own row; a unit whose row is 0 never scans.
                List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
                for (int i = 0; i < 单位集.Count; i++)
                {
                    // No break: 判断_目标判断 accepts a unit other than the current target only if it is
                    // strictly nearer, so each hit keeps a running minimum and the loop ends on
                    // the nearest unit in reach. On ties the earlier unit stays.
                    if (单位集[i] != null && 判断_目标判断(单位集[i]))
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
            if (Data_主属性.状态机_状态 != "attack")
            {
                状态机_当前动画 = "";
                Data_主属性.状态机_状态 = "attack";
            }
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= data.生命值_临界值) { return false; }
        if (this.Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        if (data.特性_无法被单位检测) { return false; }
        // Only 地面, 低矮, 伏地, 低空 and 飞行 collision types can be hit.
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.伏地 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.飞行) { return false; }

        // The target's 判断_厚度 is subtracted from the distance: with range 3 and size 1, a unit 3.5
        // away with thickness 0.6 counts as 2.9 and is in reach.
        if (Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
        {
            if (data.判断_行 == Data_主属性.判断_行)
            {
                //找当前目标
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (data != Data_主属性.判断_当前目标)
                    {
                        //比较单位到目标的距离
                        if (Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 < Vector2.Distance(transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_厚度)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // The current target compared with itself always passes, which keeps it
                        // through the per-frame recheck.
                        return true;
                    }
                }
                return true;
            }
        }
        return false;
    }
    private bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= data.生命值_临界值) { return false; }
        if (this.Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        if (data.特性_无法被单位检测) { return false; }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.伏地 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.飞行) { return false; }

        // Splash reach is fixed at twice 属性修正_尺寸, measured centre to centre, and ignores 攻击_范围 and
        // 判断_厚度.
        if (Vector2.Distance(transform.position, data.transform.position) <= 2 * Data_主属性.属性修正_尺寸)
        {
            if (data.判断_行 == Data_主属性.判断_行)
            {
                return true;
            }
        }
        return false;
    }

    void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                {
                    Data_主属性.生命值_当前值 = 0;
                    List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();
                    // The row list is copied first; if the manager returns null, the copy stays
                    // empty and nothing is hit.
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                    {
                        单位集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                    }
                    for (int i = 0; i < 单位集.Count; i++)
                    {
                        if (单位集[i] != null && 判断_目标判断_范围(单位集[i]))
                        {
                            bool 仅前端保护 = false;
                            if (单位集[i].防具_特性_仅前端保护)
                            {
                                仅前端保护 = true;
                            }
                            // Units with 判断_体型 at most 1 take 1.5× damage, so 攻击_伤害值 40 becomes
                            // 60.
                            if (单位集[i].判断_体型 <= 1)
                            {
                                输出.输出_伤害(gameObject, 单位集[i].gameObject, Data_主属性.攻击_伤害值 * 1.5f, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害, 仅前端保护);
                            }
                            else
                            {
                                输出.输出_伤害(gameObject, 单位集[i].gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害, 仅前端保护);
                            }
                            输出.输出_状态(单位集[i].gameObject, "受伤", 0.1f);
                            // PlayerPrefs.GetInt returns 0 for a missing key, so 沉重 applies only
                            // when the setting is 1.
                            if (PlayerPrefs.GetInt("开关实验模式") == 1)
                            {
                                输出.输出_状态(单位集[i].gameObject, "沉重", 3f);
                            }
                        }
                    }
                    // Resets collision to 地面, undoing the 飞行 set by WALK1.
                    Data_主属性.判断_碰撞类型 = 单位_碰撞类型.地面;
                    // In water the strike ends here and skips the camera shake and the sound.
                    if (Data_主属性.判断_在水中)
                    {
                        Data_主属性.特性_可下水 = false;
                        break;
                    }
                    Mannger_镜头管理器.GetMannger.震动(0.2f);
                    // Integer Random.Range excludes its upper bound, so every clip can be picked;
                    // an empty list makes the index throw.
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    break;
                }
            case "DEATH":
                {
                    Destroy(gameObject);
                    break;
                }
            case "ZB":
                {
                    输出.输出_音效(音效_准备攻击[Random.Range(0, 音效_准备攻击.Count)]);
                    break;
                }
            case "WALK0":
                {
                    移动 = false;
                    break;
                }
            case "WALK1":
                {
                    // While the unit is 飞行, the collision filters see it differently; this event
                    // also starts the movement and sets the 攻击 lock.
                    Data_主属性.判断_碰撞类型 = 单位_碰撞类型.飞行;
                    移动 = true;
                    攻击 = true;
                    break;
                }
        }
    }
}
