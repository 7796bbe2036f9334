/*
 * Runs a sun-producing unit whose number of uses is counted by 次数. Its interval fills at full rate
 * by day, at 0.75 rate at night, and not at all when the game rule stops plant sun. When the
 * interval is full, outside sandbox mode and when able to attack, the unit enters "attack". The
 * "ATTACK" event either spawns a sun object or, when 存储 is set, banks 75 into 存储阳光; either way it
 * lowers 次数 by one. When 次数 runs out or health reaches zero, the unit enters "death". Its
 * "DEATH_ATTACK" event pays out the banked sun and deals explosion damage across three rows, and
 * "DEATH" destroys it.
 */
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_燃爆向日葵ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;

    public GameObject 物体_子弹;

    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_死亡 = new List<AudioClip>();
    public bool 存储;
    public int 存储阳光;
    public string 状态机_当前动画;
    /// <summary>
    /// Uses left. The unit idles in "stand_bz" once 2 or fewer remain, and it dies at the attack
    /// end that brings the count to 0 or below.
    /// </summary>
    public int 次数 = 7;

    private void Start()
    {
        Data_主属性.状态机_状态 = "stand";
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);
        Update();
        // Experimental mode starts with 5 uses instead of 7; this runs after the first Update
        // call.
        if (PlayerPrefs.GetInt("开关实验模式") == 1) 次数 = 5;
    }

    private void Update()
    {
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
    }

    private void 行动_生命值检测()
    {
        // Death is a state rather than an immediate Destroy, so the object stays alive while
        // "death0" plays and its frame events reach 响应_事件响应.
        if (Data_主属性.生命值_当前值 <= 0f) Data_主属性.状态机_状态 = "death";
    }

    private void 行动_层更新()
    {
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }

    private void 行动_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(
            Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸,
            Data_主属性.属性修正_尺寸,
            Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度);

        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画次序 = 0;
            Data_主属性.Data_Arm.animation
                .FadeIn(状态机_当前动画 + 动画次序, 
                    -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }

        if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "stand_bz")
            Data_主属性.Data_Arm.animation.timeScale =
                Data_主属性.属性修正_全局速度 *
                Data_主属性.属性修正_移动速度 *
                Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 *
                Random.Range(0.8f, 1.2f);
        if (Data_主属性.状态机_状态 == "attack")
            Data_主属性.Data_Arm.animation.timeScale = 
                Data_主属性.属性修正_全局速度 *
                Data_主属性.属性修正_攻击速度 *
                Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 *
                Random.Range(0.8f, 1.2f);
        if (Data_主属性.状态机_状态 == "death")
            Data_主属性.Data_Arm.animation.timeScale = 
                Data_主属性.属性修正_全局速度 * 
                Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 *
                Random.Range(0.8f, 1.2f);

        // While 存储 is set, 状态_转换 is forced to 0.3 every frame.
        if (存储) Data_主属性.状态_转换 = 0.3f;

        // Experimental damage grows in steps of 25 banked sun because the division is on integers.
        // 存储阳光 = 75 gives 280 + 3 × 200 = 880, while 60 gives 280 + 2 × 200 = 680.
        if (PlayerPrefs.GetInt("开关实验模式") == 1) 
            Data_主属性.攻击_伤害值 = 280f + 存储阳光 / 25 * 200f;
    }

    private void 行动_状态机()
    {
        var 状态机_状态 = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        // An attack only starts from the idle states, so "attack" and "death" are not overridden
        // here.
        if (!Data_主属性.特征_无法攻击)
            if (状态机_状态 == "stand" || 状态机_状态 == "stand_bz")
                状态改变_攻击();

        if (!Mannger_游戏管理器.GetMannger.游戏规则_植物不生产阳光)
        {
            if (Mannger_游戏管理器.GetMannger.游戏属性_白天)
            {
                if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
                    Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 *
                                             Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
            }
            else if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
                Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 * 0.75f *
                                         Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }

        switch (Data_主属性.状态机_状态)
        {
            case "stand":
            {
                // stand and stand_bz swap on 次数 so the idle clip reflects the remaining uses.
                if (次数 > 2) break;
                Data_主属性.状态机_状态 = "stand_bz";
                break;
            }
            case "stand_bz":
            {
                if (次数 <= 2) break;
                Data_主属性.状态机_状态 = "stand";
                break;
            }
            case "attack":
            {
                if (Data_主属性.特征_无法攻击) Data_主属性.状态机_状态 = "stand";

                break;
            }
            case "death":
                break;
        }
    }

    private void 状态改变_攻击()
    {
        // Only the state changes here; the interval is reset later by the ATTACK frame event.
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && !Mannger_UI管理器.GetMannger.沙盒模式)
            Data_主属性.状态机_状态 = "attack";
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (!(data.生命值_当前值 > 0f)) return false;
        // Normal mode hits living, detectable units of another camp that have any listed collision
        // type. Distance is measured on x only, so the caller decides the rows.
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;
        if (data.特性_无法被单位检测) return false;
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.飞行 &&
            data.判断_碰撞类型 != 单位_碰撞类型.伏地) return false;

        if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <=
              Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)) return false;
        return true;
    }

    private bool 判断_目标判断_实验(Data_单位主属性 data)
    {
        if (!(data.生命值_当前值 > 0f)) return false;
        // The experimental check rejects only when this unit's own camp is 3 and compares no
        // camps, so units of its own camp also pass.
        if (Data_主属性.判断_阵营 == 3) return false;
        if (data.特性_无法被单位检测) return false;
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.飞行 &&
            data.判断_碰撞类型 != 单位_碰撞类型.伏地) return false;

        if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <=
              Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸)) return false;

        return true;
    }

    private void 事件响应_伤害(object[] A)
    {
        // Explosive shock damage zeroes health, which the next health check turns into the death
        // state.
        if ((伤害_弹药类型)A[3] == 伤害_弹药类型.爆炸冲击伤害) Data_主属性.生命值_当前值 = 0f;
    }

    private void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
            {
                Data_主属性.攻击_间隔 = 0f;
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                if (!存储)
                {
                    var 阳光 = Instantiate(物体_子弹, transform.position + new Vector3(0f, 1.2f, 0f),
                        Quaternion.identity);
                    var 阳光Data = 阳光.GetComponent<Data_阳光>();
                    // PlayerPrefs.GetInt returns 0 for a missing key, so the sun is worth 50
                    // normally and 75 with the switch at 1.
                    阳光Data.阳光值 = 50 + PlayerPrefs.GetInt("开关实验模式") * 25;
                    阳光Data.阵营 = Data_主属性.判断_阵营;
                    阳光Data.Y落点 = transform.position.y;
                    阳光Data.尺寸 = Data_主属性.属性修正_尺寸;
                    阳光.transform.localScale = new Vector3(Data_主属性.属性修正_尺寸 * 1.5f,
                        Data_主属性.属性修正_尺寸 * 1.5f, Data_主属性.属性修正_尺寸 * 1.5f);
                }

                // Banked sun is paid out only when the unit dies, through DEATH_ATTACK.
                if (存储) 存储阳光 += 75;

                次数 -= 1;

                break;
            }
            case "DEATH_ATTACK":
            {
                Mannger_镜头管理器.GetMannger.震动(0.2f);
                // The banked sun goes to camp 1's or camp 2's resource; any other camp gets
                // nothing.
                if (Data_主属性.判断_阵营 == 1) Mannger_UI管理器.GetMannger.资源_阳光 += 存储阳光;

                if (Data_主属性.判断_阵营 == 2) Mannger_UI管理器.GetMannger.资源_阳光2 += 存储阳光;

                输出.输出_音效(音效_死亡[Random.Range(0, 音效_死亡.Count)]);
                var results = new List<Data_单位主属性>();
                // Targets are gathered from this row and the rows above and below; a row that
                // returns null is skipped.
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                    results.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));

                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null)
                    results.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));

                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
                    results.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));

                for (var i = 0; i < results.Count; i++)
                    if (results[i] != null)
                    {
                        // The experimental switch makes the two branches exclusive, so one branch
                        // runs per listed unit. Armor damage is applied before normal damage.
                        if (判断_目标判断_实验(results[i]) && PlayerPrefs.GetInt("开关实验模式") == 1)
                        {
                            输出.输出_防具伤害(gameObject, results[i].gameObject,
                                Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值,
                                伤害_攻击类型.爆炸, 伤害_属性类型.物理,
                                伤害_弹药类型.范围伤害);
                            输出.输出_伤害(gameObject, results[i].gameObject,
                                Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值,
                                伤害_攻击类型.爆炸, 伤害_属性类型.物理,
                                伤害_弹药类型.范围伤害, true);
                            输出.输出_状态(results[i].gameObject, "受伤", 0.1f);
                            // The blast clears both 状态_冰冻 and 状态_冻结 on a frozen target.
                            if (results[i].状态_冰冻 > 0f)
                            {
                                results[i].状态_冰冻 = 0f;
                                results[i].状态_冻结 = 0f;
                            }
                        }

                        if (判断_目标判断(results[i]) && PlayerPrefs.GetInt("开关实验模式") != 1)
                        {
                            输出.输出_防具伤害(gameObject, results[i].gameObject,
                                Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值,
                                伤害_攻击类型.爆炸, 伤害_属性类型.物理,
                                伤害_弹药类型.范围伤害);
                            输出.输出_伤害(gameObject, results[i].gameObject,
                                Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值,
                                伤害_攻击类型.爆炸, 伤害_属性类型.物理,
                                伤害_弹药类型.范围伤害, true);
                            输出.输出_状态(results[i].gameObject, "受伤", 0.1f);
                            if (results[i].状态_冰冻 > 0f)
                            {
                                results[i].状态_冰冻 = 0f;
                                results[i].状态_冻结 = 0f;
                            }
                        }
                    }

                break;
            }
            case "ATTACK_END":
                Data_主属性.状态机_状态 = "stand";
                // Zeroing health here instead of calling Destroy sends the last use through the
                // death state and its explosion.
                if (次数 <= 0) Data_主属性.生命值_当前值 = 0f;
                break;
            case "DEATH":
                Destroy(gameObject);
                break;
        }
    }
}
