/*
 * Runs a stationary support unit. This class never sets any state but stand. When the playing
 * animation raises its ATTACK frame event, the unit restores health and 宇宙能量 to allies in its row
 * that have room for more energy. A DEATH event or health at or below zero destroys the object.
 */
using DragonBones;
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Rendering;
using System.Linq;

public class AI_宇宙豆ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public string 状态机_当前动画;

    private void Start()
    {
        Data_主属性.状态机_状态 = "stand";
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
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }
    }

    private void 行动_层更新()
    {
        // Uses the usual y × -100 order plus 10, so it draws just above units at the same height.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100f) + 10;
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
        if (Data_主属性.状态机_状态 == "stand")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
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
            case "death":
                return;
        }
    }

    /// <summary>
    /// Accepts a living ally with a positive 宇宙能量_上限值 that is not yet full, in the same row, and
    /// within 攻击_范围 × 属性修正_尺寸 after subtracting its 厚度. For example, with range 2, an ally 2.5 away
    /// with 厚度 0.6 passes at 1.9.
    /// </summary>
    public bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0f)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 != data.判断_阵营)
        {
            return false;
        }
        if (data.宇宙能量_上限值 <= 0)
        {
            return false;
        }
        if (data.宇宙能量_当前值 >= data.宇宙能量_上限值)
        {
            return false;
        }
        if (Vector2.Distance(this.transform.position, data.transform.position) - data.判断_厚度 > Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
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
        string 临时事件名 = obj.name;
        #region 动画事件
        if (临时事件名 == "ATTACK")
        {
            输出.输出_音效(this.音效_攻击[UnityEngine.Random.Range(0, this.音效_攻击.Count)]);
            // Units are copied into a local list before the loop changes their values.
            List<Data_单位主属性> 临时目标集 = new List<Data_单位主属性>();
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
            {
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
            }
            for (int i = 0; i < 临时目标集.Count; i++)
            {
                #region 目标拷贝
                Data_单位主属性 目标 = 临时目标集[i];
                if (目标 != null)
                {
                    if (this.判断_目标判断(目标) == true)
                    {
                        // Both gains are clamped. An ally at 3500 of 4000 health and 1 of 3 energy
                        // ends at 4000 and 3.
                        目标.生命值_当前值 += 1000;
                        if (目标.生命值_当前值 > 目标.生命值_上限值)
                        {
                            目标.生命值_当前值 = 目标.生命值_上限值;
                        }
                        目标.宇宙能量_当前值 += 3;
                        if (目标.宇宙能量_当前值 > 目标.宇宙能量_上限值)
                        {
                            目标.宇宙能量_当前值 = 目标.宇宙能量_上限值;
                        }
                    }
                }
                #endregion
            }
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
