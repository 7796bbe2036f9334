/*
 * Plays a DragonBones effect that pulls a set of units toward this object until the animation's
 * DEATH frame event fires. Start removes every unit in Obj from the game manager's row sets.
 * Update then flags each unit with 状态_电磁 and drags it in, unless it is marked 特性_金属绑定物. On DEATH,
 * each surviving unit has its flag cleared and is moved to layer 11.
 */
using UnityEngine;
using System.Collections.Generic;
using DragonBones;

public class TX_磁暴红莓电磁 : MonoBehaviour
{


    public UnityArmatureComponent Data_Arm;
    /// <summary>
    /// These are the units being pulled. They are filled in before Start runs, and entries may
    /// become null later, which Update and the DEATH handler skip.
    /// </summary>
    public List<Data_单位主属性> Obj = new List<Data_单位主属性>();
    public string 动画;

    // Use this for initialization
    void Start()
    {
        Data_Arm.animation.Play(动画, -1);
        Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        if (Obj.Count > 0)
        {
            for (int i = 0; i < Obj.Count; i++)
            {
                // Each unit is removed under its current row before that row is zeroed; reversing
                // the two lines would remove it from row 0 instead.
                Mannger_游戏管理器.GetMannger.单位集_删除(Obj[i].判断_行, Obj[i]);
                Obj[i].判断_行 = 0;
            }
        }
        Update();
    }

    void Update()
    {
        Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 1000;

        if (Mannger_UI管理器.GetMannger.沙盒模式 && Mannger_UI管理器.GetMannger.沙盒数据_大小 > 0)
        {
            transform.localScale = new Vector3(Mannger_UI管理器.GetMannger.沙盒数据_大小, Mannger_UI管理器.GetMannger.沙盒数据_大小, Mannger_UI管理器.GetMannger.沙盒数据_大小);
        }

        // At game speed 1 the animation plays at 0.75 of its normal rate.
        Data_Arm.animation.timeScale = Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * 0.75f;



        if (Obj.Count > 0)
        {
            for (int i = 0; i < Obj.Count; i++)
            {
                if (Obj[i] != null)
                {
                    // The flag is re-set every frame, so it stays at 1 until the DEATH handler
                    // clears it.
                    Obj[i].状态_电磁 = 1;

                    if (!Obj[i].特性_金属绑定物)
                    {

                        // This moves the unit straight toward this object at 10 units per second,
                        // scaled by game speed, in world space. For example, with dt 0.02 and
                        // speed 1, the step is 0.2.
                        Obj[i].transform.Translate((transform.position - Obj[i].transform.position).normalized * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Time.deltaTime * 10f, Space.World);

                        // After the straight pull, the unit also closes the vertical gap at 5
                        // units per second. It snaps onto this object's y once the gap is smaller
                        // than one frame's step, which is 0.1 in the example above.
                        if (Mathf.Abs(transform.position.y - Obj[i].transform.position.y) < 5f * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Time.deltaTime)
                        {
                            Obj[i].transform.position = new Vector2(Obj[i].transform.position.x, transform.position.y);
                        }
                        else
                        {
                            float D = 0f;
                            if (transform.position.y > Obj[i].transform.position.y)
                            {
                                D = 5f;
                            }
                            if (transform.position.y < Obj[i].transform.position.y)
                            {
                                D = -5f;
                            }
                            Obj[i].transform.Translate(new Vector3(0, D, 0) * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Time.deltaTime, Space.World);

                        }

                        // Once the unit is within one frame's straight-line step, 0.2 in the
                        // example, it snaps exactly onto this object.
                        if (Vector2.Distance(Obj[i].transform.position, transform.position) < 10f * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Time.deltaTime)
                        {
                            Obj[i].transform.position = transform.position;
                        }
                    }
                }
            }
        }
    }


    void 响应_事件响应(string type, EventObject obj)
    {
        if (obj.name == "DEATH")
        {
            // Destroy takes effect at the end of the frame, so the loop below still runs.
            Destroy(gameObject);

            if (Obj.Count > 0)
            {
                for (int i = 0; i < Obj.Count; i++)
                {
                    if (Obj[i] != null)
                    {
                        Obj[i].状态_电磁 = 0;
                        Obj[i].gameObject.layer = 11;
                    }
                }
            }
        }
    }
}
