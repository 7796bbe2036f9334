/*
 * Drives a single-use unit that attacks once and then removes itself. It idles, switches to its
 * attack animation when the state machine allows, and on the armature's ATTACK frame event plays a
 * sound and spawns other units at its own position. It destroys itself on ATTACK_END. Each Update
 * runs the health check, state machine, animation update and sorting update in that order, all
 * over the shared Data_单位主属性 state. What gets spawned depends on the 积分萝卜 and 罐子 flags, the UI
 * manager's 无尽模式3 flag and 总选卡框 panels, and the wave number saved in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Video;
using UnityEngine.EventSystems;

public class AI_小种子_无尽ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    public GameObject 本体;

    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    private void Start()
    {
        Data_主属性.状态机_状态 = "stand";

        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);

        // Calling Update here applies scale, animation and sorting order once before the regular
        // per-frame Update begins.
        this.Update();
    }

    void Update()
    {
        this.行动_生命值检测();
        this.行动_状态机();
        this.行动_动画更新();
        this.行动_层更新();
    }

    private void 行动_生命值检测()
    {
        if (Data_主属性.生命值_当前值 <= 0)
        {
            // At zero health the unit is destroyed only when its timer is still below the cap or
            // it may not attack; a unit with a charged timer that can attack stays alive that
            // frame.
            if (!(Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)|| Data_主属性.特征_无法攻击 == true)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void 行动_层更新()
    {
        if (Data_主属性.状态机_状态 == "attack")
        {
            // Sorting order falls as y rises, so units lower on screen draw in front, and
            // attacking adds 100. Example: y = 2.5 gives -250 standing and -150 attacking.
            this.Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100) + 100;

            return;
        }
        this.Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100);
    }
    public string 状态机_当前动画;
    private void 行动_动画更新()
    {
        this.Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        this.Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // A clip fades in only when the state differs from the last played name, and the clip name
        // is the state with 0 appended, e.g. "stand0". Setting 状态机_当前动画 to an empty string forces
        // the clip to fade in again.
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            this.Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 0, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        if (Data_主属性.状态机_状态 == "stand")
        {
            // timeScale is recomputed every frame with a fresh random factor between 0.8 and 1.2,
            // so playback speed jitters around the product of the speed modifiers.
            this.Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            this.Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
    }

    private void 行动_状态机()
    {
        string 当前状态 = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;

        if (当前状态 == "stand")
        {
            // Any timer value other than the cap starts the attack, unless the seed may not
            // attack. A seed spawned with an uncharged timer attacks right away.
            if (Data_主属性.攻击_间隔 != Data_主属性.攻击_间隔上限 && !Data_主属性.特征_无法攻击)
            {
                Data_主属性.状态机_状态 = "attack";
            }
        }

        // The timer grows only while below the cap and can overshoot it by one frame's step.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度*Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        switch (Data_主属性.状态机_状态)
        {
            case "stand":

                break;
            case "attack":
                // Attacking sets the collision type to 无 every frame. If attacking becomes
                // forbidden, clearing 状态机_当前动画 makes the stand clip fade in again.
                Data_主属性.判断_碰撞类型 = 单位_碰撞类型.无;
                if (Data_主属性.特征_无法攻击 == true)
                {
                    状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
        }
    }

    private void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                // The integer Random.Range excludes its upper bound, so any clip in 音效_攻击 can be
                // picked, and the list must not be empty.
                输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                List<GameObject> 集合_卡池 = new List<GameObject>();
                // The pool is built only in 无尽模式3 when no 总选卡框 is set, and only a 阵营 1 unit picks
                // a panel by saved wave: up to 2, 3–6, 7–10 or 11–15. Above 15, or for another 阵营,
                // 本体 keeps whatever it already held.
                if (Mannger_UI管理器.GetMannger.UI_随机_总选卡框 == null&& Mannger_UI管理器.GetMannger.无尽模式3 == true)
                {
                    if (Data_主属性.判断_阵营 == 1 && PlayerPrefs.GetInt("无尽_当前波数3") > 2 && PlayerPrefs.GetInt("无尽_当前波数3") <= 6)
                    {
                        本体 = Mannger_UI管理器.GetMannger.UI_随机_总选卡框_一阶段1.gameObject;
                    }
                    if (Data_主属性.判断_阵营 == 1 && PlayerPrefs.GetInt("无尽_当前波数3") > 6 && PlayerPrefs.GetInt("无尽_当前波数3") <= 10)
                    {
                        本体 = Mannger_UI管理器.GetMannger.UI_随机_总选卡框_一阶段2.gameObject;
                    }
                    if (Data_主属性.判断_阵营 == 1 && PlayerPrefs.GetInt("无尽_当前波数3") > 10 && PlayerPrefs.GetInt("无尽_当前波数3") <= 15)
                    {
                        本体 = Mannger_UI管理器.GetMannger.UI_随机_总选卡框_二阶段.gameObject;
                    }
                    if (Data_主属性.判断_阵营 == 1 && PlayerPrefs.GetInt("无尽_当前波数3") <= 2)
                    {
                        本体 = Mannger_UI管理器.GetMannger.UI_随机_总选卡框_一阶段.gameObject;
                    }

                    if (本体 != null)
                    {
                        for (int i = 0; i < 本体.transform.childCount; i++)
                        {
                            Data_卡槽 卡槽 = 本体.transform.GetChild(i).GetComponent<Data_卡槽>();
                            if (卡槽 != null && 卡槽.资源_单位.GetComponent<Data_单位主属性>() != null)
                            {
                                集合_卡池.Add(卡槽.资源_单位);
                            }
                        }
                    }
                }
               
                if (Data_主属性.积分萝卜 && Mannger_UI管理器.GetMannger.无尽模式3 == true)
                {
                    GameObject obj脑 = GameObject.Instantiate((GameObject)Resources.Load("Obj_脑子"), this.transform.position, Quaternion.identity);
                    Data_单位主属性 data脑 = obj脑.GetComponent<Data_单位主属性>();
                    data脑.判断_前进方向 = Data_主属性.判断_前进方向;
                    data脑.判断_阵营 = Data_主属性.判断_阵营;
                }
                if (Data_主属性.罐子)
                {
                    GameObject obj罐 = GameObject.Instantiate((GameObject)Resources.Load("Obj_罐子"), this.transform.position, Quaternion.identity);
                    Data_单位主属性 data罐 = obj罐.GetComponent<Data_单位主属性>();
                    // Obj_罐子 faces opposite to this unit and is placed in 阵营 3.
                    data罐.判断_前进方向 = Data_主属性.判断_前进方向 * -1;
                    data罐.判断_阵营 = 3;
                }
                if (Data_主属性.积分萝卜 == false&&Mannger_UI管理器.GetMannger.无尽模式3 == true)
                {
                    // While 每波向日葵数 is not above 向日葵数, each unit spawns Obj_向日葵 and raises 每波向日葵数;
                    // after that it spawns a random pool unit, or nothing if the pool is empty.
                    // Example: with 向日葵数 2 and 每波向日葵数 starting at 0, three units spawn Obj_向日葵 and
                    // the fourth draws from the pool.
                    if (Mannger_UI管理器.GetMannger.每波向日葵数 > Mannger_UI管理器.GetMannger.向日葵数)
                    {
                        if (集合_卡池.Count > 0)
                        {
                            GameObject obj单位 = GameObject.Instantiate(集合_卡池[UnityEngine.Random.Range(0, 集合_卡池.Count)], this.transform.position, Quaternion.identity);
                            Data_单位主属性 data = obj单位.GetComponent<Data_单位主属性>();
                            data.判断_前进方向 = Data_主属性.判断_前进方向;
                            data.判断_阵营 = Data_主属性.判断_阵营;
                        }
                    }
                    else
                    {
                        GameObject obj单位 = GameObject.Instantiate((GameObject)Resources.Load("Obj_向日葵"), this.transform.position, Quaternion.identity);
                        Data_单位主属性 data = obj单位.GetComponent<Data_单位主属性>();
                        data.判断_前进方向 = Data_主属性.判断_前进方向;
                        data.判断_阵营 = Data_主属性.判断_阵营;
                        Mannger_UI管理器.GetMannger.每波向日葵数 += 1;
                    }
                }

                break;
            case "ATTACK_END":
                Destroy(this.gameObject);
                break;
        }
    }

}
