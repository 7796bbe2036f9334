/*
 * Controls a slime zombie unit: each frame it checks health, runs a string-keyed state machine
 * (stand, walk, attack, death_fh, fh, death), then pushes facing, scale, animation speed and sort
 * order to a DragonBones armature. Targets are found on a repeating timer that scans the unit's
 * row for the closest valid enemy. Armature frame events feed back into the state machine by
 * setting revive timers, flags and states. A random colour sets resistances at start, and a death
 * with the critical counter below 3 is followed by a revival that re-rolls the colour the first
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_百变史莱姆僵尸ai : MonoBehaviour
{
    //移动数据
    public Data_单位主属性 Data_主属性;

    //状态机数据
    public string 状态机_当前动画;
    //死亡时间
    public float 复活时间;
    public bool 死亡状态;
    public bool 第一次抉择;
    public bool 第二次抉择;
    //触发音效
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_攻击障碍 = new List<AudioClip>();
    public List<AudioClip> 音效_吞噬 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();
    private void Start()
    {
        Mannger_游戏管理器 manager = Mannger_游戏管理器.GetMannger;
        // Each unit's first target scan starts at the manager's shared time point, which then
        // advances by deltaTime and wraps to 0 past its limit, so units spawned in one frame are
        // staggered; with deltaTime 0.02, three units start scanning at 0, 0.02 and 0.04.
        InvokeRepeating("行动_目标集判断", manager.检测_时间点, manager.检测_时间间隔);
        manager.检测_时间点 = manager.检测_时间点 + Time.deltaTime;
        if (manager.检测_时间点 > manager.检测_时间上限)
        {
            manager.检测_时间点 = 0;
        }

        //初始化数据
        Data_主属性.状态机_状态 = "stand";
        // The integer Random.Range excludes its upper bound, so 颜色 is 1, 2 or 3.
        int 颜色 = Random.Range(1, 4);
        // Colour 1 removes explosion resistance and marks fire, 2 only marks blue, 3 removes
        // physical resistance; the flag keeps this from running when it is already set.
        if (!第一次抉择)
        {
            if (颜色 == 1)
            {
                Data_主属性.状态_爆炸抗性 = 0;
                Data_主属性.火色 = 1;
               
            }
            if (颜色 == 2)
            {
                Data_主属性.蓝色 = 1;
            }
            if (颜色 == 3)
            {
                Data_主属性.状态_物理抗性 = 0;
                Data_主属性.白色 = 1;
            }
            第一次抉择 = true;
        }
        // The listener must be attached before the armature plays, because ATTACK, SW, SW_END, FH
        // and DEATH events drive sounds and state changes.
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);
        // Running one Update here applies scale, animation and sort order in the spawn frame
        // itself.
        Update();
    }
    // Update is called once per frame
    void Update()
    {
        //行动
        行动_生命值检测();
        // Health is checked before the state machine so a death state set this frame is handled by
        // the same frame's switch.
        行动_状态机();

        //输出
        行动_动画更新();
        行动_层更新();
    }
    /// <summary>
    /// 行动_生命值检测
    /// </summary>
    void 行动_生命值检测()
    {
        // Below 3 the death can be revived; at 3 or more the head and mouth slots are hidden and
        // the counter is pinned at 4, and this repeats every frame while health stays at or below
        // 0.
        if (Data_主属性.生命值_当前值 <= 0 && Data_主属性.生命值_临界状态 < 3)
        {
            Data_主属性.状态机_状态 = "death_fh";
        }
        if (Data_主属性.生命值_当前值 <= 0 && Data_主属性.生命值_临界状态 >= 3)
        {
            DragonBones.Slot 头 = Data_主属性.Data_Arm.armature.GetSlot("头部");
            头.displayIndex = -1;
            Data_主属性.状态机_状态 = "death";
            头.displayController = "null";

            DragonBones.Slot 嘴 = Data_主属性.Data_Arm.armature.GetSlot("嘴");
            嘴.displayIndex = -1;
            嘴.displayController = "null";
            Data_主属性.生命值_临界状态 = 4;
        }
    }
    void 行动_层更新()
    {
        // Lower units draw in front: y = 1.25 gives order -125, y = 0.5 gives -50.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y* -100);
    }
    /// <summary>
    /// 行动_动画更新
    /// </summary>
    void 行动_动画更新()
    {
        //输出状态
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
       // A negative direction mirrors the unit on x while keeping size uniform.
       Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
       Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        //动画状态切换
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画次序 = 0;
            // The animation restarts only when the state changes; its name is the state plus "0",
            // such as "walk0".
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 动画次序.ToString(), -1f, -1);
        }
        //动画更新
        if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "fh")
        {
            // Speed is re-rolled each frame with a 0.8 to 1.2 jitter; walking also divides by size
            // so larger units step more slowly.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 *  Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "walk")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 / Data_主属性.属性修正_尺寸 *  Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "death" || Data_主属性.状态机_状态 == "death_fh")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }
    /// <summary>
    /// 行动_状态机
    /// </summary>
    void 行动_状态机()
    {
        //目标消失
        if (Data_主属性.判断_当前目标 != null)
        {
            // A target that has died, left range or otherwise fails the check is dropped so the
            // unit can walk again.
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
            }
        }
        //状态转换事件：只有站立和行走时可以改变到其他状态
        if (!Data_主属性.特征_无法攻击)
        {
            // Attack can start only from stand or walk, and walking only from stand with no
            // target, so death and revival states are never interrupted here.
            if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "walk")
            {
                状态改变_攻击();
            }
        }
        if (!Data_主属性.特征_无法移动 && Data_主属性.状态机_状态 == "stand")
        {
            状态改变_移动();
        }
        //运行时间更新
        if (复活时间 > 0)
        {
            // The revive countdown, set to 6 by the SW event, runs faster or slower with the same
            // speed modifiers as movement.
            复活时间 = 复活时间 - Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        //状态机运行
        switch (Data_主属性.状态机_状态)
        {
            case "stand":
               
                break;
            case "walk":
                if (Data_主属性.特征_无法移动)
                {
                    Data_主属性.状态机_状态 = "stand";
                    break;
                }
                // A unit that cannot attack stops when something is targeted instead of walking
                // through it.
                if (Data_主属性.特征_无法攻击)
                {
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        Data_主属性.状态机_状态 = "stand";
                        break;
                    }
                    
                }
                transform.Translate(new Vector2(Data_主属性.判断_当前方向, 0) * Data_主属性.移动_移动速度 * Data_主属性.属性修正_移动速度 * Data_主属性.属性修正_全局速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
                break;
            case "attack":
                if (Data_主属性.特征_无法攻击)
                {
                    Data_主属性.状态机_状态 = "stand";
                    break;
                }
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.生命值_临界状态 < 3)
                    {
                        // Damage is applied continuously, scaled by frame time: damage 10 with
                        // deltaTime 0.02 and all modifiers 1 deals 0.2 per frame.
                        输出.输出_伤害(this.gameObject, Data_主属性.判断_当前目标.gameObject, Data_主属性.攻击_伤害值 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.啃食近战, false);
                        // The swallow sound plays when this frame's damage finishes the target;
                        // the next frame's target check then drops it.
                        if (Data_主属性.判断_当前目标.生命值_当前值 <= 0)
                        {
                            输出.输出_音效(音效_吞噬[Random.Range(0, 音效_吞噬.Count)]);
                        }
                    }
                }
                else
                {
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
            case "death_fh":
            
                // Revival needs both the SW_END event and an expired timer; health is refilled and
                // "fh" holds until the FH event returns the unit to stand.
                if (死亡状态 && 复活时间 <= 0)
                {
                    Data_主属性.状态机_状态 = "fh";
                    Data_主属性.生命值_当前值 = Data_主属性.生命值_上限值;
                    死亡状态 = false;
                    int 颜色 = Random.Range(1, 4);
                    // Unlike the start roll, each branch writes all five fields so the previous
                    // colour's resistances are cleared.
                    if (!第二次抉择)
                    {
                        if (颜色 == 1)
                        {
                            Data_主属性.状态_爆炸抗性 = 0;
                            Data_主属性.火色 = 1;
                            Data_主属性.蓝色 = 0;
                            Data_主属性.状态_物理抗性 = 1;
                            Data_主属性.白色 = 0;
                        }
                        if (颜色 == 2)
                        {
                            Data_主属性.蓝色 = 1;
                            Data_主属性.状态_爆炸抗性 = 1;
                            Data_主属性.火色 = 0;
                            Data_主属性.状态_物理抗性 = 1;
                            Data_主属性.白色 = 0;
                        }
                        if (颜色 == 3)
                        {
                            Data_主属性.状态_物理抗性 = 0;
                            Data_主属性.白色 = 1;
                            Data_主属性.蓝色 = 0;
                            Data_主属性.状态_爆炸抗性 = 1;
                            Data_主属性.火色 = 0;
                        }
                        第二次抉择 = true;
                    }
                    

                }
                break;
            case "death":
               
                break;
        }
    }
    /// <summary>
    /// 行动_目标集判断
    /// </summary>
    void 行动_目标集判断()
    {
        // Row 0 means the unit has no row and skips scanning.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            //一排单位的各个参数判断
            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null)
                {
                    // Every passing unit is assigned, but the check rejects anything not strictly
                    // closer than the current target, so the last assignment is the nearest.
                    if (判断_目标判断(单位集[i]))
                    {
                        Data_主属性.判断_当前目标 = 单位集[i];
                    }
                }
            }
        }
    }
    /// <summary>
    /// 状态改变_攻击
    /// </summary>
    void 状态改变_攻击()
    {
        if (Data_主属性.判断_当前目标 != null)
        {
            Data_主属性.状态机_状态 = "attack";
        }
    }
    /// <summary>
    /// 状态改变_移动
    /// </summary>
    void 状态改变_移动()
    {
        if (Data_主属性.判断_当前目标 == null)
        {
            Data_主属性.状态机_状态 = "walk";
        }
    }

    /// <summary>
    /// 判断_目标判定
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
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
        // Only units whose collision type is 空无, 低空 or 低矮 can be targeted.
        if (data.判断_碰撞类型 != 单位_碰撞类型.空无 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }
        //目标判断
        if (Data_主属性.判断_当前方向 > 0)
        {
            // Units behind the unit by more than their own thickness are ignored: facing right at
            // x = 5, a target of thickness 0.5 at x = 4.4 is rejected since 4.4 < 4.5.
            if (data.transform.position.x < transform.position.x - data.判断_厚度)
            {
                return false;
            }

        }

        else
        {
            if (data.transform.position.x > transform.position.x + data.判断_厚度)
            {
                return false;
            }

        }
        // Reach is edge to edge: attack range 1 at size 1.2 allows a gap up to 1.2 after
        // subtracting the target's thickness.
        if (Vector2.Distance(this.transform.position, data.transform.position) - data.判断_厚度 > (Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸))
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标)
            {

                // On equal distance the current target is kept, which stops switching between two
                // equidistant units.
                if (Vector2.Distance(this.transform.position, data.transform.position) - data.判断_厚度 >= Vector2.Distance(this.transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_厚度)
                {
                    return false;
                }

            }
        }
        return true;
    }
    /// <summary>
    /// 事件响应_借口
    /// </summary>
    /// <param name="A"></param>
    void 事件响应_伤害(object[] A)
    {
        // A[2] holds the damage attribute type; fire damage ignites the slime for 2 seconds.
        if ((伤害_属性类型)A[2] == 伤害_属性类型.火焰)
        {
            输出.输出_状态(this.gameObject, "史莱姆点燃", 2f);
        }
        if (Data_主属性.生命值_当前值 <= 0 && Data_主属性.状态_史莱姆点燃 > 0)
        {
            // Dying while ignited sets the counter to 3, which makes this death permanent.
            Data_主属性.生命值_临界状态 = 3;
        }

    }
    void 响应_事件响应(string type, DragonBones.EventObject obj)
    {
        switch (obj.name)
        {
            default:
                break;
            case "ATTACK":
                // This event only plays sound and shows the hit status; the damage itself is dealt
                // in the attack state.
                if (Data_主属性.判断_当前目标 != null && Data_主属性.生命值_临界状态 < 3)
                {
                    if (Data_主属性.判断_当前目标.判断_障碍物)
                    {
                        输出.输出_音效(音效_攻击障碍[Random.Range(0, 音效_攻击障碍.Count)]);
                    }
                    else
                    {
                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    }
                    输出.输出_状态(Data_主属性.判断_当前目标.gameObject, "受伤", 0.1f);
                }
                break;
            case "DEATH_SOUND":
                输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);
                break;
            case "SW":
                // Each death animation raises the critical counter and shows the head image at
                // that index.
                复活时间 = 6f;
                Data_主属性.生命值_临界状态 =Data_主属性.生命值_临界状态 + 1;
                DragonBones.Slot 头 = Data_主属性.Data_Arm.armature.GetSlot("头部");
                头.displayIndex = Data_主属性.生命值_临界状态;
                头.displayController = "null";
                break;
            case "SW_END":
                死亡状态 = true;
                break;
            case "FH":
                Data_主属性.状态机_状态 = "stand";
                break;
            case "DEATH":
                // The end of the final death animation removes the unit's object.
                Destroy(this.gameObject);
                break;
        }
    }
}
