/*
 * Runs a row mower. It waits until a non-boss moving enemy with life above its critical value
 * touches it, then kills that unit, starts moving along its facing and plays a sound. Every later
 * kill drops its speed to 1, and it eases back toward 6. Each frame it also checks the point at
 * its position for a collider tagged 水路, and if one is found it plays a splash, spawns a splash
 * effect and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wj_割草机 : MonoBehaviour
{
    public DragonBones.UnityArmatureComponent Data_Arm;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    public int 阵营 = 1;
    public float 速度 = 6;
    public bool 启动;

    // Start is called before the first frame update
    private void Start()
    {
        Data_Arm.animation.Play("stand0");
    }

    // Update is called once per frame
    private void Update()
    {
        //刷深度
        Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;

        // 速度
        if (启动)
        {
            // After a kill sets speed to 1, Lerp closes part of the gap to 6 each frame, so speed
            // recovers over a fraction of a second at game speed 1.
            速度 = Mathf.Lerp(速度, 6, Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * 6);
            // The sign of localScale.x gives the direction, so a mirrored mower drives the other
            // way. Its magnitude also scales the speed.
            transform.Translate(new Vector3(transform.localScale.x, 0, 0) * 速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
        }


        Vector2 point = transform.position + new Vector3(0, 0, 0);
        // Checked every frame, even before starting, so a mower placed on water is removed at
        // once.
        Collider2D[] colliders = Physics2D.OverlapPointAll(point);
        foreach (Collider2D curItem in colliders)
        {
            if (curItem.tag == "水路")
            {
                //音效
                List<AudioClip> 音效_ = Mannger_游戏管理器.GetMannger.音效_水花;
                if (音效_.Count > 0) 输出.输出_音效(音效_[Random.Range(0, 音效_.Count)]);

                // 画面
                GameObject 水花 = Mannger_游戏管理器.GetMannger.特效_水花;
                if (水花 != null)
                {
                    GameObject 水花_ = Instantiate(水花, transform.position + new Vector3(0, -0.25f, 0), Quaternion.identity);
                    水花_.transform.localScale = new Vector2(0.6f, 0.6f);
                }

                // Return stops the loop, because the object is already marked for destruction.
                Destroy(gameObject);
                return;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data != null)
        {
            // The unit must belong to another camp, be above 生命值_临界值, be a moving type and not be
            // a boss.
            if (data.判断_阵营 != 阵营 && data.生命值_当前值 > data.生命值_临界值 && data.判断_移动型单位 && !data.判断_Boss)
            {
                data.生命值_当前值 = 0;
                速度 = 1;
                // Only the first kill starts the walk animation and sound.
                if (!启动)
                {
                    启动 = true;
                    Data_Arm.animation.Play("walk0");
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                }
            }
        }
    }
}
