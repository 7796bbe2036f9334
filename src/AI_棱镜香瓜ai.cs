/*
 * Drives a unit that strikes every valid enemy in its own row and both neighbouring rows at once.
 * Its energy value, read every frame, sets a slot sprite and a damage multiplier. A cooldown fills
 * each frame, and once it is full an enemy in range switches the state to "attack", or to
 * "attack_bt" from "stand_bt". The armature's "ATTACK" event resets the cooldown and damages, and
 * possibly stuns, every enemy in range. "ATTACK_END" returns to "stand" and spends one energy.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using static Data_单位主属性;

public class AI_棱镜香瓜ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    public GameObject 物体_子弹;
    public GameObject 物体_特效;
    public string 状态机_当前动画;
    public int 伤害倍数;
    public int 随机数;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_攻击2 = new List<AudioClip>();

    private void Start()
    {
        Data_主属性.状态机_状态 = "stand";
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);
        Update();
    }

    void Update()
    {
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
        行动_目标集判断();
    }

    void 行动_生命值检测()
    {
        // Energy maps to slot display index and 伤害倍数 = energy + 1; energy 3 shows index 3 and
        // deals 4× damage, and 5 or more caps at index 5 and 6×.
        if (Data_主属性.宇宙能量_当前值 == 0)
        {
            Data_主属性.Data_Arm.armature.GetSlot("能量槽1").displayIndex = 0;
            伤害倍数 = 1;
        }
        if (Data_主属性.宇宙能量_当前值 == 1)
        {
            Data_主属性.Data_Arm.armature.GetSlot("能量槽1").displayIndex = 1;
            伤害倍数 = 2;
        }
        if (Data_主属性.宇宙能量_当前值 == 2)
        {
            Data_主属性.Data_Arm.armature.GetSlot("能量槽1").displayIndex = 2;
            伤害倍数 = 3;
        }
        if (Data_主属性.宇宙能量_当前值 == 3)
        {
            Data_主属性.Data_Arm.armature.GetSlot("能量槽1").displayIndex = 3;
            伤害倍数 = 4;
        }
        if (Data_主属性.宇宙能量_当前值 == 4)
        {
            Data_主属性.Data_Arm.armature.GetSlot("能量槽1").displayIndex = 4;
            伤害倍数 = 5;
        }
        if (Data_主属性.宇宙能量_当前值 >= 5)
        {
            Data_主属性.Data_Arm.armature.GetSlot("能量槽1").displayIndex = 5;
            伤害倍数 = 6;
        }
        if (Data_主属性.生命值_当前值 <= 0)
        {
            Destroy(gameObject);
        }
    }

    void 行动_层更新()
    {
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    void 行动_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画次序 = 0;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 动画次序.ToString(), duration: -1);
        }
        //播放速度
        if (Data_主属性.状态机_状态 == "stand")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            // Unlike the other unit's attack speed, the attack speed also gets the random 0.8–1.2
            // factor each frame.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }

    void 行动_状态机()
    {
        //状态监控
        string 当前状态 = Data_主属性.状态机_状态;
        if (Data_主属性.宇宙能量_当前值 >= 5 && 当前状态 == "stand")
        {
            // At 5 or more energy the cooldown is held full while standing, so the next attack
            // starts without waiting. The cap stays, so the cooldown runs again once energy drops.
            Data_主属性.攻击_间隔 = Data_主属性.攻击_间隔上限;
        }
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        // The cooldown grows by frame time scaled by global, attack and game speed; at all scales
        // 1 and a cap of 2, it refills in 2 seconds.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        //行动控制
        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                break;
            case "attack":
                if (Data_主属性.特征_无法攻击)
                {
                    状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
            // "attack_spell" is cancelled the same way as "attack" when attacking is blocked.
            case "attack_spell":
                if (Data_主属性.特征_无法攻击)
                {
                    状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
            case "death":
                break;
        }
    }

    /// <summary>
    /// Checks the area of the strike. Distance is horizontal gap minus target thickness, so a
    /// target 5 units away with thickness 0.5 counts as 4.5. Rows may differ by at most one. Only
    /// types 标准 and 低空 qualify, and the target must be ahead in facing direction.
    /// </summary>
    bool 判断_目标判断_范围(Data_单位主属性 data)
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
        if (data.判断_碰撞类型 != 单位_碰撞类型.标准 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸 && Mathf.Abs(data.判断_行 - Data_主属性.判断_行) <= 1)
        {
            if (Data_主属性.判断_当前方向 > 0)
            {
                if (data.transform.position.x < transform.position.x)
                {
                    return false;
                }
            }
            else
            {
                if (data.transform.position.x > transform.position.x)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }


    /// <summary>
    /// Same filters as the area check, but with a fixed reach of 1.5 × 属性修正_尺寸, measured with
    /// thickness, and the same row only.
    /// </summary>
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
        if (data.判断_碰撞类型 != 单位_碰撞类型.标准 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }
        else
        {
            if (Data_主属性.判断_当前方向 > 0)
            {
                if (data.transform.position.x < transform.position.x)
                {
                    return false;
                }
            }
            else
            {
                if (data.transform.position.x > transform.position.x)
                {
                    return false;
                }
            }
        }
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <= 1.5f * Data_主属性.属性修正_尺寸 && data.判断_行 == Data_主属性.判断_行)
        {
            return true;
        }
        return false;
    }

    void 行动_目标集判断()
    {
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 目标集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 目标集.Count; i++)
            {
                // There is no early return, so the last valid unit in the list becomes 判断_当前目标.
                if (目标集[i] != null && 判断_目标判断(目标集[i]))
                {
                    Data_主属性.判断_当前目标 = 目标集[i];
                }
            }
        }
        // Attacks start only once the cooldown is full and this unit is alive; the cooldown is
        // reset to 0 by the "ATTACK" event, not here.
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.生命值_当前值 > 0)
        {
            List<Data_单位主属性> 目标集 = new List<Data_单位主属性>();
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
            {
                // Rows whose lookup returns null are skipped, so edge rows with no neighbour still
                // work.
                目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null)
            {
                目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
            {
                目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
            }
            for (int i = 0; i < 目标集.Count; i++)
            {
                if (目标集[i] != null && 判断_目标判断_范围(目标集[i]))
                {
                    // An attack already running is left alone, and the first in-range enemy in any
                    // other state triggers a new one.
                    if (Data_主属性.状态机_状态 == "attack" || Data_主属性.状态机_状态 == "attack_bt")
                    {
                        break;
                    }
                    else
                    {
                        if (Data_主属性.状态机_状态 == "stand_bt")
                        {
                            // Entering from "stand_bt" keeps the "_bt" clip family; any other
                            // state enters plain "attack".
                            状态机_当前动画 = "";
                            Data_主属性.状态机_状态 = "attack_bt";
                        }
                        else
                        {
                            状态机_当前动画 = "";
                            Data_主属性.状态机_状态 = "attack";
                        }
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 响应骨骼动画产生的事件
    /// </summary>
    /// <param name="type">事件类型（这里只有"frameEvent"类型）</param>
    /// <param name="obj">事件数据</param>
    void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                // Resetting here starts the cooldown when the hit lands, not when the animation
                // ends.
                Data_主属性.攻击_间隔 = 0;
                List<Data_单位主属性> 目标集 = new List<Data_单位主属性>();
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                {
                    目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null)
                {
                    目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
                {
                    目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
                }
                for (int i = 0; i < 目标集.Count; i++)
                {
                    // Every enemy in range is hit, not just one, and each hit plays its own attack
                    // sound.
                    if (目标集[i] != null && 判断_目标判断_范围(目标集[i]))
                    {
                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                        // Only the beam and impact effect depend on this setting; damage and stun
                        // apply either way.
                        if (PlayerPrefs.GetInt("开关特效") != 1)
                        {
                            GameObject 物体_闪电 = Instantiate(物体_子弹, transform.position + new Vector3(0, 2.6f * Data_主属性.属性修正_尺寸, 0), Quaternion.identity);
                            // The beam starts 2.6 × size above this unit and points at the
                            // target's 判断_身高 point. Its length is stretched as distance / 3.8, so
                            // a target 7.6 units away gets y-scale 2.
                            物体_闪电.transform.up = (目标集[i].transform.position + new Vector3(0, 目标集[i].判断_身高, 0) - (transform.position + new Vector3(0, 2.6f * Data_主属性.属性修正_尺寸, 0))).normalized;
                            物体_闪电.transform.localScale = new Vector3(1, Vector2.Distance(目标集[i].transform.position, transform.position + new Vector3(0, 2.6f * Data_主属性.属性修正_尺寸, 0)) / 3.8f, 1);
                            Instantiate(物体_特效, 目标集[i].transform.position + new Vector3(0, 目标集[i].判断_身高, 0), Quaternion.identity);
                        }
                        bool 已受闪电额外伤害 = false;
                        // Targets with front-only or partial armour first take the same damage
                        // through the armour call, and the flag then tells the main damage call
                        // this happened.
                        if (目标集[i].防具_特性_仅前端保护 || 目标集[i].防具_特性_仅局部保护)
                        {
                            已受闪电额外伤害 = true;
                            输出.输出_防具伤害(gameObject, 目标集[i].gameObject, Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值 * 伤害倍数, 伤害_攻击类型.元素, 伤害_属性类型.闪电, 伤害_弹药类型.特殊弹药);
                        }
                        输出.输出_伤害(gameObject, 目标集[i].gameObject, Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值 * 伤害倍数, 伤害_攻击类型.元素, 伤害_属性类型.闪电, 伤害_弹药类型.特殊弹药, 已受闪电额外伤害);
                        输出.输出_状态(目标集[i].gameObject, "受伤", 0.1f);
                        if (!目标集[i].判断_Boss)
                        {
                            if (!目标集[i].特性_免疫负面效果)
                            {
                                if (!目标集[i].判断_机械)
                                {
                                    if (目标集[i].状态_眩晕 <= 0)
                                    {
                                        // Stun lasts 0.1 × energy × 0.5 seconds, so energy 4 gives
                                        // 0.2 s and energy 0 gives none. It skips bosses, immune
                                        // or mechanical targets, and targets already stunned.
                                        输出.输出_状态(目标集[i].gameObject, "眩晕", 0.1f * Data_主属性.宇宙能量_当前值 * 0.5f);
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case "ATTACK_SOUND":
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                break;
            case "ATTACK_END":
                Data_主属性.状态机_状态 = "stand";
                // One energy is spent per finished attack and never below 0, which lowers the
                // multiplier for the next strike.
                if (Data_主属性.宇宙能量_当前值 > 0)
                {
                    Data_主属性.宇宙能量_当前值 -= 1;
                }
                break;
            case "DEATH":
                Destroy(gameObject);
                break;
        }
    }

}
