/*
 * Flies a soul projectile toward an AI_幽灵辣椒ai target at rising speed, aiming from 0.5 below itself
 * at the target raised by 判断_高度. On arrival it plays a random clip, spawns the hit effect, adds 强度
 * to the target's 灵魂 capped at 10, and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class TX_幽灵辣椒灵魂 : MonoBehaviour
{
    //目标
    public AI_幽灵辣椒ai 目标;
    //命中特效
    public GameObject 物体_特效;
    //速度
    public float speed = 4f;
    //强度
    public float 强度;
    //灵魂音效
    public List<AudioClip> 音效_灵魂 = new List<AudioClip>();

    private void Start()
    {

    }
    public void Update()
    {
        //死亡
        if (目标 == null)
        {
            Destroy(this.gameObject);
            return;
        }

        //加速

        speed += 15 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        // Speed grows by 15 per second at game speed 1 and is capped at 20, so from the default 4
        // it peaks after about 1.07 seconds.
        if (speed > 20)
        {
            speed = 20;
        }
        //向量:目标的位置-当前的位置
        Vector3 目标向量 = 目标.transform.position + new Vector3(0, 目标.Data_主属性.判断_高度) - (transform.position + new Vector3(0, -0.5f));
        //方法 Translate 准星移动 vec.normalized  单位向量  0-1
        this.transform.Translate(目标向量.normalized * speed * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);

        //当距离小于0.25
        if (Vector2.Distance(transform.position + new Vector3(0, -0.5f), 目标.transform.position + new Vector3(0, 目标.Data_主属性.判断_高度)) < 0.25f)
        {
            输出.输出_音效(音效_灵魂[Random.Range(0, 音效_灵魂.Count)]);
            Instantiate(物体_特效, 目标.transform.position + new Vector3(0, 目标.Data_主属性.判断_高度 + 0.5f, 0), Quaternion.identity);
            目标.灵魂 += 强度;
            // For example, 灵魂 8 plus 强度 3 gives 11, which is clamped to 10.
            if (目标.灵魂 > 10)
            {
                目标.灵魂 = 10;
            }
            Destroy(this.gameObject);
        }
    }
}
