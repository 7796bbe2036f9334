/*
 * Drives a unit that fires straight shots at enemies ahead of it in its own row. On a repeating
 * timer it picks the first valid enemy as its target. Each frame it checks health, drops a target
 * that is no longer valid, and switches from "stand" to "attack" while a target is held. It then
 * syncs scale, height, animation clip, playback speed and draw order. Animation frame events do
 * the rest: "ATTACK" spawns a bullet and "ATTACK_END" returns to "stand", so the next frame can
 * start another attack.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using static Data_单位主属性;

public class AI_机枪豌豆ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    public GameObject 物体_子弹;
    public string 状态机_当前动画;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_过热 = new List<AudioClip>();

    private void Start()
    {
        var gameMannger = Mannger_游戏管理器.GetMannger;
        // Target scans run on a timer rather than every frame, and the first call is delayed by
        // the manager's shared 检测_时间点. Each new unit moves that offset on by one frame's time and
        // wraps it to 0 past 检测_时间上限, so units placed together scan at different moments.
        InvokeRepeating("行动_目标集判断", gameMannger.检测_时间点, gameMannger.检测_时间间隔);
        gameMannger.检测_时间点 += Time.deltaTime;
        if (gameMannger.检测_时间点 > gameMannger.检测_时间上限)
        {
            gameMannger.检测_时间点 = 0;
        }
        Data_主属性.状态机_状态 = "stand";
        // Bullets and the end of an attack come only from these armature frame events, not from
        // timers in this class.
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);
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
        if (Data_主属性.生命值_当前值 <= 0)
        {
            Destroy(gameObject);
        }
    }

    void 行动_层更新()
    {
        // Sorting order is y times -100, so lower units draw in front; y = 2.5 gives order -250.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    void 行动_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Clips are named state plus "0", so "attack" plays "attack0"; resetting 状态机_当前动画 to ""
        // elsewhere makes this branch run again.
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画次序 = 0;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 动画次序.ToString(), duration: -1);
        }
        //播放速度
        if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "stand_tc")
        {
            // A new random factor between 0.8 and 1.2 is drawn each frame, so the idle speed
            // jitters.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * 1.5f;
        }
    }

    void 行动_状态机()
    {
        if (Data_主属性.判断_当前目标 != null)
        {
            // A target is dropped here each frame, but a new one is only picked on the next timed
            // scan.
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
            }
        }
        //状态监控
        string 当前状态 = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        if (!Data_主属性.特征_无法攻击)
        {
            if (当前状态 == "stand")
            {
                // After "ATTACK_END" sets "stand", this starts the next attack on the following
                // frame if a target is still held.
                状态改变_攻击();
            }
        }
        //行动控制
        switch (Data_主属性.状态机_状态)
        {
            case "stand":
                break;
            case "attack":
                if (Data_主属性.特征_无法攻击)
                {
                    // Clearing the remembered clip makes "stand0" fade in again.
                    状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "stand";
                }
                break;
            case "death":
                break;
        }
    }

    void 行动_目标集判断()
    {
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 目标集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            // Scans only this unit's row and stops at the first match, so list order decides the
            // target.
            for (int i = 0; i < 目标集.Count; i++)
            {
                if (目标集[i] != null && 判断_目标判断(目标集[i]))
                {
                    Data_主属性.判断_当前目标 = 目标集[i];
                    return;
                }
            }
        }
    }


    void 状态改变_攻击()
    {
        //判断
        if (Data_主属性.判断_当前目标 != null && Data_主属性.状态机_状态 != "attack" && Data_主属性.状态机_状态 != "stand_tc")
        {
            状态机_当前动画 = "";
            Data_主属性.状态机_状态 = "attack";
        }
    }

    /// <summary>
    /// A target must be alive, of another faction, detectable and of type 标准, 低矮 or 低空. It must
    /// also be ahead in facing direction, in the same row, and within 攻击_范围 × 属性修正_尺寸; range 10 at
    /// size 1.2 reaches 12 units.
    /// </summary>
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
        if (data.判断_碰撞类型 != 单位_碰撞类型.标准 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }
        else
        {
            if (Data_主属性.判断_当前方向 > 0)
            {
                if (data.transform.position.x < transform.position.x)
                {
                    return false;
                }
            }
            else
            {
                if (data.transform.position.x > transform.position.x)
                {
                    return false;
                }
            }
        }
        if (Vector2.Distance(transform.position, data.transform.position) <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸 && data.判断_行 == Data_主属性.判断_行)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 响应骨骼动画产生的事件
    /// </summary>
    /// <param name="type">事件类型（这里只有"frameEvent"类型）</param>
    /// <param name="obj">事件数据</param>
    void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                // The bullet spawns one unit ahead along the facing, flies that way at speed 12
                // and has 1 health.
                Data_子弹主属性 子弹主属性 = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.判断_当前方向 * 1f, 0, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();
                子弹主属性.判断_阵营 = Data_主属性.判断_阵营;
                子弹主属性.攻击_伤害值 = Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值;
                子弹主属性.判断_行 = Data_主属性.判断_行;
                子弹主属性.生命值_上限值 = 1;
                子弹主属性.生命值_当前值 = 1;
                子弹主属性.移动_方向 = new Vector2(Data_主属性.判断_当前方向, 0);
                子弹主属性.移动_移动速度 = 12;
                子弹主属性.判断_高度 = 1.2f;
                子弹主属性.碰撞_碰撞箱上位置 = 子弹主属性.transform.position.x;
                子弹主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
                break;
            case "ATTACK_END":
                Data_主属性.状态机_状态 = "stand";
                break;
            case "DEATH":
                Destroy(gameObject);
                break;
        }
    }
}
