/*
 * Keeps a DragonBones effect above one unit while its 状态_国王菇BUFF value is above zero, following
 * the unit's position raised by 判断_高度 plus 高度. It destroys itself when the unit reference is null,
 * that value is not positive, or a DEATH frame event fires.
 */
using DragonBones;
using UnityEngine;

public class TX_国王菇Buff : MonoBehaviour
{
    //获取DB骨骼
    public UnityArmatureComponent Data_Arm;
    //动画名称
    public string 动画;
    //模型幅度
    public float 高度;
    //ID
    public Data_单位主属性 Data_主属性;
    private void Start()
    {
        Data_Arm.animation.Play(动画, -1);
        Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // Running Update once in Start sets position, scale and sorting order right away.
        Update();

        if (PlayerPrefs.GetInt("开关特效") == 1)
        {
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Sorting order is 1000 - 100*y: y = 2 gives 800, so effects lower on screen draw in front.
    /// </summary>
    private void Update()
    {
        //实时更新层级
        Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 1000;

        //沙盒调整大小
        if (Mannger_UI管理器.GetMannger.沙盒模式 && Mannger_UI管理器.GetMannger.沙盒数据_大小 > 0)
        {
            transform.localScale = new Vector3(Mannger_UI管理器.GetMannger.沙盒数据_大小, Mannger_UI管理器.GetMannger.沙盒数据_大小, Mannger_UI管理器.GetMannger.沙盒数据_大小);
        }

        if (Data_主属性 == null)
        {
            Destroy(this.gameObject);
            return;
        }
        if (Data_主属性.状态_国王菇BUFF <= 0)
        {
            Destroy(this.gameObject);
            return;
        }

        //跟随
        transform.position = Data_主属性.transform.position + new Vector3(0, Data_主属性.判断_高度 + 高度, 0);
    }
    //监听到事件回调
    private void 响应_事件响应(string type, EventObject obj)
    {
        //如果名字为DEATH
        if (obj.name == "DEATH")
        {
            Destroy(this.gameObject);
        }
    }
}
