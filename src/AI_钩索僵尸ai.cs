/*
 * Runs one hook-armed unit each frame by driving a string state held in Data_主属性.状态机_状态 ("stand",
 * "walk", "attack", "zq", "death") and a DragonBones armature. Update runs the health stages, the
 * state machine, the animation and the sorting order, in that order. A repeating invoke picks the
 * nearest valid enemy in the unit's row, and the state machine drops a target once it is no longer
 * valid. The armature's frame events then feed back into the same state: they play sounds, deal
 * the hook hit, pull units together, set walk pacing and destroy the object.
 */
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Per-unit data lives in Data_主属性; this component keeps only the hook cooldown, the walk pace
/// factor, the last faded animation name and the sound lists.
/// </summary>
public class AI_钩索僵尸ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;

    /// <summary>
    /// Both drop prefabs need a Data_掉落物主属性 component, because the GetComponent result is used
    /// without a check.
    /// </summary>
    public GameObject 掉落物_胳膊;
    public GameObject 掉落物_头部;
    //(1)行动_生命值检测—>死亡，触发Death的动画，生成掉落物
    //(2)行动_状态机—>Attack 攻击目标触发attack动画 Walk 前进触发walk动画 Stand 站立触发Stand动画
    //(3)行动_动画更新—>更新当前动画状态
    //(最下层:行动_层更新—>更新Y轴的层次)
    #region 行动_光影动画触发

    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    /// <summary>
    /// Each sound list must hold at least one clip before it is played, because Random.Range(0, 0)
    /// returns 0 and indexing an empty list throws.
    /// </summary>
    public List<AudioClip> 音效_攻击障碍 = new List<AudioClip>();
    public List<AudioClip> 音效_吞噬 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();

    private void Start()
    {
        //检测间隔_初始化
        var mannger = Mannger_游戏管理器.GetMannger;
        // The first call waits for the manager's shared 检测_时间点 value, and later calls repeat every
        // 检测_时间间隔, so units started in the same frame scan at different times.
        InvokeRepeating(nameof(行动_目标集判断), mannger.检测_时间点, mannger.检测_时间间隔);
        // Each unit advances the shared start offset by one frame time. With deltaTime 0.02 and
        // the offset at 0, three units created together first scan at 0, 0.02 and 0.04.
        mannger.检测_时间点 += Time.deltaTime;
        if (mannger.检测_时间点 > mannger.检测_时间上限)
        {
            // Wrapping to 0 past 检测_时间上限 keeps first-scan delays bounded however many units spawn.
            mannger.检测_时间点 = 0;
        }
        //状态机初始化
        Data_主属性.状态机_状态 = "stand";
        //骨骼事件初始化
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        
        // Runs the per-frame steps once during Start, so the stand animation is faded in and the
        // sorting order set right away.
        Update();
    }

    /// <summary>
    /// Health runs first so a death found this frame overrides the state machine. Animation runs
    /// after the state machine so a new state gets its animation in the same frame.
    /// </summary>
    private void Update()
    {
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
    }
    /// <summary>
    /// 生命值_临界状态 moves through stages 0, 1, 2 and 3. The checks are sequential ifs, so one large hit
    /// can pass several stages in a single call: dropping from 200 to 10 with 临界值 40 goes from
    /// stage 0 to stage 2 at once.
    /// </summary>
    private void 行动_生命值检测()
    {
        //死亡临界状态
        if (Data_主属性.生命值_临界状态 == 0 && Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.5f + Data_主属性.生命值_临界值)
        {
            var 靠前手 = Data_主属性.Data_Arm.armature.GetSlot("右手");
            靠前手.displayIndex = 1;
            靠前手.displayController = "death0";
            Data_主属性.生命值_临界状态 = 1;
            // When 无尽创建 is true, stage 1 skips both the limb sound and the arm drop.
            if (Data_主属性.无尽创建 == false)
            {
                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                var loot = Instantiate(掉落物_胳膊, transform.position, Quaternion.identity).GetComponent<Data_掉落物主属性>();
                // The drop's image copies the unit's facing sign and size. It sits 0.6 × size
                // above 判断_高度, and Y落点 records the unit's current y.
                loot.图像.localScale = new Vector3(Data_主属性.判断_当前方向 *  Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                loot.图像.transform.localPosition = new Vector2(0 , Data_主属性.判断_高度 + 0.6f * Data_主属性.属性修正_尺寸);
                loot.Y落点 = transform.position.y;
                loot.尺寸 = Data_主属性.属性修正_尺寸;
            }
        }

        // The first term is multiplied by zero, so this threshold is exactly 生命值_临界值, for example
        // 40.
        if (Data_主属性.生命值_临界状态 == 1 && Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0 + Data_主属性.生命值_临界值)
        {
            var 头1 = Data_主属性.Data_Arm.armature.GetSlot("头部");
            // In DragonBones a displayIndex of -1 shows nothing, so the 头部 and 嘴 slots are hidden.
            头1.displayIndex = -1;
            头1.displayController = "null";
            var 头2 = Data_主属性.Data_Arm.armature.GetSlot("嘴");
            头2.displayIndex = -1;
            头2.displayController = "null";
            Data_主属性.生命值_临界状态 = 2;
            // Unlike stage 1, the limb sound at this stage plays even when 无尽创建 is true; only the
            // head drop is skipped.
            输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
            if (Data_主属性.无尽创建 == false)
            {
                var 头部掉落物 = Instantiate(掉落物_头部, transform.position, Quaternion.identity).GetComponent<Data_掉落物主属性>();
                头部掉落物.图像.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                头部掉落物.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + 2f * Data_主属性.属性修正_尺寸);
                头部掉落物.Y落点 = transform.position.y;
                头部掉落物.尺寸 = Data_主属性.属性修正_尺寸;
            }
        }

        if (Data_主属性.生命值_临界状态 == 2)
        {
            // At stage 2 health drains by 30 per second of game-speed time. A unit reaching 40
            // dies about 1.33 s later at speed 1.
            Data_主属性.生命值_当前值 -= 30 * Time.deltaTime *  Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        
        //死亡临界状态
        if (Data_主属性.生命值_当前值 <= 0)
        {
            // This runs on every frame while health is at or below 0. Stage 3 stops the drain, and
            // no transition in the state machine leaves "death".
            Data_主属性.状态机_状态 = "death";
            Data_主属性.生命值_临界状态 = 3;
        }
    }

    //Y轴顺序
    private void 行动_层更新()
    {
        // The order is -100 × y, truncated. y = 1.234 gives -123, so lower units draw in front,
        // and y values closer than 0.01 can share an order.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int) (transform.position.y * -100);
    }

    //动画更新
    private void 行动_动画更新()
    {
        ///★方向修正
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 *  Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // The hook cooldown grows with scaled time until it reaches 抓取间隔_上限, and then stops
        // changing until it is reset.
        if (抓取间隔 < 抓取间隔_上限)
        {
            抓取间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        // A fade starts only when the state string differs from the last one faded. The clip name
        // is the state plus "0", so "zq" plays "zq0".
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            int index = 0;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + index, -1, -1, 0,null ,AnimationFadeOutMode.SameLayerAndGroup);
        }
        // Each timeScale gets a new random 0.8 to 1.2 factor every frame, which jitters playback
        // speed.
        if (Data_主属性.状态机_状态 == "stand")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "walk")
        {
            // Walk speed is divided by size, so a unit of size 2 plays its walk cycle at half the
            // rate.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 / Data_主属性.属性修正_尺寸 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "zq")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "death")
        {
            // Death ignores the move and attack modifiers and uses only the global speed and game
            // speed.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        //动画间触发器（抓斗动画）
        if (Data_主属性.判断_当前目标 != null &&  抓取间隔 >= 抓取间隔_上限)
        {
            if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "walk")
            {
                抓取间隔 = 0;
                Data_主属性.状态机_状态 = "zq";
            }
        }
    }
    
    //状态机
    public string 状态机_当前动画;
    /// <summary>
    /// 移动速率 is set by the WALK1 and WALK2 frame events and zeroed outside walk. Walking therefore
    /// moves nothing until the first WALK1 event.
    /// </summary>
    public float 移动速率;
    public float 抓取间隔;
    public float 抓取间隔_上限;
    private void 行动_状态机()
    {
        // The current target passes its own nearest check, so it is dropped only when it is dead,
        // out of range, behind the unit, in another row or otherwise ineligible.
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false)
        {
            Data_主属性.判断_当前目标 = null;
        }

        // Both transitions test this snapshot. A switch to "attack" still lets 状态改变_移动 run, but
        // that method needs no target, while attack needs one, so the two never both fire.
        var state = Data_主属性.状态机_状态;
        if (Data_主属性.特征_无法攻击 == false)
        {
            if (state == "stand" || state == "walk")
            {
                状态改变_攻击();
            }
        }

        if (Data_主属性.特征_无法移动 == false)
        {
            if (state ==  "stand")
            {
                状态改变_移动();
            }
        }

        if (state != "walk")
        {
            移动速率 = 0;
        }
        //每状态的持续判断项
        switch (Data_主属性.状态机_状态)
        {
            case "stand":
            {
                //没有目标的情况下，使用move自动索敌

                break;
            }
            case "walk":
            {
                if (Data_主属性.特征_无法移动)
                {
                    Data_主属性.状态机_状态 = "stand";
                    break;
                }

                // A walking unit that cannot attack stops in front of its target instead of
                // walking through it.
                if (Data_主属性.特征_无法攻击 && Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.状态机_状态 = "stand";
                    break;
                }
                // Distance per frame is direction × 移动_移动速度 × 移动速率 × modifiers × deltaTime × game
                // speed. With all of them at 1 and 移动速率 0.2, the unit moves 0.2 units per second.
                transform.Translate(new Vector2(Data_主属性.判断_当前方向, 0) * Data_主属性.移动_移动速度 * 移动速率 * Data_主属性.属性修正_移动速度 * Data_主属性.属性修正_全局速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
                break;
            }
            case "attack":
            {
                if (Data_主属性.特征_无法攻击)
                {
                    Data_主属性.状态机_状态 = "stand";
                    break;
                }

                if (Data_主属性.判断_当前目标 != null)
                {
                    // At stage 2 or beyond the attack state keeps running but deals no damage.
                    if (Data_主属性.生命值_临界状态 < 2)
                    {
                        // Damage is applied every frame and scaled by deltaTime, so 攻击_伤害值 acts as
                        // damage per second.
                        输出.输出_伤害(gameObject, Data_主属性.判断_当前目标.gameObject, Data_主属性.攻击_伤害值 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.啃食近战, false);
                        if (Data_主属性.判断_当前目标.生命值_当前值 <= 0)
                        {
                            // The eat sound plays when the target drops to 0. On the next frame
                            // the target check clears the dead target.
                            输出.输出_音效(音效_吞噬[Random.Range(0, 音效_吞噬.Count)]);
                        }
                    }
                }
                else
                {
                    Data_主属性.状态机_状态 = "stand";
                }

                break;
            }
            case "death":
                break;
        }

    }

    #endregion

    #region 单位判断相关

    /// <summary>
    /// Every unit that passes 判断_目标判断 overwrites the target, and later units must be strictly
    /// nearer, so the scan ends on the nearest valid unit; ties keep the earlier one. Row 0 skips
    /// the scan, and finding nothing leaves the old target in place.
    /// </summary>
    private void 行动_目标集判断()
    {
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 单位集.Count; i++)
            {
                var 单位 = 单位集[i];
                if (单位 == null)
                {
                    continue;
                }
                if (判断_目标判断(单位))
                {
                    Data_主属性.判断_当前目标 = 单位;
                }
            }
        }
    }
    
    //搜索敌人
    private void 状态改变_攻击()
    {
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 单位集.Count; i++)
            {
                var 单位 = 单位集[i];
                if (单位 == null)
                {
                    continue;
                }
                if (判断_目标判断2(单位) && Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.状态机_状态 = "attack";
                }
            }
        }
    }

    private void 状态改变_移动()
    {
        if (Data_主属性.判断_当前目标 == null)
        {
            Data_主属性.状态机_状态 = "walk";
        }
    }

    
    //搜索敌人
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
        {
            return false;
        }
        //阵营判断
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        //碰撞类型判断
        if (data.判断_碰撞类型 != 单位_碰撞类型.无 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低矮 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }
        //方向判断
        if (Data_主属性.判断_当前方向 > 0)
        {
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
        //范围判断
        if (Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 > Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
        {
            return false;
        }
        //行判断
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        //最近目标判断
        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标 && Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 >= Vector2.Distance(transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_厚度)
            {
                return false;
            }
        }
        return true;
    }
    
    //用于转换状态
    private bool 判断_目标判断2(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
        {
            return false;
        }
        //阵营判断
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        //碰撞类型判断
        if (data.判断_碰撞类型 != 单位_碰撞类型.无 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低矮 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }
        //方向判断
        if (Data_主属性.判断_当前方向 > 0)
        {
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
        //范围判断
        if (Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 > Data_主属性.攻击_范围 / 100 * Data_主属性.属性修正_尺寸)
        {
            return false;
        }
        //行判断
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        //最近目标判断
        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标 && Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 >= Vector2.Distance(transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_厚度)
            {
                return false;
            }
        }
        return true;
    }

    private bool 判断_抓取范围(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
        {
            return false;
        }
        //阵营判断
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        //碰撞类型判断
        if (data.判断_碰撞类型 != 单位_碰撞类型.无 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低矮 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }
        //方向判断
        if (Data_主属性.判断_当前方向 > 0)
        {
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
        //范围判断
        if (Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 > Data_主属性.攻击_范围 / 10 * Data_主属性.属性修正_尺寸)
        {
            return false;
        }
        //行判断
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        //最近目标判断
        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标 && Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 >= Vector2.Distance(transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_厚度)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Frame event names come from obj.name, as set in the armature's animation data.
    /// </summary>
    private void 响应_事件响应(string type, EventObject obj)
    {
        var eTxt = obj.name;
        switch (eTxt)
        {
            case "ATTACK":
            {
                // ATTACK only plays a sound and sends a 0.1 s "受伤" state; the damage comes from
                // the attack state each frame.
                if (Data_主属性.判断_当前目标 != null && Data_主属性.生命值_临界状态 < 2) //存在目标，且能够攻击
                {
                    if (Data_主属性.判断_当前目标.判断_障碍物)
                    {
                        输出.输出_音效(音效_攻击障碍[Random.Range(0, 音效_攻击障碍.Count)]);
                    }
                    else
                    {
                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    }
                    输出.输出_状态(Data_主属性.判断_当前目标.gameObject,"受伤",0.1f);
                }
                break;
}
            //攻击帧
            case "ZQ":
            {
                if (Data_主属性.判断_当前目标 != null) //存在目标
                {
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    //进行一次范围检测
                    List<Data_单位主属性> 集合 = new List<Data_单位主属性>();
                    // The row list is copied into a new list first, so the loop walks a fixed
                    // snapshot.
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                    {
                        集合.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                    }
                    for (int i = 0; i < 集合.Count; i++)
                    {
                        var data = 集合[i];
                        if (data == null)
                        {
                            continue;
                        }
                        // Because of the nearest check, only the current target and units strictly
                        // nearer than it are hit.
                        if (判断_抓取范围(data))//范围内目标，依次行动
                        {    //造成伤害
                            // The hook hit is a single blow of 3 × 攻击_伤害值 × the damage modifier,
                            // not scaled by time, and each unit hit resets the hook cooldown.
                            输出.输出_伤害(gameObject , data.gameObject ,Data_主属性.攻击_伤害值 * 3 *  Data_主属性.属性修正_伤害值  ,伤害_攻击类型.钝伤, 伤害_属性类型.物理 ,伤害_弹药类型.常规近战 ,false);
                            输出.输出_状态(data.gameObject,"受伤",0.1f);
                            抓取间隔 = 0;
                        }
                    }
                }
                break;
            }
            case "ZQ_END":
            {
                // The hook ends in stand, so a target lost during the hook leaves the zombie free
                // to walk on.
                Data_主属性.状态机_状态 = "stand";
                // Row 0 or no target leaves the state at "stand".
                if (Data_主属性.判断_当前目标 != null && Data_主属性.判断_行 != 0)
                {
                    List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
                    for (int i = 0; i < 单位集.Count; i++)
                    {
                        var 单位 = 单位集[i];
                        if (单位 != null)
                        {
                            if (判断_抓取范围(单位) == true)//范围内目标，依次行动
                            {
                                if (Data_主属性.判断_当前目标 != null)
                                {
                                    // A target no taller than 1.5 is pulled to this unit's
                                    // position. A taller one pulls this unit to the target
                                    // instead.
                                    if (Data_主属性.判断_当前目标.判断_身高 <= 1.5f)
                                    {
                                        Data_主属性.判断_当前目标.transform.position = transform.position;
                                    }

                                    if (Data_主属性.判断_当前目标 != null && Data_主属性.判断_当前目标.判断_身高 > 1.5f)
                                    {
                                        transform.position = Data_主属性.判断_当前目标.transform.position;
                                    }
                                }

                                // Both branches set the state the same way from 判断_目标判断2, so the
                                // last non-null unit in the list decides. If that unit is outside
                                // attack range, the result is "walk".
                                if (判断_目标判断2(单位) == false)
                                {
                                    Data_主属性.状态机_状态 = "walk";
                                }

                                if (判断_目标判断2(单位) == true)
                                {
                                    Data_主属性.状态机_状态 = "stand";
                                }
                            }

                            if (判断_抓取范围(单位) == false)
                            {
                                if (判断_目标判断2(单位) == false)
                                {
                                    Data_主属性.状态机_状态 = "walk";
                                }

                                if (判断_目标判断2(单位) == true)
                                {
                                    Data_主属性.状态机_状态 = "stand";
                                }
                            }
                        }
                    }
                }
                break;
}
            //死亡时的文字方法
            case "DEATH":
                // DEATH removes the whole object, so the death animation must fire this event for
                // the unit to disappear.
                Destroy(gameObject);
                break;
            case "DEATH_SOUND":
                输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);
                break;
            case "WALK1":
                // WALK1 and WALK2 alternate the pace between 1 and 0.2, so movement pulses with
                // the walk cycle.
                移动速率 = 1;
                break;
            case "WALK2":
                移动速率 = 0.2f;
                break;
        }
    }
    #endregion
}
