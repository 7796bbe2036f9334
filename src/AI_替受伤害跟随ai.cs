using UnityEngine;

/// <summary>
/// A boss hit box that passes its hits on. Once 刷新 is set it follows 目标 every frame, and
/// destroys itself once 目标 is gone.
/// </summary>
public class AI_替受伤害跟随ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    public Transform 目标;
    public bool 刷新;

    private void Update()
    {
        if (!刷新)
        {
            return;
        }
        if (目标 == null)
        {
            Destroy(gameObject);
            return;
        }
        transform.position = 目标.position;
    }
}
