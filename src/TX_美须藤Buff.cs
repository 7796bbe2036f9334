/*
 * Keeps a looping DragonBones effect above the unit in Data_主属性 while its 状态_美须藤守护 counter is
 * positive. Each frame sets the draw order from y and applies the sandbox scale. If the owner is
 * destroyed or the counter is zero or less, the effect destroys itself; otherwise it follows the
 * owner's position raised by 判断_高度 + 高度.
 */
using UnityEngine;
using DragonBones;

public class TX_美须藤Buff : MonoBehaviour
{




    public UnityArmatureComponent Data_Arm;
    public Data_单位主属性 Data_主属性;
    public string 动画;
    public float 高度;



    // Use this for initialization
    void Start()
    {
        Data_Arm.animation.Play(动画, -1);
        Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        Update();
        // Start has already run Update once, so the effect is positioned before this check may
        // remove it.
        if (PlayerPrefs.GetInt("开关特效") == 1)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 1000;

        if (Mannger_UI管理器.GetMannger.沙盒模式 && Mannger_UI管理器.GetMannger.沙盒数据_大小 > 0)
        {
            transform.localScale = new Vector3(Mannger_UI管理器.GetMannger.沙盒数据_大小, Mannger_UI管理器.GetMannger.沙盒数据_大小, Mannger_UI管理器.GetMannger.沙盒数据_大小);
        }

        if (Data_主属性 == null)
        {
            Destroy(gameObject);
            return;
        }

        if (Data_主属性.状态_美须藤守护 <= 0)
        {
            Destroy(gameObject);
            return;
        }

        transform.position = Data_主属性.transform.position + new Vector3(0, Data_主属性.判断_高度 + 高度, 0);
    }


    void 响应_事件响应(string type, EventObject obj)
    {
        if (obj.name == "DEATH")
        {
            Destroy(gameObject);
        }
    }
}
