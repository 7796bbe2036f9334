/*
 * Drives one zombie unit each frame: it turns zero health into "death", advances a string-keyed
 * state machine, plays the DragonBones animation matching the state and re-sorts its sprite by
 * height. A repeating timer scans the unit's row for the nearest valid enemy, and that target lets
 * the state machine start the chain "gd" → "qwj" → "tc" → "gd". A full 召唤间隔 timer, or standing
 * past x ±12.5 with no target, switches "gd" to "walk". DragonBones frame events apply the
 * effects: area hits over three rows, sounds, camera shake, state resets and, at "WALK_END", a
 * teleport that spawns damage-redirecting boxes.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using UnityEngine.Rendering;

public class AI_高手僵尸ai : MonoBehaviour
{
    //引用

    #region 引用_单位参数
    public Data_单位主属性 Data_主属性;//单位主属性
    /// <summary>
    /// Prefab cloned once per qualifying row at "WALK_END"; it must carry both a Data_单位主属性 and an
    /// AI_替受伤害跟随ai component, or the setup that follows the clone fails.
    /// </summary>
    [Tooltip("实际输出")] public GameObject 物体_伤害判断;
    [Tooltip("远程攻击物体")] public GameObject 子弹_枪炮;
    public GameObject 子弹_导弹;
    public GameObject 特效_召唤;
    #endregion

    #region 引用_部位参数
    [Tooltip("目标位置_枪炮")] public Vector3 枪炮攻击位置;
    public float 枪炮攻击高度;

    public GameObject 掉落物_碎片1;
    public GameObject 掉落物_碎片2;
    public GameObject 掉落物_碎片3;
    public GameObject 掉落物_碎片4;
    public GameObject 掉落物_碎片5;
    public GameObject 掉落物_碎片6;
    public GameObject 掉落物_碎片7;
    #endregion

    #region 引用_数量值
    /// <summary>
    /// Timer that fills toward 召唤间隔_上限 at the same scaled rate as the attack timer; once full it
    /// lets "gd" switch to "walk".
    /// </summary>
    public float 召唤间隔;
    [Tooltip("判定点检测间隔,秒")] public float 召唤间隔_上限;
    /// <summary>
    /// Last state whose animation was started; Update compares it with the live state to fade in a
    /// new clip only on change.
    /// </summary>
    [Tooltip("上一个状态")] public string 状态机_当前动画;
    /// <summary>
    /// Set to 0.2 or 1 by the "WALK0"/"WALK1" frame events and forced to 0 in every frame whose
    /// state was not "walk" when the frame began.
    /// </summary>
    [Tooltip("行走速度")] public float 移动速率;

    public List<GameObject> 召唤僵尸 = new List<GameObject>();

    public List<AudioClip> 音效_死亡 = new List<AudioClip>();
    public List<AudioClip> 音效_召唤 = new List<AudioClip>();
    public List<AudioClip> 音效_近战攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_枪炮攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_导弹攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_铁桶 = new List<AudioClip>();
    public List<AudioClip> 音效_脚步 = new List<AudioClip>();

    #endregion

    // Start is called before the first frame update

    void Start()
    {
        // Staggers target scans: each unit starts its repeating scan at the shared time point,
        // then pushes that point forward by one frame's delta, wrapping to 0 past the limit, so
        // units spawned in different frames do not all scan together.
        var Mannger = Mannger_游戏管理器.GetMannger;
        //按间隔开启集合判断
        InvokeRepeating("行动_目标集判断", Mannger.检测_时间点, Mannger.检测_时间间隔);
        //间隔递增
        Mannger.检测_时间点 += Time.deltaTime;
        if (Mannger.检测_时间点 > Mannger.检测_时间上限)
        {
            Mannger.检测_时间点 = 0;
        }

        //状态机初始化
        Data_主属性.状态机_状态 = "gd";
        // Frame events from the armature drive every attack, sound, death and teleport effect, so
        // this subscription must exist before any animation plays.
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);

        //执行
        Update();
    }
    //更新
#pragma warning disable IDE0051 // 删除未使用的私有成员
    void Update()
#pragma warning restore IDE0051 // 删除未使用的私有成员
    {
        // Order matters: health first so a dead unit's "death" state is animated in the same
        // frame, and the state machine before the animation update so a new state fades in without
        // a one-frame delay.
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();

    }

    private void 行动_生命值检测()
    {
        if (Data_主属性.生命值_当前值 <= 0)
        {
            Data_主属性.状态机_状态 = "death";
        }
    }
    private void 行动_层更新()
    {
        // Lower units draw in front: y = 2.5 gives order -250, y = -1 gives 100.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(-100f * this.transform.position.y);
    }
    private void 行动_动画更新()
    {
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        // A negative direction mirrors the sprite on x while the size modifier scales all three
        // axes evenly.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);



        //动画计时
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // Grows only while below the cap, so it may overshoot by one frame's step; any check
            // against the cap then passes.
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        if (召唤间隔 < 召唤间隔_上限)
        {
            召唤间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }

        //动画状态响应
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画次序 = 0;
            // Clip names are the state plus "0", e.g. "walk" plays "walk0"; fading out the same
            // layer and group stops the previous state's clip.
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 动画次序.ToString(), -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        //动画更新
        if (Data_主属性.状态机_状态 == "stand")
        {
            // The random factor is drawn anew every frame, so playback speed jitters rather than
            // staying fixed per unit.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "walk" || Data_主属性.状态机_状态 == "gd")
        {
            // Dividing by size slows the walk cycle of larger units, e.g. size 2 halves the rate.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * 0.9f * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 / Data_主属性.属性修正_尺寸 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "tc" || Data_主属性.状态机_状态 == "qwj")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(1.3f, 1.4f);
        }
        if (Data_主属性.状态机_状态 == "death")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }

    private void 行动_状态机()
    {
        // A target that has died, switched faction or moved out of range is dropped here so the
        // attack check below cannot use it.
        if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标))
        {
            Data_主属性.判断_当前目标 = null;

        }

        // Snapshot taken before the two checks, so a switch to "walk" inside the movement check
        // still lets the attack check run this frame; the attack check guards itself by re-reading
        // the live state.
        string NowStatus = Data_主属性.状态机_状态;//同步动画状态

        //移动判断
        if (NowStatus == "gd" && Data_主属性.特征_无法移动 == false)
        {
            状态改变_移动();
        }
        //攻击判断
        if (NowStatus == "gd" && Data_主属性.特征_无法攻击 == false)
        {
            状态改变_攻击();
        }
        if (NowStatus != "walk")
        {
            // Uses the snapshot, so the frame that enters "walk" also zeroes the rate until a
            // "WALK" frame event sets it.
            移动速率 = 0;
        }

        switch (Data_主属性.状态机_状态)
        {
            case "walk":

                // Once in "walk", losing the ability to move, or being unable to attack while
                // holding a target, drops the unit to "stand".
                if (Data_主属性.特征_无法移动)
                {
                    Data_主属性.状态机_状态 = "stand";
                }
                if (Data_主属性.特征_无法攻击 && Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.状态机_状态 = "stand";
                }

                break;
            default:
                break;
        }
    }

    private void 行动_目标集判断()
    {
        // Row 0 is never scanned, so a unit there keeps no target from this method.
        if (Data_主属性.判断_行 != 0)
        {
            var 单位集 = new List<Data_单位主属性>();
            单位集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));


            // Each accepted candidate overwrites the target, and the range check rejects anyone
            // not strictly closer than the current target, so the loop ends on the nearest valid
            // unit in the row.
            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null && 判断_目标判断(单位集[i]))
                {
                    Data_主属性.判断_当前目标 = 单位集[i];
                }
            }


        }

    }

    private void 状态改变_攻击()
    {
        if (召唤间隔 >= 召唤间隔_上限)
        {
            // Starts a "walk" only from the idle "gd" state and restarts the timer.
            if (Data_主属性.状态机_状态 == "gd")
            {
                Data_主属性.状态机_状态 = "walk";//开始出现
                召唤间隔 = 0f;
            }

        }

        //非免疫状态
        if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.状态机_状态 == "gd" && Data_主属性.状态机_状态 != "walk")
        {
            // The attack timer is zeroed here and again at "QWJ_END" and "ATTACK_END".
            Data_主属性.状态机_状态 = "qwj";//开始攻击
            Data_主属性.攻击_间隔 = 0;
        }
    }

    private void 状态改变_移动()
    {
        if (Data_主属性.判断_当前目标 == null)
        {
            // Only with no target: facing right while left of x = -12.5, or facing left while
            // right of x = 12.5, starts a walk.
            if (Data_主属性.判断_当前方向 > 0 && this.transform.position.x < -12.5f || Data_主属性.判断_当前方向 < 0 && this.transform.position.x > 12.5f)//move前先锁定目标 分开出生和行间走动
            {
                Data_主属性.状态机_状态 = "walk";//开始前进                 
            }
        }
    }





    /// <summary>
    /// Main targeting filter: a living, detectable enemy of an allowed collision type, in front, in
    /// the same row and within scaled attack range, which also beats any current target on
    /// distance.
    /// </summary>
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
        {
            return false;
        }

        //从上向下 按行走动 非自身角色 集合刷新 集体判断 
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        //无法设置目标 跳过
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        if (!(data.判断_碰撞类型 == 单位_碰撞类型.低空 || data.判断_碰撞类型 == 单位_碰撞类型.飞行 || data.判断_碰撞类型 == 单位_碰撞类型.低矮 || data.判断_碰撞类型 == 单位_碰撞类型.伏地 || data.判断_碰撞类型 == 单位_碰撞类型.无))
        {
            return false;
        }

        //方向响应
        if (Data_主属性.判断_当前方向 > 0)
        {
            // Facing right, a unit slightly behind still counts within its thickness: self at x 0,
            // thickness 0.5, a unit at -0.4 passes and one at -0.6 fails.
            if (data.transform.position.x < this.transform.position.x - data.判断_厚度)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x > this.transform.position.x + data.判断_厚度)
            {
                return false;
            }
        }
        //攻击范围响应 采用Vector2.Distance取离生成点最近的部分 
        if (!(Vector2.Distance(this.transform.position, data.transform.position) - data.判断_厚度 <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸 && data.判断_行 == Data_主属性.判断_行))
        {
            return false;
        }
        //距离当前目标远响应,非本体
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标 && !(Vector2.Distance(this.transform.position, data.transform.position) - data.判断_厚度 < Vector2.Distance(this.transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_厚度))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Splash filter for the strike events: allows only ground-level collision types and uses a
    /// fixed horizontal reach of 3 × size, with no row check because the caller already gathers
    /// three rows.
    /// </summary>
    bool 判断_目标判断_近战范围(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
        {
            return false;
        }

        //从上向下 按行走动 非自身角色 集合刷新 集体判断
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        //无法设置目标 跳过
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        //方向响应
        if (Data_主属性.判断_当前方向 > 0)
        {
            // Unlike the main filter, no thickness allowance here: any unit even slightly behind
            // is excluded.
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
        if (!(data.判断_碰撞类型 == 单位_碰撞类型.低矮 || data.判断_碰撞类型 == 单位_碰撞类型.伏地 || data.判断_碰撞类型 == 单位_碰撞类型.无))
        {
            return false;
        }



        //攻击范围响应 
        if (!(Mathf.Abs(this.transform.position.x - data.transform.position.x) - data.判断_厚度 <= 3 * Data_主属性.属性修正_尺寸))
        {
            return false;
        }


        return true;
    }
    /// <summary>
    /// Selects allies rather than enemies: same faction, not the current target, living,
    /// detectable, in front, ground-level, within 100 × size on x.
    /// </summary>
    bool 判断_目标判断_BF范围(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
        {
            return false;
        }

        //从上向下 按行走动 非同种类型角色 集合刷新 集体判断
        if (data == Data_主属性.判断_当前目标)
        {
            return false;
        }

        //阵营响应
        if (Data_主属性.判断_阵营 != data.判断_阵营)
        {
            return false;
        }

        //无法设置目标 跳过
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        //方向响应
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
        if (!(data.判断_碰撞类型 == 单位_碰撞类型.低矮 || data.判断_碰撞类型 == 单位_碰撞类型.伏地 || data.判断_碰撞类型 == 单位_碰撞类型.无))
        {
            return false;
        }

        //攻击范围响应 
        if (!(Mathf.Abs(this.transform.position.x - data.transform.position.x) - data.判断_厚度 <= 100 * Data_主属性.属性修正_尺寸))
        {
            return false;
        }


        return true;
    }

    //伤害响应
    void 事件响应_伤害(object[] A)
    {
        // The attack type is at index 1 of the message arguments.
        var 伤害类型 = (伤害_攻击类型)A[1];
        // Only these three attack types on a unit that still has armor and is idle in "gd" play a
        // clip; other hits make no sound here.
        if (伤害类型 == 伤害_攻击类型.毁伤 || 伤害类型 == 伤害_攻击类型.穿伤 || 伤害类型 == 伤害_攻击类型.钝伤)
        {

            if (Data_主属性.防具_当前值 > 0 && Data_主属性.状态机_状态 == "gd")
            {
                // Random.Range with int bounds excludes the upper one, so every index is valid
                // provided the list holds at least one clip.
                输出.输出_音效(音效_铁桶[Random.Range(0, 音效_铁桶.Count)]);
            }
        }
    }

    void 响应_事件响应(string type, EventObject obj)
    {
        // Dispatches on the name of the DragonBones frame event that fired.
        string eventName = obj.name;

        switch (eventName)
        {
            case "ATTACK_1":
                输出.输出_音效(音效_近战攻击[Random.Range(0, 音效_近战攻击.Count)]);
                Mannger_镜头管理器.GetMannger.震动(0.15f);
                var 攻击1目标集 = new List<Data_单位主属性>();
                // Gathers the unit's own row and the two rows numbered below it, skipping any row
                // the manager returns as null.
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                {
                    攻击1目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
                {
                    攻击1目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2) != null)
                {
                    攻击1目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2));
                }
                for (int i = 0; i < 攻击1目标集.Count; i++)
                {


                    //检测范围响应
                    if (攻击1目标集[i] != null && 判断_目标判断_近战范围(攻击1目标集[i]))
                    {
                        // Damage is 3 × base × modifier, e.g. base 20 with modifier 1.2 deals 72;
                        // every unit that passes the melee filter is hit, not just the current
                        // target.
                        输出.输出_伤害(this.gameObject, 攻击1目标集[i].gameObject, Data_主属性.攻击_伤害值 * 3 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.常规近战,false);

                        输出.输出_状态(攻击1目标集[i].gameObject, "受伤", 0.1f);
                    }

                }

                break;
            case "ATTACK_2":
                输出.输出_音效(音效_枪炮攻击[Random.Range(0, 音效_枪炮攻击.Count)]);
                Mannger_镜头管理器.GetMannger.震动(0.15f);
                var 攻击2目标集 = new List<Data_单位主属性>();
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                {
                    攻击2目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
                {
                    攻击2目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2) != null)
                {
                    攻击2目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2));
                }
                for (int i = 0; i < 攻击2目标集.Count; i++)
                {


                    //检测范围响应
                    if (攻击2目标集[i] != null && 判断_目标判断_近战范围(攻击2目标集[i]))
                    {
                        // The strongest hit: 5 × base × modifier, e.g. base 20 with modifier 1.2
                        // deals 120.
                        输出.输出_伤害(this.gameObject, 攻击2目标集[i].gameObject, Data_主属性.攻击_伤害值 * 5 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.常规近战,false);

                        输出.输出_状态(攻击2目标集[i].gameObject, "受伤", 0.1f);
                    }

                }
                break;
            case "ATTACK_3":
                输出.输出_音效(音效_近战攻击[Random.Range(0, 音效_近战攻击.Count)]);
                Mannger_镜头管理器.GetMannger.震动(0.15f);
                var 攻击3目标集 = new List<Data_单位主属性>();
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                {
                    攻击3目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
                {
                    攻击3目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2) != null)
                {
                    攻击3目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2));
                }
                for (int i = 0; i < 攻击3目标集.Count; i++)
                {


                    //检测范围响应
                    if (攻击3目标集[i] != null && 判断_目标判断_近战范围(攻击3目标集[i]))
                    {
                        输出.输出_伤害(this.gameObject, 攻击3目标集[i].gameObject, Data_主属性.攻击_伤害值 * 3 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.常规近战,false);
                        输出.输出_状态(攻击3目标集[i].gameObject, "受伤", 0.1f);

                    }

                }
                break;
            case "JJ_SOUND":
                // Sound only; no damage or shake.
                输出.输出_音效(音效_导弹攻击[Random.Range(0, 音效_导弹攻击.Count)]);

                break;
            case "ATTACK_4":
                输出.输出_音效(音效_近战攻击[Random.Range(0, 音效_近战攻击.Count)]);
                Mannger_镜头管理器.GetMannger.震动(0.15f);
                var 攻击4目标集 = new List<Data_单位主属性>();
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                {
                    攻击4目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
                {
                    攻击4目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2) != null)
                {
                    攻击4目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2));
                }
                for (int i = 0; i < 攻击4目标集.Count; i++)
                {


                    //检测范围响应
                    if (攻击4目标集[i] != null && 判断_目标判断_近战范围(攻击4目标集[i]))
                    {
                        输出.输出_伤害(this.gameObject, 攻击4目标集[i].gameObject, Data_主属性.攻击_伤害值 * 3 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.常规近战,false);

                        输出.输出_状态(攻击4目标集[i].gameObject, "受伤", 0.1f);

                    }

                }
                break;
            case "DEATH_END":
                // Removes the unit when its death animation reaches this event.
                Object.Destroy(this.gameObject);
                break;
            case "ATTACK_END":
                Data_主属性.攻击_间隔 = 0;
                Data_主属性.状态机_状态 = "gd";
                // Setting the timer to 10 means that with a cap of 10 or less the next frame turns
                // "gd" straight into "walk"; e.g. cap 8 gives 10 ≥ 8.
                召唤间隔 = 10f;
                break;
            case "QWJ_END":
                Data_主属性.攻击_间隔 = 0;
                // Ends the "qwj" phase and moves on to "tc"; the chain returns to "gd" only at
                // "ATTACK_END".
                Data_主属性.状态机_状态 = "tc";
                break;
            case "WALK_END":
                Data_主属性.状态_全息花圈 = 1f;
                // Teleports to a random point with x in [-13, 8] and y in [-7, 4].
                transform.position = new Vector3(Random.Range(-13f, 8f), Random.Range(-7f, 4f), 0);

                Data_主属性.攻击_间隔 = 0;
                召唤间隔 = 0f;
                Data_主属性.状态机_状态 = "gd";
                this.gameObject.layer = 11;

                Data_行单位集主属性[] allSets = FindObjectsOfType<Data_行单位集主属性>();
                for (int i = 0; i < allSets.Length; i++)
                {

                    //高度判断
                    if (!(Mathf.Abs(allSets[i].transform.position.y - this.transform.position.y) > 1f) || allSets[i].transform.position.y - this.transform.position.y >= 6 || allSets[i].transform.position.y - this.transform.position.y <= -1)
                    {
                        continue;
                    }

                    //设置判断框
                    GameObject 判断框 = Instantiate(物体_伤害判断, new Vector3(this.transform.position.x, this.transform.position.y), Quaternion.identity);
                    var 判断框属性 = 判断框.GetComponent<Data_单位主属性>();
                    var 判断框ai = 判断框.GetComponent<AI_替受伤害跟随ai>();
                    判断框ai.目标 = this.transform;
                    判断框属性.判断_阵营 = this.Data_主属性.判断_阵营;
                    判断框属性.替受伤害_判定点 = this.Data_主属性;
                    判断框属性.判断_Boss = true;
                    判断框ai.刷新 = true;
                }


                break;
            case "WALK0":
                // Frame events inside the walk clip set a slow step rate and then the full step
                // rate.
                移动速率 = 0.2f;
                break;
            case "WALK1":
                移动速率 = 1;
                break;



            default:
                break;
        }

    }
}
