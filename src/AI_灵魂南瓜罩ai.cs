using UnityEngine;

/// <summary>
/// Soul pumpkin shell; souls (TX_灵魂南瓜罩灵魂) fill 灵魂, up to 100.
/// </summary>
public class AI_灵魂南瓜罩ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    public float 灵魂;
}
