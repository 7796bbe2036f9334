/*
 * Runs a one-shot unit. Start puts it in sj during the day unless 特性_使用咖啡豆 is set, and in attack
 * otherwise. At ATTACK_END it gathers units from its row and six rows on each side, damages every
 * enemy within horizontal range, and applies freeze or 冰冻 statuses. It then switches to death, and
 * the DEATH animation event destroys it. XL_END returns the unit to attack.
 */
using DragonBones;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_寒冰菇ai : MonoBehaviour
{

    public Data_单位主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public GameObject 物体_BUFF;
    public string 状态机_当前动画;

    private void Start()
    {
        if (Mannger_游戏管理器.GetMannger.游戏属性_白天 && !Data_主属性.特性_使用咖啡豆)
        {
            Data_主属性.状态机_状态 = "sj";
        }
        else
        {
            Data_主属性.状态机_状态 = "attack";
        }
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, new ListenerDelegate<DragonBones.EventObject>(this.响应_事件响应));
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
        if (Data_主属性.生命值_当前值 <= 0)
        {
            // In sj, zero health destroys the object at once; in any other state it plays death
            // instead.
            if (Data_主属性.状态机_状态 == "sj")
            {
                UnityEngine.Object.Destroy(this.gameObject);
                return;
            }
            Data_主属性.状态机_状态 = "death";
        }
    }

    private void 行动_层更新()
    {
        if (Data_主属性.状态机_状态 == "death")
        {
            // The +1000 offset lifts the dying unit above everything at similar heights.
            Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)((this.transform.position.y * -100f) + 1000);
            return;
        }
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)((this.transform.position.y * -100f));
    }

    private void 行动_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        if (Data_主属性.状态机_状态 != this.状态机_当前动画)
        {
            this.状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画次序 = 0;
            Data_主属性.Data_Arm.animation.FadeIn(this.状态机_当前动画 + 动画次序, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "sj" || Data_主属性.状态机_状态 == "xl")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "death")
        {
            // Death playback ignores the move and attack speed modifiers and runs at a random
            // 1.3–1.4 times global and game speed.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(1.3f, 1.4f);
        }
    }

    private void 行动_状态机()
    {
        string 临时状态 = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;

        switch (临时状态)
        {
            case "stand":
                return;
            case "attack":
                return;
            case "death":
                return;
        }
    }

    /// <summary>
    /// Unlike the shooter's test, this ignores row, facing and obstacle flags. It accepts five
    /// collision types and measures only horizontal distance minus 厚度. For example, with range 3
    /// and size 1, a target 3.5 away with 厚度 0.6 is hit at 2.9.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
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
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.伏地)
        {
            return false;
        }
        if (Mathf.Abs(this.transform.position.x - data.transform.position.x) - data.判断_厚度 > Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
        {
            return false;
        }
        return true;
    }

    private void 响应_事件响应(string type, EventObject obj)
    {
        string 临时事件名 = obj.name;
        #region 动画事件
        if (临时事件名 == "ATTACK_END")
        {
            输出.输出_音效(this.音效_攻击[UnityEngine.Random.Range(0, this.音效_攻击.Count)]);
            // Thirteen rows are collected, 判断_行 − 6 through 判断_行 + 6, skipping any row for which
            // 单位集_获取 returns null.
            List<Data_单位主属性> 临时目标集 = new List<Data_单位主属性>();
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 2) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 2));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 3) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 3));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 3) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 3));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 4) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 4));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 4) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 4));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 5) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 5));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 5) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 5));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 6) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 6));
            }
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 6) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 6));
            }
            for (int i = 0; i < 临时目标集.Count; i++)
            {
                #region 目标拷贝
                Data_单位主属性 目标 = 临时目标集[i];
                if (目标 != null)
                {
                    if (this.判断_目标判断(目标) == true)
                    {
                        输出.输出_伤害(this.gameObject, 目标.gameObject, Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.元素, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害, true);
                        输出.输出_状态(目标.gameObject, "受伤", 0.1f);
                        // Only living units with no immunity and no metal flag get freeze. A new
                        // TX_冻结Buff is spawned only when 状态_冻结 is at or below zero at this point,
                        // so an already frozen unit gets no second buff. Both statuses are still
                        // reapplied for 3.5 s.
                        if (目标.判断_生物 == true && 目标.特性_免疫负面效果 == false && 目标.特性_免疫冰冻 == false && 目标.特性_金属 == false)
                        {
                            if (目标.状态_冻结 <= 0)
                            {
                                UnityEngine.GameObject buff = UnityEngine.Object.Instantiate(this.物体_BUFF);
                                buff.GetComponent<TX_冻结Buff>().Data_主属性 = 目标;
                            }
                            输出.输出_状态(目标.gameObject, "冻结", 3.5f);
                            输出.输出_状态(目标.gameObject, "冰封", 3.5f);
                        }
                        // Non-living units get 冰冻 for 4 s instead of the freeze pair.
                        if (目标.判断_生物 == false)
                        {
                            输出.输出_状态(目标.gameObject, "冰冻", 4f);
                        }
                    }
                }
                #endregion
            }
            // The blast runs once per unit; death follows right after it.
            Data_主属性.状态机_状态 = "death";
            return;
        }
        if (临时事件名 == "XL_END")
        {
            Data_主属性.状态机_状态 = "attack";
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
