using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blazing coconut palm; holds up to 3 coconuts, which burst on every enemy in its row and the rows
/// beside it within range.
/// </summary>
public class AI_燃爆椰子树ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    public int 椰子;

    public void 椰子爆炸()
    {
        var 单位 = new List<Data_单位主属性>();
        // A missing lane returns null and is skipped.
        for (int 行 = Data_主属性.判断_行 - 1; 行 <= Data_主属性.判断_行 + 1; 行++)
        {
            if (Mannger_游戏管理器.GetMannger.单位集_获取(行) != null)
                单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(行));
        }
        for (var i = 0; i < 单位.Count; i++)
        {
            if (单位[i] != null && 判断_目标判断(单位[i]))
            {
                输出.输出_伤害(gameObject, 单位[i].gameObject, 椰子 * Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值, 伤害_攻击类型.爆炸, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害);
                输出.输出_状态(单位[i].gameObject, "受伤", 0.1f);
            }
        }
        椰子 = 0;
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
