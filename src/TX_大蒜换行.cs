/*
 * Moves a target unit into a neighbouring row while its 状态_大蒜 value counts down. Start probes for
 * map cells 3 units above and 2 units below and picks one found row at random as 目标Y. Update
 * decays 状态_大蒜 by game speed, and once it is 0.3 or less it takes the unit out of its row and
 * slides it toward 目标Y. When the value is no longer positive, the unit's layer is set to 11 and
 * this object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TX_大蒜换行 : MonoBehaviour
{
    //获取Y
    public float 目标Y;
    //目标
    public Data_单位主属性 目标;
    //位置
    public Vector2 位置;
    //下移音效
    public List<AudioClip> 音效_大蒜 = new List<AudioClip>();

    private void Start()
    {
        // 目标Y starts at the current height, so if neither probe hits a cell the unit keeps its
        // row.
        目标Y = transform.position.y;
        List<float> 可选行 = new List<float>();
        Collider2D[] cols = Physics2D.OverlapPointAll(transform.position + new Vector3(0, 3, 0));
        for (int i = 0; i < cols.Length; i++)
        {
            //如果是格子
            if (cols[i].tag == "地图格子")
            {
                // Each hit gives a row 0.8 below the cell centre, and the break keeps only the
                // first cell per probe, so the list holds at most two rows.
                可选行.Add(cols[i].transform.position.y - 0.8f);
                break;
            }
        }
        cols = Physics2D.OverlapPointAll(transform.position + new Vector3(0, -2, 0));
        for (int i = 0; i < cols.Length; i++)
        {
            //如果是格子
            if (cols[i].tag == "地图格子")
            {
                可选行.Add(cols[i].transform.position.y - 0.8f);
                break;
            }
        }
        if (可选行.Count > 0)
        {
            // Integer Random.Range excludes the upper bound, so with two rows index 0 or 1 is
            // chosen.
            目标Y = 可选行[Random.Range(0, 可选行.Count)];
        }
    }
    private void Update()
    {
        // A destroyed target ends the effect without touching any unit state.
        if (目标 == null)
        {
            Destroy(this.gameObject);
            return;
        }

        if (目标.状态_大蒜 > 0)
        {
            // The value falls by 0.4 per second at game speed 1, so a value of 1.0 reaches 0.3
            // after 1.75 seconds.
            目标.状态_大蒜 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * 0.4f;
            if (目标.状态_大蒜 <= 0.3f)
            {
                //听到失败
                if (目标.状态_大蒜晕眩 > 0)
                {
                    //距离偏差
                    if (Vector2.Distance(位置, 目标.transform.position) > 0)
                    {
                        // Any nonzero distance from 位置 cancels the move: both values become 0,
                        // this frame's movement is skipped, and the next frame takes the else
                        // branch.
                        目标.状态_大蒜 = 0;
                        目标.状态_大蒜晕眩 = 0;
                    }
                    else
                    {
                        // Otherwise a random clip plays, the unit is removed from its row's set
                        // and 判断_行 becomes 0; 状态_大蒜晕眩 is zeroed first, so this runs once.
                        输出.输出_音效(音效_大蒜[Random.Range(0, 音效_大蒜.Count)]);
                        //移除
                        目标.状态_大蒜晕眩 = 0;
                        Mannger_游戏管理器.GetMannger.单位集_删除(目标.判断_行, 目标);
                        目标.判断_行 = 0;
                    }
                }
                //实时轨迹
                if (目标.生命值_当前值 > 0 && 目标.状态_大蒜 > 0)
                {
                    //未达成
                    if (目标.transform.position.y < 目标Y)
                    {
                        //上移
                        目标.transform.Translate(new Vector3(0, 1, 0) * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Time.deltaTime * 5, Space.Self);
                        // The step is 5 units per second times game speed, and the position snaps
                        // to 目标Y when it comes within 4 times that factor. For example, at speed 1
                        // and a frame time of 0.02, the step is 0.1 and the snap range is 0.08.
                        if (Mathf.Abs(目标.transform.position.y - 目标Y) <= Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Time.deltaTime * 4)
                        {
                            目标.transform.position = new Vector3(目标.transform.position.x, 目标Y, 目标.transform.position.z);
                        }
                    }
                    //未达成
                    if (目标.transform.position.y > 目标Y)
                    {
                        //下移
                        目标.transform.Translate(new Vector3(0, -1, 0) * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Time.deltaTime * 5, Space.Self);
                        // The downward branch is a separate if, so an upward step that passes 目标Y
                        // is followed by a downward step in the same frame.
                        if (Mathf.Abs(目标.transform.position.y - 目标Y) <= Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Time.deltaTime * 4)
                        {
                            目标.transform.position = new Vector3(目标.transform.position.x, 目标Y, 目标.transform.position.z);
                        }
                    }
                }
            }
        }
        else
        {
            // Layer 11 is set on the unit whenever the effect ends, whether the value ran out or
            // was cancelled.
            目标.gameObject.layer = 11;
            Destroy(this.gameObject);
        }
    }
}
