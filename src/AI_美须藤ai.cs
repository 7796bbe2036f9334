using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Beard vine; while its state is "spell" it guards its own side in its row and the rows beside
/// it, and a click switches the spell and lifts the guard it gave.
/// </summary>
public class AI_美须藤ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    //守护Buff
    public GameObject 物体_BUFF;

    void Update()
    {
        if (Data_主属性.状态机_状态 != "spell")
        {
            return;
        }
        List<Data_单位主属性> 单位 = 单位集_守护();
        for (int i = 0; i < 单位.Count; i++)
        {
            // Only a unit not yet guarded gets a marker, so each guard has one.
            if (单位[i].状态_美须藤守护 <= 0f)
            {
                单位[i].状态_美须藤守护 = 1f;
                GameObject 特效 = Instantiate(物体_BUFF);
                特效.GetComponent<TX_美须藤Buff>().Data_主属性 = 单位[i];
            }
        }
    }

    /// <summary>
    /// Clears 状态_美须藤守护 on its own side's units in its row and the rows beside it.
    /// </summary>
    public void 取消护盾()
    {
        List<Data_单位主属性> 单位 = 单位集_守护();
        for (int i = 0; i < 单位.Count; i++)
        {
            单位[i].状态_美须藤守护 = 0f;
        }
    }

    /// <summary>
    /// Its own side's units in its row and the rows beside it.
    /// </summary>
    List<Data_单位主属性> 单位集_守护()
    {
        List<Data_单位主属性> 集 = new List<Data_单位主属性>();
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
                    集.Add(单位[i]);
                }
            }
        }
        return 集;
    }
}
