/*
 * Runs a unit that stays idle while standing and strikes when it dies. When health reaches zero
 * with 状态_鲜血花圈 active, it enters death, and the DEATH frame event of that animation damages and
 * curses enemies across a wide band of rows. Each frame, Update runs the health check, state
 * machine, animation refresh and sort order in that order. The blast has two passes: a wide one
 * over up to thirteen rows using 判断_目标判断 and the unit's own damage, and a narrow one over three
 * rows with a fixed 150. DEATH_END then destroys the object.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;

public class AI_彼岸花ai : MonoBehaviour
{
    // 公共变量
    public Data_单位主属性 Data_主属性;                        // 单位主属性数据

    // 音频变量
    public List<AudioClip> 音效_攻击 = new List<AudioClip> { }; // 存储攻击音效的列表

    /// <summary>
    /// Prefab instantiated once per newly cursed target, with its TX_诅咒Buff bound to that target.
    /// </summary>
    public GameObject 物体_BUFF;                   // 诅咒Buff对象，附加到被攻击的目标上
    /// <summary>
    /// Name of the state whose animation was last faded in, compared with the state each frame to
    /// detect changes.
    /// </summary>
    public string 状态机_当前动画;                            // 当前状态机的动画状态

    // 开始方法，用于初始化设置
    void Start()
    {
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
            // 且拥有 鲜血花圈Buff
            if (Data_主属性.状态_鲜血花圈 > 0f)
            {
                // With 状态_鲜血花圈 active, the unit stays to play its death animation, whose frame
                // events deliver the blast and then destroy it.
                Data_主属性.状态机_状态 = "death";
            }
            else
            {
                // 销毁游戏对象
                Destroy(this.gameObject, 0f);

                // Destroy only takes effect at the end of the frame, so the rest of this frame
                // still runs with death set.
                Data_主属性.状态机_状态 = "death";
            }
        }
    }

    // 处理层级更新的逻辑
    void 行动_层更新()
    {
        // 根据单位的世界坐标计算排序层级
        if (Data_主属性.状态机_状态 == "death") Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100) + 1000;
        else Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100);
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
            // The clip name is the state plus 0, for example death0; fading in only on a change
            // keeps the clip from restarting every frame.
            状态机_当前动画 = Data_主属性.状态机_状态;
            int idx0 = 0;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + idx0.ToString(), -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }

        // 根据不同状态设置动画的播放速度
        if (Data_主属性.状态机_状态 == "stand")
        {
            // Stand speed gets a fresh 0.8 to 1.2 random factor each frame.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
        if (Data_主属性.状态机_状态 == "death")
        {
            // Death ignores the movement and attack modifiers and plays at 1.3 to 1.4 times the
            // global and game speed.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(1.3f, 1.4f);
        }
    }

    // 处理状态机逻辑的方法
    void 行动_状态机()
    {
        // 获取当前状态
        string state = Data_主属性.状态机_状态;

        // 默认方向为前进方向
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;

        // 根据不同状态切换逻辑
        switch (state)
        {
            // No state changes happen here: stand is left only when health reaches zero, and death
            // ends through the DEATH_END frame event.
            case "stand":
                {

                    break;
                }
            //死亡状态
            case "death":
                {
                    break;
                }
        }
    }

    // 检查目标是否符合设定的条件
    bool 判断_目标判断(Data_单位主属性 data)
    {
        // 如果目标的生命值不大于0
        if (!(data.生命值_当前值 > 0)) return false;

        // 如果双方阵营相同
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;

        // 检查是否有无法被单位检测
        if (data.特性_无法被单位检测) return false;

        // 如果目标碰撞类型不是地面、低矮、低空、飞行或伏地
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低矮 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空 &&
            data.判断_碰撞类型 != 单位_碰撞类型.飞行 &&
            data.判断_碰撞类型 != 单位_碰撞类型.伏地) return false;

        // 如果目标不在攻击X轴范围和厚度内
        if (!(Mathf.Abs(this.transform.position.x - data.transform.position.x) - data.判断_厚度 <= Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)) return false;

        // Passes a living, detectable enemy of any of the five listed collision types whose
        // horizontal gap, less its 判断_厚度, is within 攻击_范围 times size. Rows are not compared
        // because the caller picks them; for example, gap 5, thickness 0.5, range 4 and size 1
        // give 4.5, which fails.
        return true;
    }

    // 检查目标是否符合设定的条件2
    bool 判断_目标判断_小范围(Data_单位主属性 data)
    {
        // 如果目标的生命值不大于0
        if (!(data.生命值_当前值 > 0)) return false;

        // 如果有外层植物
        if (data.判断_外层植物) return false;

        // 检查是否有无法被单位检测
        if (data.特性_无法被单位检测) return false;

        // 如果目标碰撞类型不是地面、低矮、低空、飞行或伏地
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低矮 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空 &&
            data.判断_碰撞类型 != 单位_碰撞类型.飞行 &&
            data.判断_碰撞类型 != 单位_碰撞类型.伏地) return false;

        // 如果目标不在攻击X轴范围和厚度内
        if (!(Mathf.Abs(this.transform.position.x - data.transform.position.x) - data.判断_厚度 <= 4f * Data_主属性.属性修正_尺寸)) return false;

        // Unlike 判断_目标判断, no camp is compared here; instead units with 判断_外层植物 are rejected, and
        // the reach is fixed at 4 times this unit's size.
        return true;
    }

    // 响应动画事件
    void 响应_事件响应(string type, EventObject obj)
    {
        // 获取事件名
        string eventname = obj.name;
        switch (eventname)
        {
            // The first list gathers the rows from 判断_行 minus 6 to plus 6, skipping any row whose
            // list is null; row 3, for example, asks for rows -3 through 9.
            case "DEATH":
                {
                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);

                    List<Data_单位主属性> DataList = new List<Data_单位主属性>(){ };

                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 2) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 2));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 2));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 3) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 3));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 3) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 3));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 4) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 4));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 4) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 4));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 5) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 5));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 5) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 5));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 6) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 6));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 6) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 6));

                    // 安放伤害判定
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
                                    true
                                );

                                // 输出状态
                                输出.输出_状态(DataList[j].gameObject, "受伤", 0.1f);

                                // A curse buff is made only while 状态_诅咒 is zero or below, and the
                                // status is then set to 7, which this check reads on later hits.
                                if (DataList[j].状态_诅咒 <= 0f)
                                {
                                    GameObject buff = Instantiate(物体_BUFF);

                                    buff.GetComponent<TX_诅咒Buff>().Data_主属性 = DataList[j];

                                    // 输出状态
                                    输出.输出_状态(DataList[j].gameObject, "诅咒", 7f);
                                }
                            }
                        }
                    }

                    // The second pass rebuilds the list from only the own row and its two
                    // neighbours, so a unit in those rows can be hit by both passes.
                    DataList = new List<Data_单位主属性>() { };

                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
                    if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null) DataList.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));

                    // 安放伤害判定
                    for (int j = 0; j < DataList.Count; j++)
                    {
                        if (DataList[j] != null)
                        {
                            // This pass deals a fixed 150, scaled only by the damage modifier.
                            if (判断_目标判断_小范围(DataList[j]))
                            {
                                // 输出伤害
                                输出.输出_伤害
                                (
                                    this.gameObject,
                                    DataList[j].gameObject,
                                    150 * Data_主属性.属性修正_伤害值,
                                    伤害_攻击类型.元素,                       // 伤害类型
                                    伤害_属性类型.暗影,                       // 伤害属性
                                    伤害_弹药类型.范围伤害,              // 伤害弹药
                                    true
                                );

                                // 输出状态
                                输出.输出_状态(DataList[j].gameObject, "受伤", 0.1f);
                            }
                        }
                    }

                    break;
                }
            // Sent at the end of the death animation to remove the object after the blast.
            case "DEATH_END":
                {
                    // 销毁游戏对象
                    Destroy(this.gameObject, 0f);

                    break;
                }
        }
    }
}
