/*
 * Runs a ranged unit that fires a bullet along its row. A repeating scan picks a target only while
 * the attack timer is charged. The per-frame state machine moves from stand to attack when a valid
 * target and a charged timer are both present. The armature's ATTACK frame event resets the timer
 * and spawns and configures the bullet, and later frame events end the attack or destroy the unit.
 * Each Update runs the health, state machine, animation and sorting steps in order over the shared
 * Data_单位主属性.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Video;

public class AI_小蛙ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    public GameObject 物体_子弹;

    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    private void Start()
    {
        Mannger_游戏管理器 manager = Mannger_游戏管理器.GetMannger;
        // The first scan is delayed by the manager's shared 检测_时间点, which is then advanced by
        // deltaTime and wrapped to 0 above 检测_时间上限, so units started in sequence scan at staggered
        // times. Example: 时间点 0.02 and deltaTime 0.016 give the next unit a 0.036 delay.
        InvokeRepeating("行动_目标集判断", manager.检测_时间点, manager.检测_时间间隔);
        manager.检测_时间点 += Time.deltaTime;
        if (manager.检测_时间点 > manager.检测_时间上限)
        {
            manager.检测_时间点 = 0;
        }

        Data_主属性.状态机_状态 = "stand";

        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);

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
            Destroy(this.gameObject);
        }
    }


    private void 行动_层更新()
    {
        this.Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100);
    }

    public string 状态机_当前动画;
    private void 行动_动画更新()
    {
        this.Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        this.Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            this.Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 0, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        if (Data_主属性.状态机_状态 == "stand")
        {
            this.Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            this.Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
    }

    private void 行动_状态机()
    {
        // A held target is rechecked every frame and dropped once it fails 判断_目标判断, since the scan
        // itself only runs on an interval.
        if (Data_主属性.判断_当前目标 != null)
        {
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        string 当前状态 = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;

        if (Data_主属性.特征_无法攻击 == false&&当前状态 == "stand")
        {
            状态改变_攻击();
        }
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }
        switch (Data_主属性.状态机_状态)
        {
            case "stand":

                break;
            case "attack":

                if (Data_主属性.特征_无法攻击 == true)
                {
                    状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
            case "death":
                break;
        }
    }

    private void 行动_目标集判断()
    {
        // The scan runs only with a charged timer and a nonzero row, and the first passing unit in
        // the row list wins. A scan that finds nothing leaves the old target for the per-frame
        // check to clear.
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
        {
            if (Data_主属性.判断_行 != 0)
            {
                List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
                for (int i = 0; i < 单位集.Count; i++)
                {
                    if (单位集[i] != null)
                    {
                        if (判断_目标判断(单位集[i]))
                        {
                            Data_主属性.判断_当前目标 = 单位集[i];
                            return;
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
            // Leaving stand needs both a target and a charged timer. Clearing 状态机_当前动画 makes the
            // attack clip fade in even if it was the last one played.
            if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
            {
                if (Data_主属性.状态机_状态 != "attack")
                {
                    状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "attack";
                }
            }
        }
    }

    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.特性_无法被单位检测)
        {
            return false;
        }
        // Only units whose collision type is 无, 低矮 or 低空 can be targeted.
        if (data.判断_碰撞类型 != 单位_碰撞类型.无 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }
        // Units behind the facing direction are rejected, while a unit at exactly the same x
        // passes in either direction.
        if (Data_主属性.判断_当前方向 > 0)
        {
            if (data.transform.position.x < this.transform.position.x)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x > this.transform.position.x)
            {
                return false;
            }
        }
        // Reach scales with size: 攻击_范围 5 and 属性修正_尺寸 1.2 reach 6 units of straight-line distance.
        if (Vector2.Distance(this.transform.position, data.transform.position) > Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        return true;
    }

    private void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                // The timer restarts at a random value between -0.1 and 0.1, so recharge times
                // vary slightly between shots.
                Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f,0.1f);
                输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                // The bullet spawns one unit ahead in the facing direction and copies 阵营, damage
                // and row from this unit. It gets fixed health 5, speed 18 and height 1.3, and its
                // scale mirrors this unit's.
                Data_子弹主属性 data子弹 = GameObject.Instantiate(物体_子弹, gameObject.transform.position + new Vector3(Data_主属性.判断_当前方向 * 1, 0, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();
                data子弹.判断_阵营 = Data_主属性.判断_阵营;
                data子弹.攻击_伤害值 = Data_主属性.攻击_伤害值;
                data子弹.判断_行 = Data_主属性.判断_行;
                data子弹.生命值_上限值 = 5;
                data子弹.生命值_当前值 = 5;
                data子弹.移动_方向 = new Vector2(Data_主属性.判断_当前方向, 0);
                data子弹.移动_移动速度 = 18;
                data子弹.判断_高度 = 1.3f;
                data子弹.碰撞_碰撞箱上位置 = data子弹.transform.position.x;
                data子弹.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                break;
            case "ATTACK_END":
                // Returning to stand means the next attack waits for a recharged timer and a valid
                // target.
                Data_主属性.状态机_状态 = "stand";
                break;
            case "DEATH":
                Destroy(this.gameObject);
                break;

        }
    }

}
