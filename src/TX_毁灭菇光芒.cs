/*
 * Fades a sprite's alpha from 1 down to 0 and then destroys it, applying the sandbox size each
 * frame.
 */
using UnityEngine;

public class TX_毁灭菇光芒 : MonoBehaviour
{
    //渲染器
    public SpriteRenderer Data;
    //透明度
    private float 透明度 = 1;
    private void Start()
    {
    }
    private void Update()
    {
        // Alpha drops by 0.5 per second at game speed 1, so the fade lasts two seconds.
        透明度 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * 0.5f;

        //沙盒调整大小
        if (Mannger_UI管理器.GetMannger.沙盒模式 && Mannger_UI管理器.GetMannger.沙盒数据_大小 > 0)
        {
            transform.localScale = new Vector3(Mannger_UI管理器.GetMannger.沙盒数据_大小, Mannger_UI管理器.GetMannger.沙盒数据_大小, Mannger_UI管理器.GetMannger.沙盒数据_大小);
        }

        Data.color = new Color(Data.color.r, Data.color.g, Data.color.b, 透明度);
        if (透明度 <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
