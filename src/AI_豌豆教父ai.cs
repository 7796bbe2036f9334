using UnityEngine;

/// <summary>
/// Pea godfather; a pea plant placed near it gets its buff.
/// </summary>
public class AI_豌豆教父ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;

    public void Buff(Data_单位主属性 单位)
    {
        输出.输出_状态(单位.gameObject, "豌豆教父BUFF", 1);
    }
}
