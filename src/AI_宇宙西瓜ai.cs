/*
 * Runs a ranged unit that lobs bullets at the nearest valid enemy in its own row and spends 宇宙能量
 * after each shot. Start schedules the repeating target scan 行动_目标集判断 and hooks DragonBones frame
 * events; each frame Update checks health, runs the state machine, then syncs animation and
 * sorting order. The states cycle stand → attack → stand_tz → tz → stand: the state machine enters
 * attack, and the ATTACK_END and TZ_END animation events move the cycle on. The ATTACK frame event
 * spawns the bullet, and its speed depends on the distance to the current target.
 */
using DragonBones;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_宇宙西瓜ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public GameObject 物体_子弹;
    public string 状态机_当前动画;
    /// <summary>
    /// Attack is tried from stand only while this is true; TZ_END sets it back to true after each
    /// reload.
    /// </summary>
    public bool 填装状态 = true;
    /// <summary>
    /// Damage base used in place of 攻击_伤害值 when a shot fires with 宇宙能量_当前值 at or below zero; the
    /// stand_tz branch sets it to 80 in 开关实验模式.
    /// </summary>
    public float 临时伤害;

    private void Start()
    {
        Mannger_游戏管理器 manngergame = Mannger_游戏管理器.GetMannger;
        // The first scan is delayed by the manager's shared 检测_时间点. The lines below advance that
        // shared value by one frame's deltaTime and wrap it to 0 past 检测_时间上限, so units spawned on
        // later frames scan at staggered moments.
        this.InvokeRepeating("行动_目标集判断", manngergame.检测_时间点, manngergame.检测_时间间隔);
        manngergame.检测_时间点 += Time.deltaTime;
        if (manngergame.检测_时间点 > manngergame.检测_时间上限)
        {
            manngergame.检测_时间点 = 0f;
        }
        Data_主属性.状态机_状态 = "stand";
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, new ListenerDelegate<DragonBones.EventObject>(this.响应_事件响应));
        // Runs one pass at once so state, animation and sorting are applied before the first
        // regular Update.
        this.Update();
    }

    private void Update()
    {
        this.行动_生命值检测();
        this.行动_状态机();
        this.行动_动画更新();
        this.行动_层更新();
    }

    private void 行动_生命值检测()
    {
        // Shows one lit slot per point of 宇宙能量, up to three. For example, 2 lights 灯1 and 灯11 and
        // turns off 灯; 3 or more lights all three.
        if (Data_主属性.宇宙能量_当前值 == 0)
        {
            Data_主属性.Data_Arm.armature.GetSlot("灯1").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("灯11").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("灯").displayIndex = 0;
        }
        if (Data_主属性.宇宙能量_当前值 == 1)
        {
            Data_主属性.Data_Arm.armature.GetSlot("灯1").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("灯11").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("灯").displayIndex = 0;
        }
        if (Data_主属性.宇宙能量_当前值 == 2)
        {
            Data_主属性.Data_Arm.armature.GetSlot("灯1").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("灯11").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("灯").displayIndex = 0;
        }
        if (Data_主属性.宇宙能量_当前值 >= 3)
        {
            Data_主属性.Data_Arm.armature.GetSlot("灯1").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("灯11").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("灯").displayIndex = 1;
        }

        // Destruction is immediate here; this path plays no death animation.
        if (Data_主属性.生命值_当前值 <= 0)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    private void 行动_层更新()
    {
        // Units lower on screen draw in front. For example, y = 1.5 gives order -150 and y = -2
        // gives 200.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)((this.transform.position.y * -100f));
    }

    private void 行动_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // Animation names are the state plus "0", for example "attack0". Code that sets 状态机_当前动画
        // to "" forces the animation to replay even when the state is unchanged.
        if (Data_主属性.状态机_状态 != this.状态机_当前动画)
        {
            this.状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画次序 = 0;
            Data_主属性.Data_Arm.animation.FadeIn(this.状态机_当前动画 + 动画次序, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "stand_tz" || Data_主属性.状态机_状态 == "tz")
        {
            // A new random factor in 0.8–1.2 is drawn every frame for these states, so the
            // playback speed jitters.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
    }

    private void 行动_状态机()
    {
        // The current target is dropped only when it passes neither the non-obstacle test nor the
        // obstacle test; a new one must then come from the next scan.
        if (Data_主属性.判断_当前目标 != null && !this.判断_目标判断(Data_主属性.判断_当前目标) && !this.判断_目标判断_障碍物(Data_主属性.判断_当前目标))
        {
            Data_主属性.判断_当前目标 = null;
        }

        string 临时状态 = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        if (!Data_主属性.特征_无法攻击)
        {
            if (临时状态 == "stand")
            {
                if (this.填装状态)
                {
                    this.状态改变_攻击();
                }
            }
        }
        // 攻击_间隔 fills toward 攻击_间隔上限 at a rate scaled by global, attack and game speed. The ATTACK
        // event resets it to a random value in -0.2–0.2.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }

        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                return;
            // Spends one 宇宙能量 to enter tz. With none left and 开关实验模式 off, the unit stays in
            // stand_tz and is re-checked every frame until energy turns positive.
            case "stand_tz":
                {
                    if (Data_主属性.宇宙能量_当前值 > 0)
                    {
                        Data_主属性.宇宙能量_当前值--;
                        Data_主属性.状态机_状态 = "tz";
                    }
                    // This check runs after the decrement. With 1 energy in 开关实验模式, the unit drops
                    // to 0 and also sets 临时伤害 to 80.
                    if (Data_主属性.宇宙能量_当前值 <= 0 && PlayerPrefs.GetInt("开关实验模式") == 1)
                    {
                        Data_主属性.状态机_状态 = "tz";
                        this.临时伤害 = 80;
                    }
                    return;
                }
            case "attack":
                if (Data_主属性.特征_无法攻击)
                {
                    this.状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "stand";
                }
                return;
            case "death":
                return;
        }
    }

    private void 行动_目标集判断()
    {
        // Scans only once the attack interval is full and the row is non-zero. The loop keeps
        // overwriting the target, so the final pick depends on the comparisons in the two
        // predicates.
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 临时单位集合 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 临时单位集合.Count; i++)
            {
                if (临时单位集合[i] != null)
                {
                    if (this.判断_目标判断(临时单位集合[i]) == true)
                    {
                        Data_主属性.判断_当前目标 = 临时单位集合[i];
                    }
                    // An obstacle is accepted only when there is no target or the current target
                    // is itself an obstacle. Any valid non-obstacle replaces an obstacle target,
                    // because 判断_目标判断 skips its distance test when the target is an obstacle.
                    if (Data_主属性.判断_当前目标 == null)
                    {
                        if (this.判断_目标判断_障碍物(临时单位集合[i]) == true)
                        {
                            Data_主属性.判断_当前目标 = 临时单位集合[i];
                        }
                    }
                    else if (Data_主属性.判断_当前目标.判断_障碍物 == true)
                    {
                        if (this.判断_目标判断_障碍物(临时单位集合[i]) == true)
                        {
                            Data_主属性.判断_当前目标 = 临时单位集合[i];
                        }
                    }
                }
            }
        }
    }

    private void 状态改变_攻击()
    {
        // Fires only with a target, a full interval and no attack already under way. Clearing
        // 状态机_当前动画 makes the attack animation restart.
        if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.状态机_状态 != "attack")
        {
            this.状态机_当前动画 = "";
            Data_主属性.状态机_状态 = "attack";
        }
    }

    /// <summary>
    /// Accepts living enemy obstacles that are detectable, ground-level or low (地面 or 低矮), on the
    /// facing side, within 攻击_范围 × 属性修正_尺寸, and in the same row.
    /// </summary>
    private bool 判断_目标判断_障碍物(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0f)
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
        if (data.判断_障碍物 == false)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }
        if (Data_主属性.判断_当前方向 > 0f)
        {
            if (data.transform.position.x < this.transform.position.x)
            {
                return false;
            }
        }
        else if (data.transform.position.x > this.transform.position.x)
        {
            return false;
        }
        if (Vector2.Distance(this.transform.position, data.transform.position) > Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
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
                // Distances are compared after subtracting each unit's 厚度. For example, a unit at
                // 5 with 厚度 1 gives 4 and ties a current target at 4 with 厚度 0; ties are rejected,
                // so the earlier pick stays.
                if (Vector2.Distance(this.transform.position, data.transform.position) - data.判断_厚度 >= Vector2.Distance(this.transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_厚度)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Same as the obstacle test but for non-obstacles. The health cutoff here is 生命值_临界值 rather
    /// than 0, and a current target that is an obstacle is always beaten.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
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
        if (data.判断_障碍物 == true)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }
        if (Data_主属性.判断_当前方向 > 0f)
        {
            if (data.transform.position.x < this.transform.position.x)
            {
                return false;
            }
        }
        else if (data.transform.position.x > this.transform.position.x)
        {
            return false;
        }
        if (Vector2.Distance(this.transform.position, data.transform.position) > Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        if (Data_主属性.判断_当前目标 != null)
        {
            // The nearer-than-current rule applies only when the current target is a non-obstacle.
            if (Data_主属性.判断_当前目标.判断_障碍物 == false)
            {
                if (data != Data_主属性.判断_当前目标)
                {
                    if (Vector2.Distance(this.transform.position, data.transform.position) - data.判断_厚度 >= Vector2.Distance(this.transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_厚度)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    private void 响应_事件响应(string type, EventObject obj)
    {
        string 临时事件名 = obj.name;
        #region 动画事件
        if (临时事件名 == "ATTACK")
        {
            // The default aim point is 10 units ahead along the facing direction; it is replaced
            // by the target's x when a target exists.
            float 目标位置 = this.transform.position.x + Data_主属性.判断_当前方向 * 10f;
            Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.2f, 0.2f);
            输出.输出_音效(this.音效_攻击[UnityEngine.Random.Range(0, this.音效_攻击.Count)]);
            Data_子弹主属性 子弹 = UnityEngine.Object.Instantiate(this.物体_子弹, this.transform.position + new Vector3(0f, 0f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
            子弹.判断_阵营 = Data_主属性.判断_阵营;
            子弹.攻击_伤害值 = Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值;
            子弹.生命值_上限值 = 1f;
            子弹.生命值_当前值 = 1f;
            子弹.判断_当前方向 = Data_主属性.判断_当前方向;
            子弹.移动_方向 = new Vector2(Data_主属性.判断_当前方向, 0f);
            if (Data_主属性.判断_当前目标 != null)
            {
                目标位置 = Data_主属性.判断_当前目标.transform.position.x;
            }
            子弹.判断_行 = Data_主属性.判断_行;
            子弹.判断_速度倍率 = UnityEngine.Random.Range(0.8f, 1.2f);
            子弹.判断_高度 = 2.5f * Data_主属性.属性修正_尺寸;
            子弹.移动_高度速度 = 30f - 子弹.判断_高度;
            // Horizontal speed is 95% of the gap to the aim point times a random 0.8–1.2. With no
            // target, the gap is 10, so the speed is 9.5–11.4. At size 1 the height is 2.5 and
            // 移动_高度速度 is 27.5.
            子弹.移动_移动速度 = Mathf.Abs(子弹.transform.position.x - 目标位置) * 0.95f * 子弹.判断_速度倍率;
            子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
            子弹.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
            // Energy is checked before stand_tz spends it, so a shot fired with 1 energy still
            // uses normal damage.
            if (Data_主属性.宇宙能量_当前值 <= 0)
            {
                子弹.攻击_伤害值 = this.临时伤害 * Data_主属性.属性修正_伤害值;
                子弹.无眩晕 = true;
            }
            return;
        }
        if (临时事件名 == "ATTACK_END")
        {
            // Hands control to the stand_tz branch, which spends energy before reloading.
            Data_主属性.状态机_状态 = "stand_tz";
            return;
        }
        if (临时事件名 == "TZ_END")
        {
            Data_主属性.状态机_状态 = "stand";
            this.填装状态 = true;
            return;
        }
        if (临时事件名 == "DEATH")
        {
            UnityEngine.Object.Destroy(base.gameObject);
            return;
        }
        #endregion
    }
}
