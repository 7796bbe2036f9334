/*
 * Runs a unit that never moves, always faces 前进方向 and fires a projectile at a foe found ahead of
 * it on its row. A repeating scan, delayed by the manager's shared 检测_时间点, sets the target once
 * the attack interval is full. Each frame, Update checks health, enters attack when a target and a
 * full interval allow it, and refreshes the animation and draw order. The ATTACK frame event
 * spawns the projectile and restarts the interval, and ATTACK_END returns the unit to stand.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;

public class AI_竹笋炮ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    public GameObject 物体_子弹;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    public string 状态机_当前动画;


    void Start()
    {

        Mannger_游戏管理器 Mannger = Mannger_游戏管理器.GetMannger;
        // The first scan waits for the shared 检测_时间点. Each spawning unit advances it by one
        // frame's delta and wraps it at 检测_时間上限, so units spawned on different frames scan at
        // staggered times.
        InvokeRepeating("行动_目标集判断", Mannger.检测_时间点, Mannger.检测_时间间隔);
        Mannger.检测_时间点 += Time.deltaTime;

        if (Mannger.检测_时间点 > Mannger.检测_时间上限)
        {
            Mannger.检测_时间点 = 0;
        }

        Data_主属性.状态机_状态 = "stand";
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        Update();
    }

    void Update()
    {
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
    }

    void 行动_生命值检测()
    {
        // Destroys the object as soon as health reaches 0, in any state.
        if (Data_主属性.生命值_当前值 <= 0)
        {
            Destroy(gameObject);
        }
    }

    void 行动_层更新()
    {
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }

    void 行动_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 0.ToString(), -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        if (Data_主属性.状态机_状态 == "stand")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
    }

    void 行动_状态机()
    {
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false)
        {
            Data_主属性.判断_当前目标 = null;
        }

        string StateName = Data_主属性.状态机_状态;

        // Facing always follows 前进方向 and never the target; the target filter relies on this to
        // look only ahead.
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;


        if (Data_主属性.特征_无法攻击 == false)
        {
            if (StateName == "stand")
            {
                状态改变_攻击();
            }
        }

        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }

        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                {
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        if (判断_目标判断(Data_主属性.判断_当前目标))
                        {
                            
                        }
                        else
                        {
                            Data_主属性.判断_当前目标 = null;
                        }
                    }

                    break;
                }
            case "attack":
                {
                    // If the unit loses the ability to attack mid animation, it returns to stand
                    // and blanks 状态机_当前动画 so that stand0 fades in.
                    if (Data_主属性.特征_无法攻击)
                    {
                        状态机_当前动画 = "";
                        Data_主属性.状态机_状态 = "stand";
                    }
                    break;
                }
            case "death":
                {

                    break;
                }
        }

    }

    private void 行动_目标集判断()
    {
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
        {
            if (Data_主属性.判断_行 != 0)
            {
                List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
                // Takes the first passing unit in list order, not the nearest one.
                for (int i = 0; i < 单位集.Count; i++)
                {
                    if (单位集[i] != null)
                    {
                        if (判断_目标判断(单位集[i]))
                        {
                            Data_主属性.判断_当前目标 = 单位集[i];
                            break;
                        }
                    }
                }
            }
        }
    }

    void 状态改变_攻击()
    {
        if (Data_主属性.判断_当前目标 != null)
        {
            if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.状态机_状态 != "attack")
            {
                状态机_当前动画 = "";
                Data_主属性.状态机_状态 = "attack";
            }
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
        {
            return false;
        }
        //阵营过滤
        if (this.Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        //特性过滤
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        //碰撞过滤
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }


        // Only units level with the unit or ahead of it in the facing direction qualify: facing 1
        // at x = 4, a unit at x = 3 is rejected.
        if (Data_主属性.判断_当前方向 > 0)
        {
            if (data.transform.position.x >= this.transform.position.x)
            {

            }
            else
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x <= this.transform.position.x)
            {

            }
            else
            {
                return false;
            }
        }

        // Range is measured centre to centre and scaled by size, with no 判断_厚度 allowance.
        if (Vector2.Distance(transform.position, data.transform.position) <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
        {
            if (data.判断_行 == Data_主属性.判断_行)
            {
                return true;
            }
        }
        return false;
    }

    void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                {
                    //发射子弹
                    
                    Data_主属性.攻击_间隔 = Random.Range(-0.25f, 0.25f);

                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);

                    Data_子弹主属性 data;

                    // The projectile spawns one unit ahead along the facing direction.
                    GameObject 子弹 = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.判断_当前方向 * 1, 0, 0), Quaternion.identity);

                    data = 子弹.GetComponent<Data_子弹主属性>();

                    data.判断_阵营 = Data_主属性.判断_阵营;
                    // Damage is multiplied by 属性修正_伤害值 at firing time, so later modifier changes
                    // do not affect a projectile already in flight.
                    data.攻击_伤害值 = Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值;
                    data.生命值_上限值 = 1;
                    data.生命值_当前值 = 1;
                    data.移动_方向 = new Vector2(Data_主属性.判断_当前方向, 0);
                    data.移动_移动速度 = 15;
                    data.判断_高度 = 0.9f;
                    // 碰撞_碰撞箱上位置 starts at the projectile's own spawn x.
                    data.碰撞_碰撞箱上位置 = data.transform.position.x;
                    data.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                    
                    break;
                }
            case "ATTACK_END":
                {
                    // 状态机_当前动画 is not blanked here, yet the animation still switches, because
                    // stand differs from the attack animation that is playing.
                    Data_主属性.状态机_状态 = "stand";
                    break;
                }
            case "DEATH":
                {
                    Destroy(gameObject);
                    break;
                }
        }
    }
}
