/*
 * Flies a soul projectile toward an AI_灵魂南瓜罩ai target and pays it out on arrival. Each frame the
 * speed accelerates, capped at 20, and the projectile steers at the target's raised point. Within
 * 0.25 units it plays a random clip, spawns 物体_特效, and adds 强度 to the target's 灵魂, capped at 100.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DragonBones;

public class TX_灵魂南瓜罩灵魂 : MonoBehaviour
{
    public AI_灵魂南瓜罩ai 目标;
    public GameObject 物体_特效;
    public float 强度;
    public List<AudioClip> 音效_灵魂 = new List<AudioClip>();
    public float speed = 4f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        if (目标 == null)
        {
            Destroy(gameObject);
            return;
        }

        // The speed gains 15 per second times the game speed. Starting from 4 at game speed 1, it
        // reaches 19 after one second and is clamped to 20 shortly after.
        speed += 15 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        if (speed > 20)
        {
            speed = 20;
        }

        // The aim point is the target raised by 判断_高度, measured from half a unit below this
        // object, so the same offsets are used in the arrival test.
        transform.Translate((目标.transform.position + new Vector3(0, 目标.Data_主属性.判断_高度) - (transform.position + new Vector3(0, -0.5f))).normalized * speed * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);

        if (Vector2.Distance(transform.position + new Vector3(0, -0.5f), 目标.transform.position + new Vector3(0, 目标.Data_主属性.判断_高度)) < 0.25f)
        {
            输出.输出_音效(音效_灵魂[Random.Range(0, 音效_灵魂.Count)]);

            Instantiate(物体_特效, 目标.transform.position + new Vector3(0, 目标.Data_主属性.判断_高度 + 0.5f, 0), Quaternion.identity);

            目标.灵魂 += 强度;
            if (目标.灵魂 > 100)
            {
                目标.灵魂 = 100;
            }

            Destroy(gameObject);
        }
    }
}
