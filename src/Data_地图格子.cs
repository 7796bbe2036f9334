/*
 * Handles a click on one tile of the map grid. Depending on the card currently selected for the
 * tile's side, it places a lawn mower, shovels a unit, or plants a unit, and outside sandbox mode
 * it charges sunlight afterwards. Units standing on a tile are found with a 2D point query half a
 * unit below the tile's position, the same offset at which planted units are spawned, so every
 * check and removal sees what was placed on this tile. 点击 drives the work and calls 条件判断 to decide
 * placement. 条件判断 also writes the tile's public fields 种植类型, 不种植实体, 水路承载, 种植高度, 承载者 and the two
 * Buff flags, which 点击 reads when it spawns the unit. Selection, sunlight and mode flags live on
 * the Mannger_UI管理器 singleton, and the unit lists come from Mannger_游戏管理器.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using DragonBones;
using UnityEngine.UI;

/// <summary>
/// Attach to a tile object that also carries a UI Image, because Awake reads that Image. The tile's
/// 阵营 selects which side's card selection and sunlight it uses.
/// </summary>
public class Data_地图格子 : MonoBehaviour
{
    /// <summary>
    /// Scratch storage for 西瓜迫击炮. When a mortar is planted over a melon or durian thrower, the
    /// consumed thrower's tag is kept here until the new mortar is configured, then emptied.
    /// </summary>
    public string 标签;
    /// <summary>
    /// Damage of that consumed thrower, copied onto the mortar together with 标签.
    /// </summary>
    public float 攻击力;
    /// <summary>
    /// These terrain flags are tested by 条件判断 against the card's 种植_地面单位, 种植_水中单位 and 种植_空中单位
    /// flags.
    /// </summary>
    public bool 格子类型_地面可放置;
    public bool 格子类型_水中可放置;
    public bool 格子类型_空中可放置;
    /// <summary>
    /// Walking direction given to units planted here outside sandbox mode.
    /// </summary>
    public int 方向 = 1;
    /// <summary>
    /// Side owning the tile. A value of 1 reads the first selection slot and 资源_阳光, and any other
    /// value reads the second slot. The price check only passes for 1 or 2.
    /// </summary>
    public int 阵营 = 1;
    /// <summary>
    /// Marks a baseline tile. Units planted here get 25 % more armour when their side is 准备充分, and
    /// tombstone cards may be placed here without a grave.
    /// </summary>
    public bool 底线格子;
    /// <summary>
    /// Set by 条件判断 when an existing unit absorbs the click, such as an extra 蛇草 head or a 燃爆椰子树
    /// coconut. 点击 then spawns nothing but still charges the card.
    /// </summary>
    public bool 不种植实体;
    /// <summary>
    /// Set together with 承载者 and 种植高度 when the plant sits on a water carrier. The spawned unit is
    /// added to the carrier's 承载单位 list and takes the carrier's height.
    /// </summary>
    public bool 水路承载;
    public float 种植高度;
    public Data_单位主属性 承载者;
    /// <summary>
    /// Holds "地面" or "水中" and chooses which planting sound plays; any other value plays none.
    /// </summary>
    public string 种植类型;


    /// <summary>
    /// Set by 条件判断 when an animal card eats a 贪食茄贡品. The planted unit then gets status 1 and 500
    /// extra health.
    /// </summary>
    public bool Buff_贪食茄贡品;

    /// <summary>
    /// Set by 条件判断 when a green 燃爆 card feeds a 燃爆椰子树. Both Buff flags are cleared at the start of
    /// every 条件判断 call.
    /// </summary>
    public bool Buff_燃爆椰子树;

    public UnityArmatureComponent Data_Arm;

    void Awake()
    {
        // Makes the tile's Image fully transparent white, so the grid tile does not show.
        transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
    }

    void Start()
    {

    }

    void Update()
    {

    }



    /// <summary>
    /// Resolves one click on the tile for its side. Nothing happens when that side has no card
    /// selected or too little sunlight. Otherwise the name of the card's unit prefab picks the
    /// mower or shovel path, and every other card goes through the planting path. Outside sandbox
    /// mode each path deselects the card, but only the planting path deducts sunlight and restarts
    /// the cooldown.
    /// </summary>
    public void 点击()
    {
        Data_卡槽 data;
        // Both selection slots are read from the UI manager singleton, and the tile's side picks
        // one of them.
        if (阵营 == 1) data = Mannger_UI管理器.GetMannger.全局_当前选择卡槽;
        else data = Mannger_UI管理器.GetMannger.全局_当前选择卡槽2;
        if (data != null)
        {
            // The price is compared against the tile's side. The deduction further down uses the
            // card's own 阵营 instead.
            if ((阵营 == 1 && Mannger_UI管理器.GetMannger.资源_阳光 >= data.资源_价格) || (阵营 == 2 && Mannger_UI管理器.GetMannger.资源_阳光2 >= data.资源_价格))
            {
                // The mower card spawns its prefab 0.65 below the tile centre.
                if (data.资源_单位.name == "Bt_割草机")
                {
                    GameObject obj = GameObject.Instantiate(data.资源_单位, transform.position + new Vector3(0, -0.65f, 0), Quaternion.identity);
                    if (!Mannger_UI管理器.GetMannger.沙盒模式)
                    {
                        data.选中 = false;
                        if (阵营 == 1) Mannger_UI管理器.GetMannger.全局_当前选择卡槽 = null;
                        else Mannger_UI管理器.GetMannger.全局_当前选择卡槽2 = null;
                    }
                }
                else if (data.资源_单位.name == "Bt_铲子")
                {
                    // Plays a random shovel sound, then spawns the shovel prefab one unit left of
                    // and 0.25 above the tile.
                    输出.输出_音效(Mannger_UI管理器.GetMannger.音效_铲子[UnityEngine.Random.Range(0, Mannger_UI管理器.GetMannger.音效_铲子.Count)]);
                    GameObject obj = GameObject.Instantiate(data.资源_单位, transform.position + new Vector3(-1, 0.25f, 0), Quaternion.identity);
                    if (!Mannger_UI管理器.GetMannger.沙盒模式)
                    {
                        data.选中 = false;
                        if (阵营 == 1) Mannger_UI管理器.GetMannger.全局_当前选择卡槽 = null;
                        else Mannger_UI管理器.GetMannger.全局_当前选择卡槽2 = null;
                    }
                    // The cursor position decides which layer the shovel removes first. At or
                    // above the tile centre it tries 普通 first, then 外壳, then 底座. Below the centre
                    // it tries 外壳 first, then 普通, then 底座. A removal sets 铲除 and drops current
                    // health to zero rather than destroying the object.
                    if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y >= transform.position.y)
                    {
                        bool a = false;
                        // Only units tagged 单位 that occupy the tile and are not 特性_不能被铲掉 qualify.
                        // In PVP they must also belong to this tile's side.
                        Collider2D[] 取单位可移动 = Physics2D.OverlapPointAll(transform.position + new Vector3(0, -0.5f, 0));
                        for (int i = 0; i < 取单位可移动.Length; i++)
                        {
                            if (取单位可移动[i].tag == "单位")
                            {
                                Data_单位主属性 data2 = 取单位可移动[i].GetComponent<Data_单位主属性>();
                                if (data2 != null && data2.判断_占据格子 && !data2.特性_不能被铲掉 && data2.种植判断_普通)
                                {
                                    if ((Mannger_UI管理器.GetMannger.模式_PVP && data2.判断_阵营 == 阵营) || !Mannger_UI管理器.GetMannger.模式_PVP)
                                    {
                                        data2.铲除 = true;
                                        data2.生命值_当前值 = 0;
                                        // A hit in this first pass skips the other two passes.
                                        a = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!a)
                        {
                            for (int i = 0; i < 取单位可移动.Length; i++)
                            {
                                if (取单位可移动[i].tag == "单位")
                                {
                                    Data_单位主属性 data2 = 取单位可移动[i].GetComponent<Data_单位主属性>();
                                    if (data2 != null && data2.判断_占据格子 && !data2.特性_不能被铲掉 && data2.种植判断_外壳)
                                    {
                                        if ((Mannger_UI管理器.GetMannger.模式_PVP && data2.判断_阵营 == 阵营) || !Mannger_UI管理器.GetMannger.模式_PVP)
                                        {
                                            data2.铲除 = true;
                                            data2.生命值_当前值 = 0;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (!a)
                        {
                            for (int i = 0; i < 取单位可移动.Length; i++)
                            {
                                if (取单位可移动[i].tag == "单位")
                                {
                                    Data_单位主属性 data2 = 取单位可移动[i].GetComponent<Data_单位主属性>();
                                    if (data2 != null && data2.判断_占据格子 && !data2.特性_不能被铲掉 && data2.种植判断_底座)
                                    {
                                        if ((Mannger_UI管理器.GetMannger.模式_PVP && data2.判断_阵营 == 阵营) || !Mannger_UI管理器.GetMannger.模式_PVP)
                                        {
                                            data2.铲除 = true;
                                            data2.生命值_当前值 = 0;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Runs the same probe with the shell layer searched first, so a click on
                        // the lower half removes a 外壳 unit before the 普通 unit it shares the tile
                        // with.
                        bool a = false;
                        Collider2D[] 取单位可移动 = Physics2D.OverlapPointAll(transform.position + new Vector3(0, -0.5f, 0));
                        for (int i = 0; i < 取单位可移动.Length; i++)
                        {
                            if (取单位可移动[i].tag == "单位")
                            {
                                Data_单位主属性 data2 = 取单位可移动[i].GetComponent<Data_单位主属性>();
                                if (data2 != null && data2.判断_占据格子 && !data2.特性_不能被铲掉 && data2.种植判断_外壳)
                                {
                                    if ((Mannger_UI管理器.GetMannger.模式_PVP && data2.判断_阵营 == 阵营) || !Mannger_UI管理器.GetMannger.模式_PVP)
                                    {
                                        data2.铲除 = true;
                                        data2.生命值_当前值 = 0;
                                        a = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!a)
                        {
                            for (int i = 0; i < 取单位可移动.Length; i++)
                            {
                                if (取单位可移动[i].tag == "单位")
                                {
                                    Data_单位主属性 data2 = 取单位可移动[i].GetComponent<Data_单位主属性>();
                                    if (data2 != null && data2.判断_占据格子 && !data2.特性_不能被铲掉 && data2.种植判断_普通)
                                    {
                                        if ((Mannger_UI管理器.GetMannger.模式_PVP && data2.判断_阵营 == 阵营) || !Mannger_UI管理器.GetMannger.模式_PVP)
                                        {
                                            data2.铲除 = true;
                                            data2.生命值_当前值 = 0;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (!a)
                        {
                            for (int i = 0; i < 取单位可移动.Length; i++)
                            {
                                if (取单位可移动[i].tag == "单位")
                                {
                                    Data_单位主属性 data2 = 取单位可移动[i].GetComponent<Data_单位主属性>();
                                    if (data2 != null && data2.判断_占据格子 && !data2.特性_不能被铲掉 && data2.种植判断_底座)
                                    {
                                        if ((Mannger_UI管理器.GetMannger.模式_PVP && data2.判断_阵营 == 阵营) || !Mannger_UI管理器.GetMannger.模式_PVP)
                                        {
                                            data2.铲除 = true;
                                            data2.生命值_当前值 = 0;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // a decides whether the card gets planted. b carries a coffee-bean flag onto
                    // the new unit.
                    bool a = false;
                    bool b = false;
                    // A green card is allowed when 条件判断 passes, and that call also prepares the
                    // placement fields.
                    if (data.绿卡 && 条件判断(data)) a = true;
                    // With this cheat preference on in 无尽模式 or 无尽模式2, every card except 西瓜迫击炮 is
                    // allowed without placement checks. For a purple card, the next block resets
                    // this.
                    if (PlayerPrefs.GetInt("开关作弊_紫卡可种") == 1 && data.资源_单位.GetComponent<Data_单位主属性>().标签 != "西瓜迫击炮")
                    {
                        if (
                        Mannger_UI管理器.GetMannger.无尽模式 ||
                         Mannger_UI管理器.GetMannger.无尽模式2 ) a = true;
                    }
                    // Purple cards are upgrades. They are placed only onto a matching unit already
                    // on the tile, which is destroyed, or anywhere when 沙盒数据_植物叠加 is on. Apart
                    // from 魔法闪耀根 they do not run 条件判断 here, so the placement fields read later
                    // keep the values from the most recent earlier call.
                    if (data.紫卡)
                    {
                        a = false;
                        if (Mannger_UI管理器.GetMannger.沙盒数据_植物叠加) a = true;
                        // Uses the same tile probe as the shovel.
                        Collider2D[] 取单位可移动 = Physics2D.OverlapPointAll(transform.position + new Vector3(0, -0.5f, 0));
                        for (int i = 0; i < 取单位可移动.Length; i++)
                        {
                            if (取单位可移动[i].tag == "单位")
                            {
                                Data_单位主属性 data2 = 取单位可移动[i].GetComponent<Data_单位主属性>();
                                // Each occupying unit is compared against every upgrade pair
                                // below. Each match destroys its unit, so a single click can
                                // remove more than one.
                                if (data2.判断_占据格子)
                                {
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "荆棘魔地刺" && data2.标签 == "荆棘地刺")
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "荆棘钢地刺" && data2.标签 == "荆棘地刺")
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "蔓延地刺" && data2.标签 == "荆棘地刺")
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "荆棘刺王蓟" && data2.标签 == "荆棘射手")
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "机枪豌豆" && data2.标签 == "双重豌豆")
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    // Copies the replaced 大喷菇's 特性_使用咖啡豆 into b, which is later
                                    // set on the new unit.
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "忧郁菇" && data2.标签 == "大喷菇")
                                    {
                                        a = true;
                                        b = data2.特性_使用咖啡豆;
                                        Destroy(data2.gameObject);
                                    }
                                    // Any pea-race, green-card plant in the 普通 layer can be
                                    // upgraded, not just one named plant.
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "狙击豌豆" && data2.种族_豌豆 && data2.绿卡 && data2.种植判断_普通)
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "双子向日葵" && data2.标签 == "向日葵")
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "冰西瓜投手" && data2.标签 == "西瓜投手")
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "恶魔西瓜投手" && data2.标签 == "西瓜投手")
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "星瓜投手" && data2.标签 == "西瓜投手")
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "燃爆机关豌豆" && data2.标签 == "燃爆豌豆")
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "焰皇花" && data2.标签 == "鼓风草")
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    // 彼岸花 is allowed over a 鲜血花圈, but the wreath is left in place.
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "彼岸花" && data2.标签 == "鲜血花圈")
                                    {
                                        a = true;
                                    }
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "豌豆迫击炮" && data2.种族_豌豆 && data2.绿卡 && data2.种植判断_普通)
                                    {
                                        a = true;
                                        Destroy(data2.gameObject);
                                    }
                                    // Records the consumed thrower's tag and damage in this tile's
                                    // 标签 and 攻击力. They are applied to the spawned mortar further
                                    // down.
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "西瓜迫击炮")
                                    {
                                        if (data2.标签 == "西瓜投手" || data2.标签 == "榴莲投手" || data2.标签 == "冰西瓜投手" || data2.标签 == "恶魔西瓜投手")
                                        {
                                            a = true;
                                            标签 = data2.标签;
                                            攻击力 = data2.攻击_伤害值;
                                            Destroy(data2.gameObject);
                                        }
                                    }
                                }
                            }
                        }


                        // 魔法闪耀根 has no base plant. It needs 条件判断 to pass and at least five 种族_魔法
                        // units closer than 4 on both axes. For example, a magic unit 3.9 across
                        // and 2 up counts, but one exactly 4 across does not.
                        if (条件判断(data) && data.资源_单位.GetComponent<Data_单位主属性>().标签 == "魔法闪耀根")
                        {
                            List<Data_单位主属性> 单位data = new List<Data_单位主属性>();
                            单位data.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(1));
                            单位data.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(2));
                            单位data.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(3));
                            单位data.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(4));
                            单位data.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(5));
                            单位data.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(6));
                            int 魔法单位 = 0;
                            for (int i = 0; i < 单位data.Count; i++)
                            {
                                if (单位data[i] != null &&
                                   Mathf.Abs(transform.position.x - 单位data[i].transform.position.x) < 4f &&
                                   Mathf.Abs(transform.position.y - 单位data[i].transform.position.y) < 4f)
                                {
                                    if (单位data[i].种族_魔法) 魔法单位++;
                                }
                            }
                            if (魔法单位 >= 5) a = true;
                        }
                    }
                    // Planting step: the sound is chosen by 种植类型, then the unit is spawned and
                    // configured unless 不种植实体 is set. The card is paid for in either case.
                    if (a)
                    {
                        Mannger_UI管理器 mngr = Mannger_UI管理器.GetMannger;
                        if (种植类型 == "地面") 输出.输出_音效(mngr.音效_种植植物[UnityEngine.Random.Range(0, mngr.音效_种植植物.Count)]);
                        if (种植类型 == "水中") 输出.输出_音效(mngr.音效_种植植物_水中[UnityEngine.Random.Range(0, mngr.音效_种植植物_水中.Count)]);
                        if (!不种植实体)
                        {
                            // Spawns the unit at the same half-unit offset the probes use, so
                            // later clicks on this tile find it. Moving units go a further 0.3
                            // lower.
                            GameObject obj = Instantiate(data.资源_单位, transform.position + new Vector3(0, -0.5f, 0), Quaternion.identity);
                            Data_单位主属性 dat = obj.GetComponent<Data_单位主属性>();
                            if (dat.判断_移动型单位) dat.transform.position += new Vector3(0f, -0.3f, 0f);
                            dat.特性_使用咖啡豆 = b;
                            // With this cheat on in endless modes, every spawned unit gets
                            // 特性_使用咖啡豆 regardless of b.
                            if (PlayerPrefs.GetInt("开关作弊_蘑菇秒醒") == 1)
                            {
                                if (
                                Mannger_UI管理器.GetMannger.无尽模式 ||
                                 Mannger_UI管理器.GetMannger.无尽模式2 )
                                {
                                    b = true;
                                    dat.特性_使用咖啡豆 = b;
                                }
                            }
                            // 承载者 was set by 条件判断 in the same call that set 水路承载.
                            if (水路承载)
                            {
                                dat.特性_可下水 = true;
                                dat.判断_高度 = 种植高度;
                                承载者.承载单位.Add(dat);
                            }
                            if (Mannger_UI管理器.GetMannger != null)
                            {
                                // 萝卜坑
                                if (Mannger_UI管理器.GetMannger.挑战关卡标签 == "萝卜坑")
                                {
                                    // 创建宅宅萝卜
                                    GameObject[] 地图格子s = GameObject.FindGameObjectsWithTag("地图格子");
                                    // On the 萝卜坑 challenge each planting also tries one random
                                    // tile for a 宅宅萝卜, skipping silently if that tile is occupied.
                                    // The radish keeps its prefab values; the mortar setup, sandbox
                                    // overrides, direction, armour and buffs below apply to the
                                    // planted unit.
                                    if (地图格子s.Length > 0)
                                    {
                                        // Random.Range with int bounds excludes the upper bound,
                                        // so any index from 0 to Length-1 can be drawn, this tile
                                        // included.
                                        int 确认格子 = UnityEngine.Random.Range(0, 地图格子s.Length);
                                        bool 被占 = false;
                                        Collider2D[] 取单位可移动 = Physics2D.OverlapPointAll(地图格子s[确认格子].transform.position + new Vector3(0, -0.5f, 0));
                                        for (int i = 0; i < 取单位可移动.Length; i++)
                                        {
                                            if (取单位可移动[i].tag == "单位" && 取单位可移动[i].GetComponent<Data_单位主属性>().判断_占据格子)
                                            {
                                                被占 = true;
                                                break;
                                            }
                                        }
                                        if (被占 == false)
                                        {
                                            Instantiate(Resources.Load("Obj_宅宅萝卜"), 地图格子s[确认格子].transform.position + new Vector3(0f, -0.5f, 0f), Quaternion.identity);
                                        }
                                    }

                                }
                            }
                            // Applies the base recorded earlier. For example, a consumed 冰西瓜投手
                            // makes the mortar load BT_子弹_冰西瓜投手 and its icon and take the
                            // thrower's damage. 标签 is then emptied, so the next mortar planted
                            // here without a base keeps its prefab bullet.
                            if (dat.标签 == "西瓜迫击炮")
                            {
                                AI_西瓜迫击炮ai ai = dat.GetComponent<AI_西瓜迫击炮ai>();
                                if (ai != null && 标签 != "")
                                {
                                    ai.子弹名字 = 标签;
                                    ai.物体_子弹 = Resources.Load<GameObject>("BT_子弹_" + 标签);
                                    ai.图标.sprite = Resources.Load<GameObject>("BT_子弹_" + 标签).GetComponent<Data_子弹主属性>().图标;
                                    dat.攻击_伤害值 = 攻击力;
                                    标签 = "";
                                }
                            }
                            // Sandbox overrides always set side and direction, but each numeric or
                            // animation value only when its input box is not empty. The health box
                            // sets both maximum and current health, and the armour box sets both
                            // armour values.
                            if (mngr.沙盒模式)
                            {
                                dat.判断_阵营 = mngr.沙盒数据_阵营;
                                dat.判断_前进方向 = mngr.沙盒数据_方向;
                                if (mngr.沙盒数据栏_生命值.text != "")
                                {
                                    dat.生命值_上限值 = mngr.沙盒数据_生命值;
                                }
                                if (mngr.沙盒数据栏_生命值.text != "")
                                {
                                    dat.生命值_当前值 = mngr.沙盒数据_生命值;
                                }
                                if (mngr.沙盒数据栏_临界值.text != "")
                                {
                                    dat.生命值_临界值 = mngr.沙盒数据_临界值;
                                }
                                if (mngr.沙盒数据栏_防具值.text != "")
                                {
                                    dat.防具_上限值 = mngr.沙盒数据_防具值;
                                }
                                if (mngr.沙盒数据栏_防具值.text != "")
                                {
                                    dat.防具_当前值 = mngr.沙盒数据_防具值;
                                }
                                if (mngr.沙盒数据栏_攻击力.text != "")
                                {
                                    dat.攻击_伤害值 = mngr.沙盒数据_攻击力;
                                }
                                if (mngr.沙盒数据栏_移动速度.text != "")
                                {
                                    dat.移动_移动速度 = mngr.沙盒数据_移动速度;
                                }
                                if (mngr.沙盒数据栏_移动动画.text != "")
                                {
                                    dat.状态_移动动画 = mngr.沙盒数据_移动动画;
                                }
                                if (mngr.沙盒数据栏_攻击动画.text != "")
                                {
                                    dat.状态_攻击动画 = mngr.沙盒数据_攻击动画;
                                }
                                if (mngr.沙盒数据栏_攻击范围.text != "")
                                {
                                    dat.攻击_范围 = mngr.沙盒数据_攻击范围;
                                }
                                if (mngr.沙盒数据栏_尺寸.text != "")
                                {
                                    dat.属性修正_尺寸 = mngr.沙盒数据_尺寸;
                                }
                                // Movement, attack and invincibility flags are copied whether or
                                // not anything was typed.
                                dat.状态_无法移动 = mngr.沙盒数据_无法移动;
                                dat.状态_无法攻击 = mngr.沙盒数据_无法攻击;
                                dat.特征_无敌 = mngr.沙盒数据_无敌;
                                // The gun statuses (豌豆, 西瓜, …) do not count down, so 1 keeps the unit firing.
                                if (mngr.沙盒数据栏_给予buff.text != "")
                                {
                                    输出.输出_状态(dat.gameObject, mngr.沙盒给予buff, 1f);
                                }
                            }
                            else
                            {
                                // Outside sandbox mode the tile's direction is used. The side is
                                // overwritten only in PVP; otherwise the prefab's side stays.
                                dat.判断_前进方向 = 方向;
                                if (mngr.模式_PVP)
                                {
                                    dat.判断_阵营 = 阵营;
                                }
                            }
                            // For example, with the side's 准备充分 set, 200 armour becomes 250 for
                            // both maximum and current. A unit with no armour gains nothing.
                            if (底线格子)
                            {
                                if ((阵营 == 1 && Mannger_UI管理器.GetMannger.阵营1准备充分) ||
                                    (阵营 == 2 && Mannger_UI管理器.GetMannger.阵营2准备充分))
                                {
                                    dat.防具_上限值 = dat.防具_上限值 * 1.25f;
                                    dat.防具_当前值 = dat.防具_当前值 * 1.25f;
                                }
                            }

                            List<Data_单位主属性> 单位 = new List<Data_单位主属性>();
                            单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(1));
                            单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(2));
                            单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(3));
                            单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(4));
                            单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(5));
                            单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(6));
                            // For example, a 300/300 animal planted on a tribute becomes 800/800
                            // with 状态_贪食茄贡品 set to 1.
                            if (Buff_贪食茄贡品)
                            {
                                dat.状态_贪食茄贡品 = 1;
                                dat.生命值_上限值 += 500;
                                dat.生命值_当前值 += 500;
                            }

                            // A pea-race unit gets Buff from the first 豌豆教父 found within 4 on both
                            // axes, edges included. The search stops at that one even if it has no
                            // AI component.
                            for (int i = 0; i < 单位.Count; i++)
                            {
                                if (单位[i] != null && dat.种族_豌豆)
                                {
                                    if (单位[i].标签 == "豌豆教父" &&
                   Mathf.Abs(单位[i].transform.position.x - obj.transform.position.x) <= 4f && Mathf.Abs(单位[i].transform.position.y - obj.transform.position.y) <= 4f)
                                    {
                                        AI_豌豆教父ai ai1 = 单位[i].GetComponent<AI_豌豆教父ai>();
                                        if (ai1 != null)
                                        {
                                            ai1.Buff(dat);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        // Payment: the card's own side loses the price and its selection, the
                        // cooldown restarts at zero and the card is deselected. In sandbox mode
                        // none of this happens, so the card stays selected for repeated placing at
                        // no cost.
                        if (!Mannger_UI管理器.GetMannger.沙盒模式)
                        {
                            if (data.阵营 == 1)
                            {
                                Mannger_UI管理器.GetMannger.全局_当前选择卡槽 = null;
                                Mannger_UI管理器.GetMannger.资源_阳光 -= data.资源_价格;
                            }
                            else
                            {
                                Mannger_UI管理器.GetMannger.全局_当前选择卡槽2 = null;
                                Mannger_UI管理器.GetMannger.资源_阳光2 -= data.资源_价格;
                            }
                            data.冷却_当前值 = 0;
                            data.选中 = false;
                            data = null;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Decides whether the selected card may be planted on this tile and prepares the placement
    /// fields that 点击 reads next. It returns true early for several special interactions that
    /// consume or modify a unit already here. It returns false on the first blocking rule.
    /// Otherwise the result is the terrain match plus any bean or water-carrier allowance.
    /// </summary>
    private bool 条件判断(Data_卡槽 data)
    {
        // The Buff flags are cleared on every call, including the early returns below, so each
        // call starts with both flags off.
        Buff_贪食茄贡品 = false;
        Buff_燃爆椰子树 = false;

        // Sandbox stacking allows everything before the placement fields are reset, so those
        // fields keep their previous values.
        if (Mannger_UI管理器.GetMannger.沙盒数据_植物叠加) return true;
        // In PVP a card may only be planted on tiles of its own side.
        if (Mannger_UI管理器.GetMannger.模式_PVP && data.阵营 != 阵营) return false;

        种植类型 = "地面";
        不种植实体 = false;
        水路承载 = false;
        种植高度 = 0;
        承载者 = null;
        bool a = false;

        bool 特殊坟 = false;
        // Terrain match: if a card fits both ground and water tiles, the later water test wins and
        // 种植类型 becomes 水中. Air cards and 种植_所有 allow planting but keep 地面.
        if (data.种植_地面单位 && 格子类型_地面可放置)
        {
            a = true;
            种植类型 = "地面";
        }
        if (data.种植_水中单位 && 格子类型_水中可放置)
        {
            a = true;
            种植类型 = "水中";
        }
        if (data.种植_空中单位 && 格子类型_空中可放置) a = true;

        if (data.种植_所有) a = true;

        // On the 冰天雪地 level in normal play, any card except 火炬树桩 needs a 火炬树桩 within 3
        // horizontally and 4 vertically, edges included. For example, a stump 3 left and 1 down
        // qualifies, but one 3.5 left does not.
        if (!Mannger_UI管理器.GetMannger.模式_PVP &&
            !Mannger_UI管理器.GetMannger.沙盒模式 &&
            !Mannger_UI管理器.GetMannger.无尽模式 &&
            !Mannger_UI管理器.GetMannger.无尽模式2 &&
            data.资源_单位.GetComponent<Data_单位主属性>().标签 != "火炬树桩" &&
            Mannger_UI管理器.GetMannger.UI_关卡名称.text == "冰天雪地")
        {
            bool 有火炬树桩 = false;
            List<Data_单位主属性> a1 = new List<Data_单位主属性>();
            if (Mannger_游戏管理器.GetMannger.单位集_获取(1) != null) a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(1));
            if (Mannger_游戏管理器.GetMannger.单位集_获取(2) != null) a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(2));
            if (Mannger_游戏管理器.GetMannger.单位集_获取(3) != null) a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(3));
            if (Mannger_游戏管理器.GetMannger.单位集_获取(4) != null) a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(4));
            if (Mannger_游戏管理器.GetMannger.单位集_获取(5) != null) a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(5));
            if (Mannger_游戏管理器.GetMannger.单位集_获取(6) != null) a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(6));
            for (int i = 0; i < a1.Count; i++)
            {
                if (a1[i] != null && a1[i].标签 == "火炬树桩" &&
                   Mathf.Abs(transform.position.x - a1[i].transform.position.x) <= 3f && Mathf.Abs(transform.position.y - a1[i].transform.position.y) <= 4f)
                {
                    有火炬树桩 = true;
                    break;
                }
            }
            if (有火炬树桩 == false) return false;
        }
        // 侍卫菇 needs a 国王菇 in the same box in every mode. Sandbox stacking is the exception,
        // because it has already returned above.
        if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "侍卫菇")
        {
            bool 有国王菇 = false;
            List<Data_单位主属性> a1 = new List<Data_单位主属性>();
            if (Mannger_游戏管理器.GetMannger.单位集_获取(1) != null)
                a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(1));
            if (Mannger_游戏管理器.GetMannger.单位集_获取(2) != null) a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(2));
            if (Mannger_游戏管理器.GetMannger.单位集_获取(3) != null) a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(3));
            if (Mannger_游戏管理器.GetMannger.单位集_获取(4) != null) a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(4));
            if (Mannger_游戏管理器.GetMannger.单位集_获取(5) != null) a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(5));
            if (Mannger_游戏管理器.GetMannger.单位集_获取(6) != null) a1.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(6));
            for (int i = 0; i < a1.Count; i++)
            {
                if (a1[i] != null && a1[i].标签 == "国王菇" &&
                   Mathf.Abs(transform.position.x - a1[i].transform.position.x) <= 3f && Mathf.Abs(transform.position.y - a1[i].transform.position.y) <= 4f)
                {
                    有国王菇 = true;
                    break;
                }
            }
            if (有国王菇 == false) return false;
        }

        // Inspects units on the tile in the order OverlapPointAll returns them, and the first rule
        // that returns decides. A blocking unit met before a special partner therefore makes the
        // card fail.
        Collider2D[] 取单位可移动 = Physics2D.OverlapPointAll(transform.position + new Vector3(0, -0.5f, 0));
        for (int i = 0; i < 取单位可移动.Length; i++)
        {
            if (取单位可移动[i].tag == "单位")
            {
                Data_单位主属性 data2 = 取单位可移动[i].GetComponent<Data_单位主属性>();
                // Planting 蛇草 on a 蛇草 with fewer than three heads adds a head and spawns nothing.
                // For example, 2 heads become 3; with 3 heads the click falls through to the layer
                // checks.
                if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "蛇草")
                {
                    if (data2.标签 == "蛇草" && data2.GetComponent<Data_单位主属性>().状态_蛇草头 < 3)
                    {
                        不种植实体 = true;
                        data2.GetComponent<Data_单位主属性>().状态_蛇草头++;
                        data2.GetComponent<AI_蛇草ai>().头改变();
                        return true;
                    }
                }
                // An animal-race card eats a 贪食茄贡品 on the tile and is then planted with the
                // tribute bonus.
                if (data.资源_单位.GetComponent<Data_单位主属性>().种族_动物)
                {
                    if (data2.标签 == "贪食茄贡品")
                    {
                        Destroy(data2.gameObject);
                        Buff_贪食茄贡品 = true;
                        return true;
                    }
                }
                // 急救萝卜 destroys a 普通-layer plant other than 寒冰菇 or 彼岸花. It then makes the first
                // card with the same unit tag ready by filling its cooldown to the maximum, and is
                // itself planted.
                if (data.资源_单位.GetComponent<Data_单位主属性>().标签 == "急救萝卜")
                {
                    if (data2.种植判断_普通 && data2.标签 != "寒冰菇" && data2.标签 != "彼岸花")
                    {
                        Destroy(data2.gameObject);
                        Mannger_UI管理器 mngr = Mannger_UI管理器.GetMannger;
                        // The card frame is chosen by the card's own 阵营, not the tile's. Side 1
                        // uses UI_卡牌框 and any other side uses UI_卡牌框2.
                        if (data.阵营 == 1)
                        {
                            if (mngr.UI_卡牌框 != null)
                            {
                                for (int i1 = 0; i1 < mngr.UI_卡牌框.childCount; i1++)
                                {
                                    Data_单位主属性 dat1 = mngr.UI_卡牌框.GetChild(i1).GetComponent<Data_卡槽>().资源_单位.GetComponent<Data_单位主属性>();
                                    if (dat1 != null)
                                    {
                                        if (dat1.标签 == data2.标签)
                                        {
                                            mngr.UI_卡牌框.GetChild(i1).GetComponent<Data_卡槽>().冷却_当前值 =
                                           mngr.UI_卡牌框.GetChild(i1).GetComponent<Data_卡槽>().冷却_上限值;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (mngr.UI_卡牌框2 != null)
                            {
                                for (int i1 = 0; i1 < mngr.UI_卡牌框2.childCount; i1++)
                                {
                                    Data_单位主属性 dat1 = mngr.UI_卡牌框2.GetChild(i1).GetComponent<Data_卡槽>().资源_单位.GetComponent<Data_单位主属性>();
                                    if (dat1 != null)
                                    {
                                        if (dat1.标签 == data2.标签)
                                        {
                                            mngr.UI_卡牌框2.GetChild(i1).GetComponent<Data_卡槽>().冷却_当前值 =
                                           mngr.UI_卡牌框2.GetChild(i1).GetComponent<Data_卡槽>().冷却_上限值;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        return true;
                    }
                }
                // A green 燃爆 card feeds a 燃爆椰子树: an existing coconut is detonated first, then the
                // count goes up while below three, and nothing new is spawned.
                if (data.资源_单位.GetComponent<Data_单位主属性>().种族_燃爆 && data.绿卡)
                {
                    if (data2.标签 == "燃爆椰子树")
                    {
                        // The two checks are separate, so the count test sees whatever 椰子爆炸 left
                        // behind.
                        if (data2.GetComponent<AI_燃爆椰子树ai>().椰子 > 0)
                            data2.GetComponent<AI_燃爆椰子树ai>().椰子爆炸();
                        if (data2.GetComponent<AI_燃爆椰子树ai>().椰子 < 3)
                            data2.GetComponent<AI_燃爆椰子树ai>().椰子++;
                        Buff_燃爆椰子树 = true;
                        不种植实体 = true;
                        return true;
                    }
                }
                // For each occupying unit, a layer the card also uses blocks the card. Some units
                // open a layer on their own: coffee beans on a unit in state sj, cosmic beans on a
                // unit with cosmic energy, and soul beans on ghosts.
                if (data2.判断_占据格子)
                {
                    // A grave on the tile is remembered for the tombstone rule at the end.
                    if (data2.标签 == "墓碑") 特殊坟 = true;
                    if (data2.种植判断_普通 && data.种植_普通) return false;
                    if (data2.种植判断_外壳 && data.种植_外壳) return false;
                    if (data2.种植判断_底座 && data.种植_底座) return false;
                    if (data2.种植判断_咖啡豆 && data.种植_咖啡豆) return false;
                    if (data2.种植判断_宇宙豆 && data.种植_宇宙豆) return false;
                    if (data.种植_咖啡豆 && data2.状态机_状态 == "sj") a = true;
                    if (data.种植_宇宙豆 && data2.宇宙能量_上限值 > 0) a = true;
                    if (data.种植_灵魂豆 && data2.种族_幽灵) a = true;
                    if (data.种植_地面单位 || data.种植_水中单位)
                    {
                        if (data.种植_底座 == false)
                        {
                            // A non-base ground or water card may stand on a water carrier on a
                            // water tile if the card allows it and the carrier is neither low-air
                            // nor flying; it then counts as water planting on that carrier.
                            if (data2.底座_水承载)
                            {
                                if (格子类型_水中可放置)
                                {
                                    if (data.资源_单位.GetComponent<Data_单位主属性>().种植判断_不能种植在水承载 == false)
                                    {
                                        if (data2.判断_碰撞类型 != 单位_碰撞类型.低空 && data2.判断_碰撞类型 != 单位_碰撞类型.飞行)
                                        {
                                            种植类型 = "水中";
                                            水路承载 = true;
                                            承载者 = data2;
                                            种植高度 = data2.判断_身高;
                                            a = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Tombstone cards need a grave here or a baseline tile. Otherwise this returns false even
        // when a is true.
        if (data.种植_墓碑放置)
        {
            if (特殊坟 == false) if (底线格子 == false) return false;
        }
        return a;
    }

}
