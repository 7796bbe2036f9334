using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Beard vine; a click switches its spell and lifts the guard it gave.
/// </summary>
public class AI_美须藤ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;

    /// <summary>
    /// Clears 状态_美须藤守护 on its own side's units in its row and the rows beside it.
    /// </summary>
    public void 取消护盾()
    {
        for (int 行 = Data_主属性.判断_行 - 1; 行 <= Data_主属性.判断_行 + 1; 行++)
        {
            List<Data_单位主属性> 单位 = Mannger_游戏管理器.GetMannger.单位集_获取(行);
            if (单位 == null)
            {
                continue;
            }
            for (int i = 0; i < 单位.Count; i++)
            {
                if (单位[i] != null && 单位[i].判断_阵营 == Data_主属性.判断_阵营)
                {
                    单位[i].状态_美须藤守护 = 0f;
                }
            }
        }
    }
}
