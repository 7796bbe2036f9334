using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Revenge mushroom; when a mushroom in its row dies it strikes every enemy in its row within range.
/// </summary>
public class AI_复仇菇ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;

    /// <summary>
    /// Stands from the start: Data_单位主属性.OnDestroy only calls a standing or attacking one.
    /// </summary>
    private void Start()
    {
        Data_主属性.状态机_状态 = "stand";
    }

    public void 复仇菇攻击()
    {
        List<Data_单位主属性> 单位 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
        if (单位 == null)
        {
            return;
        }
        for (int i = 0; i < 单位.Count; i++)
        {
            if (单位[i] != null && 判断_目标判断(单位[i]))
            {
                输出.输出_伤害(gameObject, 单位[i].gameObject, Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害);
                输出.输出_状态(单位[i].gameObject, "受伤", 0.1f);
            }
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (!(data.生命值_当前值 > 0f)) return false;
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;
        if (data.特性_无法被单位检测) return false;
        if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)) return false;
        return true;
    }
}
