/*
 * Drives a plant that, once a hostile unit is within reach in its own row, moves through a wind-up
 * state into a looping attack whose damage is dealt on animation frame events. Each frame, Update
 * runs the health check, the state machine, the animation refresh and the sort-order update in
 * that order. Target search also runs on a repeating timer. The state string in Data_主属性 is set by
 * the state machine and also by the frame-event handler, which moves redy_attack to attack and
 * redy_stand to stand. The 灵魂 value falls with each attack event and drives transparency, and when
 * it reaches zero, health is set to zero.
 */
using DragonBones;
using System;
using System.Collections.Generic;
using UnityEngine;

// AI_幽灵辣椒ai 类定义了幽灵辣椒植物的战斗行为和状态
public class AI_幽灵辣椒ai : MonoBehaviour
{
    // 公共变量
    public Data_单位主属性 Data_主属性;                        // 单位主属性数据
    public AudioSource Data_Audio;                           // 音频源组件
    public GameObject 物体_子弹;                            // 攻击Buff物体（附加到被攻击的目标上）
    public GameObject 物体_灵魂;                            // 灵魂物体（目标被消灭时生成）
    public GameObject 物体_特效;                           // 攻击特效物体（可能用于产生特效）

    // 音频变量
    public List<AudioClip> 音效_攻击 = new List<AudioClip> { }; // 存储攻击音效的列表
    public List<AudioClip> 音效_灵魂 = new List<AudioClip> { }; // 存储灵魂音效的列表
    public List<AudioClip> 音效_开始攻击 = new List<AudioClip> { }; // 存储开始攻击音效的列表
    public List<AudioClip> 音效_结束攻击 = new List<AudioClip> { }; // 存储结束攻击音效的列表
    public AudioSource 持续攻击;                            // 持续攻击的音频源
    /// <summary>
    /// Starts full at 10, and each ATTACK frame event takes 0.18 away, so from 10 the 56th event
    /// brings it to 0 or below and zeroes health; below 10 the unit pulses in transparency.
    /// </summary>
    public float 灵魂 = 10f; // 灵魂值
    public float 透明度 = 1f; // 单位的透明度值
    /// <summary>
    /// Direction of the transparency change, flipped to +1 or -1 whenever 透明度 reaches an end of its
    /// current band.
    /// </summary>
    public float 透明速率 = -1f; // 单位的透明度变化速率
    /// <summary>
    /// Name of the state whose animation was last faded in; setting it to an empty string forces
    /// 行动_动画更新 to fade the state's animation in again.
    /// </summary>
    public string 状态机_当前动画;                            // 当前状态机的动画状态
    // 开始方法，用于初始化设置
    void Start()
    {
        // 获取游戏管理器实例
        Mannger_游戏管理器 mannger = Mannger_游戏管理器.GetMannger;

        // 每隔一段时间执行的检测方法
        InvokeRepeating("行动_目标集判断", mannger.检测_时间点, mannger.检测_时间间隔);

        // 更新检测时间点，并确保它不会超出上限
        mannger.检测_时间点 += Time.deltaTime;

        // The shared 检测_时间点 is advanced for each unit that starts, so later units get a different
        // first-call delay, and it wraps to 0 past 检测_时间上限 to keep those delays bounded.
        if (mannger.检测_时间点 > mannger.检测_时间上限)
        {
            mannger.检测_时间点 = 0;
        }

        // 初始化单位状态为待机状态
        Data_主属性.状态机_状态 = "stand";

        // 添加动画事件监听器
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);
        // 调用 Update 方法
        Update();
    }

    // 更新方法，每帧调用
    void Update()
    {
        // 设置音频音量
        Data_Audio.volume = PlayerPrefs.GetFloat("音效量", 1f);

        // 执行生命值检测
        行动_生命值检测();

        // 执行状态机逻辑
        行动_状态机();

        // 更新动画
        行动_动画更新();

        // 更新层级
        行动_层更新();
    }

    // 处理生命值检测的逻辑
    void 行动_生命值检测()
    {
        // 如果当前生命值小于等于0
        if (Data_主属性.生命值_当前值 <= 0)
        {
            // 如果标记为铲除，销毁游戏对象
            if (Data_主属性.铲除)
            {
                // Units with 铲除 set skip the death animation and are removed; all others enter
                // death and are removed later by the DEATH frame event.
                Destroy(this.gameObject, 0f);
            }
            else
            {
                // 否则，切换到死亡状态
                Data_主属性.状态机_状态 = "death";
            }
        }
    }
    // 处理层级更新的逻辑
    void 行动_层更新()
    {
        // 根据单位的世界坐标计算排序层级
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100);
    }

    // 处理动画更新的逻辑
    void 行动_动画更新()
    {
        // 根据当前方向和属性修正比例设置单位的局部缩放比例
        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);

        // 位置
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // 如果当前状态机状态与动画状态不同
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            // Fading in only when the state differs from the last one keeps a running clip from
            // restarting every frame; the clip name is the state plus 0, for example attack0.
            状态机_当前动画 = Data_主属性.状态机_状态;
            int idx0 = 0;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + idx0.ToString(), -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }

        // 根据不同状态设置动画的播放速度
        if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "death")
        {
            // The 0.8 to 1.2 random factor is drawn anew each frame, so playback speed varies
            // around the base product; stand and death follow movement speed, while the three
            // attack-related states below follow attack speed.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "attack" || Data_主属性.状态机_状态 == "redy_stand" || Data_主属性.状态机_状态 == "redy_attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }

        // While 状态_灵魂充盈 is above zero, 灵魂 is refilled to 10 and 属性修正_全局速度 is multiplied by 1.5 on
        // that frame, which feeds both animation speed and attack-interval growth.
        if (Data_主属性.状态_灵魂充盈 > 0)
        {
            灵魂 = 10f;
            Data_主属性.属性修正_全局速度 *= 1.5f;
        }
    }

    // 处理状态机逻辑的方法
    void 行动_状态机()
    {
        //判定

        // 如果灵魂不满
        if (灵魂 < 10)
        {
            // 计算速度
            float speed = Mathf.Abs(灵魂 - 10) * 0.5f;

            // 更新透明度
            透明度 += 透明速率 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * speed;

            // 如果大于 3
            if (灵魂 > 3)
            {
                // 如果小于 0.4f
                if (透明度 < 0.4f)
                {
                    // 则 等于 0.4f
                    透明度 = 0.4f;

                    // 透明增强量等于 1
                    透明速率 = 1f;
                }

                // 如果大于 1
                if (透明度 > 1)
                {
                    // 则 等于 1f
                    透明度 = 1f;

                    // 透明增强量等于 -1f
                    透明速率 = -1f;
                }
            }
            else
            {
                // 如果小于 0.2f
                if (透明度 < 0.2f)
                {
                    // 则 等于 0.2f
                    透明度 = 0.2f;

                    // 透明增强量等于 1
                    透明速率 = 1f;
                }

                // 如果大于 0.5
                if (透明度 > 0.5f)
                {
                    // 则 等于 0.5f
                    透明度 = 0.5f;

                    // 透明增强量等于 -1f
                    透明速率 = -1f;
                }
            }
        }
        else
        {
            // 等于 1
            透明度 = 1;
        }

        // 透明度等于 透明度
        Data_主属性.状态_透明度 = 透明度;

        // 如果目标不为空 并且 目标无效
        if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标))
        {
            // A target that died, left the row, moved out of range or otherwise fails 判断_目标判断 is
            // dropped before facing and attack decisions use it.
            Data_主属性.判断_当前目标 = null; // 重置目标
        }

        // 获取当前状态
        string state = Data_主属性.状态机_状态;

        // 默认方向为前进方向
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;

        // 如果当前目标存在
        if (Data_主属性.判断_当前目标 != null)
        {
            // 比较目标的位置和自身的位置的x坐标
            if (Data_主属性.判断_当前目标.transform.position.x >= this.transform.position.x)
            {
                // Facing follows the target: a target at or right of this unit gives +1, which
                // 行动_动画更新 uses as the sign of the x scale.
                Data_主属性.判断_当前方向 = 1; // 正方向
            }
            else
            {
                Data_主属性.判断_当前方向 = -1; // 负方向
            }
        }

        // 如果可以攻击 并且 生命值大于0 并且 处于站立状态
        if (!Data_主属性.特征_无法攻击 && Data_主属性.生命值_当前值 > 0 && state == "stand")
        {
            // 进行攻击状态切换逻辑
            状态改变_攻击();
        }

        //最小攻击间隔
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The interval grows by scaled frame time until it reaches 攻击_间隔上限 and may pass it by
            // one frame's step; both target search and the move to redy_attack wait until it is
            // full.
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }

        // The switch acts on the state read before 状态改变_攻击 ran, so a change to redy_attack made
        // this frame is handled next frame.
        switch (state)
        {
            case "stand":
                {
                    break;
                }
            //攻击状态
            case "attack":
                {
                    // 如果植物不能攻击
                    if (Data_主属性.特征_无法攻击)
                    {
                        // 当前动画为空
                        状态机_当前动画 = "";

                        // 状态机状态为站立
                        Data_主属性.状态机_状态 = "stand";

                        // Stopping the looping attack sound here and below keeps it from playing
                        // after attack is left; entering attack through REDY_ATTACK starts it
                        // again.
                        持续攻击.Stop();
                    }

                    //重新判断
                    if (Data_主属性.判断_当前目标 == null)
                    {
                        // A direct search lets attack pick a new target at once instead of waiting
                        // for the repeating timer, though it still finds nothing until the attack
                        // interval is full.
                        行动_目标集判断();
                    }

                    if (Data_主属性.判断_当前目标 == null)
                    {
                        //等待状态
                        状态机_当前动画 = "";
                        // With no target left the unit waits in redy_stand until the REDY_STAND
                        // frame event sets stand.
                        Data_主属性.状态机_状态 = "redy_stand";
                        持续攻击.Stop();
                    }
                    break;
                }
            //死亡状态
            case "death":
                {
                    break;
                }
        }
    }

    // 检查是否有目标
    void 行动_目标集判断()
    {
        // 如果 攻击间隔 大于 攻击间隔上限 并且 判断行 不等于 0
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.判断_行 != 0)
        {
            // 获取同一行的单位
            List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);

            // Scanning stops at the first valid unit in the row list, so list order decides which
            // enemy becomes the target.
            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null)
                {
                    // 检查目标是否符合设定的条件
                    if (判断_目标判断(单位集[i]))
                    {
                        Data_主属性.判断_当前目标 = 单位集[i];

                        return;
                    }
                }
            }
        }
    }

    // 转换为攻击状态
    void 状态改变_攻击()
    {
        // 如果目标不为空 并且 攻击间隔 大于 攻击间隔上限 并且 当前状态机状态不等于 attack 、 redy_attack
        if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 &&
            Data_主属性.状态机_状态 != "attack" && Data_主属性.状态机_状态 != "redy_attack")
        {
            // 状态机当前状态等于 等待攻击
            状态机_当前动画 = "";
            // redy_attack is a wind-up; the REDY_ATTACK frame event switches it to attack.
            Data_主属性.状态机_状态 = "redy_attack";
        }
    }

    // 检查目标是否符合设定的条件
    bool 判断_目标判断(Data_单位主属性 data)
    {
        // 如果目标的生命值不大于0
        if (!(data.生命值_当前值 > 0)) return false;

        // 如果双方阵营相同
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;

        // 如果目标碰撞类型不是地面、低矮或低空
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空) return false;

        // 如果目标与自身的距离不在攻击范围内
        if (!(Vector2.Distance(this.transform.position, data.transform.position) <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)) return false;

        // 如果目标行不等于自身的行
        if (!(data.判断_行 == Data_主属性.判断_行)) return false;

        // A unit passes only if alive, of another camp, of ground, low or low-air collision type,
        // in the same row, and within a straight-line distance of 攻击_范围 times size, for example
        // range 3 at size 1.2 allows 3.6.
        return true;
    }

    // 响应动画事件
    void 响应_事件响应(string type, EventObject obj)
    {
        // 获取事件名
        string eventname = obj.name;
        switch (eventname)
        {
            // Each ATTACK event hits every valid unit in the row, not only 判断_当前目标; every clip
            // list used in this handler must hold at least one clip, since the index is drawn from
            // 0 up to Count.
            case "ATTACK":
                {
                    // 随机播放攻击音效
                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);

                    // 安放伤害判定
                    List<Data_单位主属性> DataList = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);

                    for (int j = 0; j < DataList.Count; j++)
                    {
                        if (DataList[j] != null)
                        {
                            if (判断_目标判断(DataList[j]))
                            {
                                // 输出伤害
                                输出.输出_伤害
                                (
                                    this.gameObject,
                                    DataList[j].gameObject,
                                    Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值,
                                    伤害_攻击类型.元素,                       // 伤害类型
                                    伤害_属性类型.暗影,                       // 伤害属性
                                    伤害_弹药类型.范围伤害,              // 伤害弹药
                                    false
                                );

                                // 输出状态
                                输出.输出_状态(DataList[j].gameObject, "受伤", 0.1f);

                                // 如果 目标的生命值小于等于上限 并且 目标是生物
                                if (DataList[j].生命值_当前值 <= DataList[j].生命值_临界值 && DataList[j].判断_生物)
                                {
                                    // A creature target whose health is now at or below 生命值_临界值 is
                                    // finished off: a soul and a visual effect appear 0.5 above
                                    // its height and the unit is destroyed.
                                    输出.输出_音效(音效_灵魂[UnityEngine.Random.Range(0, 音效_灵魂.Count)]);


                                    // 实例化灵魂对象并调用Update方法
                                    TX_幽灵辣椒灵魂 灵魂特效 = Instantiate(物体_灵魂, DataList[j].transform.position + new Vector3(0, DataList[j].判断_高度 + 0.5f, 0), Quaternion.identity).GetComponent<TX_幽灵辣椒灵魂>();

                                    // The soul effect is given this component as its target.
                                    灵魂特效.目标 = this;

                                    // Runs the effect's per-frame logic once right away, before
                                    // the engine's first Update call on it.
                                    灵魂特效.Update();

                                    // Body size 0, 1 and above 1 give strengths 0.5, 1 and 2; any
                                    // other size leaves the prefab's value.
                                    if (DataList[j].判断_体型 == 0) 灵魂特效.强度 = 0.5f;
                                    if (DataList[j].判断_体型 == 1) 灵魂特效.强度 = 1f;
                                    if (DataList[j].判断_体型 > 1) 灵魂特效.强度 = 2f;

                                    Instantiate(物体_特效, DataList[j].transform.position + new Vector3(0, DataList[j].判断_高度 + 0.5f, 0), Quaternion.identity);

                                    // 销毁游戏对象
                                    Destroy(DataList[j].gameObject);
                                }


                                // Destroy takes effect at the end of the frame, so a unit finished
                                // off above is still read here. A buff is made only while
                                // 状态_幽灵辣椒攻击 is zero or below; the status set to 1 just after is
                                // what this check reads on later hits.
                                if (DataList[j].状态_幽灵辣椒攻击 <= 0)
                                {
                                    // 实例化攻击Buff对象并绑定目标
                                    TX_幽灵辣椒攻击Buff 攻击Buff = Instantiate(物体_子弹).GetComponent<TX_幽灵辣椒攻击Buff>();

                                    攻击Buff.Data_主属性 = DataList[j];

                                    // Buff height is the target's height scaled by its size, for
                                    // example 1.2 at size 1.5 gives 1.8.
                                    攻击Buff.高度 = DataList[j].判断_身高 * DataList[j].属性修正_尺寸;
                                }
                                输出.输出_状态(DataList[j].gameObject, "幽灵辣椒攻击", 1f);
                            }
                        }
                    }

                    // 灵魂 drops once per ATTACK event however many units were hit, even none.
                    灵魂 -= 0.18f;

                    if (灵魂 <= 0)
                    {
                        // Zero health makes the next 行动_生命值检测 end the unit.
                        Data_主属性.生命值_当前值 = 0;
                    }
                    break;
                }
            case "REDY_STAND":
                {
                    Data_主属性.状态机_状态 = "stand";
                    break;
                }
            case "REDY_ATTACK":
                {
                    // Entering attack here also starts 持续攻击, which the attack state stops again
                    // when it leaves.
                    Data_主属性.状态机_状态 = "attack";

                    持续攻击.Pause();

                    持续攻击.Play();

                    break;
                }
            case "ATTACK_SOUND":
                {
                    // 播放开始攻击音效
                    输出.输出_音效(音效_开始攻击[UnityEngine.Random.Range(0, 音效_开始攻击.Count)]);

                    break;
                }
            case "STAND_SOUND":
                {
                    // 播放停止音效
                    输出.输出_音效(音效_结束攻击[UnityEngine.Random.Range(0, 音效_结束攻击.Count)]);

                    break;
                }
            // DEATH_SOUND reuses the end-of-attack clips.
            case "DEATH_SOUND":
                {
                    // 播放停止音效
                    输出.输出_音效(音效_结束攻击[UnityEngine.Random.Range(0, 音效_结束攻击.Count)]);

                    break;
                }
            // The DEATH event removes the unit at the end of its death animation.
            case "DEATH":
                {
                    // 销毁游戏对象
                    Destroy(this.gameObject, 0f);
                    break;
                }
        }
    }
}
