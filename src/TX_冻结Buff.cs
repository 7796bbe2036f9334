/*
 * Shows a freeze armature effect on a unit while its 状态_冻结 is above zero. Each frame it re-sorts,
 * applies any sandbox scale and follows the unit at 判断_高度 plus 高度. It removes itself when the unit
 * is gone, when the state ends or on the DEATH frame event.
 */
using DragonBones;
using UnityEngine;

public class TX_冻结Buff : MonoBehaviour
{
    // 骨骼动画
    public UnityArmatureComponent Data_Arm;

    // 目标
    public Data_单位主属性 Data_主属性;

    public string 动画;
    public float 高度;

    // Start is called before the first frame update
    private void Start()
    {
        // 动画
        Data_Arm.animation.Play(动画);

        // 游戏事件响应
        Data_Arm.AddEventListener("frameEvent", 响应_事件响应);

        // 跟踪目标
        Update();

        // When 开关特效 is 1, the effect is removed right after setup.
        if (PlayerPrefs.GetInt("开关特效") == 1) Destroy(gameObject);
    }

    // Update is called once per frame
    private void Update()
    {
        //刷深度
        Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 10;

        // 沙盒数据
        if (Mannger_UI管理器.GetMannger.沙盒模式 && Mannger_UI管理器.GetMannger.沙盒数据_大小 > 0)
        {
            transform.localScale = new Vector3(Mannger_UI管理器.GetMannger.沙盒数据_大小, Mannger_UI管理器.GetMannger.沙盒数据_大小, Mannger_UI管理器.GetMannger.沙盒数据_大小);
        }


        // The position is not read until this null test passes.
        if (Data_主属性 == null)
        {
            Destroy(gameObject);
            return;
        }
        if (Data_主属性.状态_冻结 <= 0)
        {
            Destroy(gameObject);
            return;
        }

        transform.position = Data_主属性.transform.position + new Vector3(0, Data_主属性.判断_高度 + 高度, 0);
    }

    // 事件响应
    private void 响应_事件响应(string type, EventObject obj)
    {
        if (obj.name == "DEATH") Destroy(gameObject);
    }
}
