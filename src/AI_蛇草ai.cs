using UnityEngine;

/// <summary>
/// Snake grass; planting another on it adds a head, up to 3.
/// </summary>
public class AI_蛇草ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;

    /// <summary>
    /// Plays the stand animation of the new head count: one head plays "stand0".
    /// </summary>
    public void 头改变()
    {
        Data_主属性.Data_Arm.animation.Play("stand" + (Data_主属性.状态_蛇草头 - 1));
    }
}
