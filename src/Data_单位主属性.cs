/*
 * Holds the full stat block of one battlefield unit and works out its effective numbers again
 * every frame. Start registers the unit and applies one-time adjustments from the mode, level and
 * PlayerPrefs switches, then captures the base damage. Update counts the timed statuses down and
 * rebuilds the speed, damage and resistance multipliers from them, and 定义_颜色定义 fades the
 * DragonBones armature's tint toward the colour those statuses picked. Other code reaches the unit
 * through 事件响应_状态, which keeps the longer of the old and new duration, and through 事件响应_伤害 and
 * 事件响应_防具伤害, which run packed hit data through the armour and body multipliers. OnDestroy pays out
 * sun and score and triggers 复仇菇 units in the same row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class Data_单位主属性 : MonoBehaviour
{
	/// <summary>
	/// Armature whose direct children get their material colour set every frame by 定义_颜色定义; while
	/// it is null no tint or transparency is shown.
	/// </summary>
	public UnityArmatureComponent Data_Arm;
	/// <summary>
	/// State string compared here against "stand", "attack", "death" and "stand_bt"; Update can
	/// turn "death" back into "stand" while 状态_法老王BUFF holds health at 1.
	/// </summary>
	public string 状态机_状态;
	/// <summary>
	/// When set, 事件响应_伤害 forwards the whole unscaled hit to this unit and applies nothing here; it
	/// wins over 替受伤害_判定点 when both are set.
	/// </summary>
	public Data_单位主属性 替受伤害;
	/// <summary>
	/// Receives a copy of every status sent to this unit through 事件响应_状态, and takes forwarded
	/// damage when 替受伤害 is null.
	/// </summary>
	public Data_单位主属性 替受伤害_判定点;
	/// <summary>
	/// While true, Start keeps the preset 初始位置 instead of reading the transform; LateUpdate clears
	/// it after the first frame.
	/// </summary>
	public bool 无尽创建;
	public bool 铲除;
	/// <summary>
	/// Compared in Start against x ≤ -5 to reassign the camp in 我是僵尸 mode.
	/// </summary>
	public Vector2 初始位置;
	public string 标签;
	public string 种族;
	public bool 种族_火属性;
	public bool 种族_豌豆;
	public bool 种族_向日葵;
	public bool 种族_荆棘;
	public bool 种族_蘑菇;
	public bool 种族_迅猛萝;
	public bool 种族_种子;
	public bool 种族_骑士;
	public bool 种族_花朵;
	public bool 种族_动物;
	public bool 种族_魔法;
	public bool 种族_燃爆;
	public bool 种族_天使棉;
	public bool 种族_幽灵;
	public float 生命值_上限值;
	public float 生命值_当前值;
	/// <summary>
	/// Health threshold that triggers the toxin burst, the 啃食近战 death bookkeeping and the 病毒性扩散
	/// split; the 法老王 hold also requires it to be at least 1.
	/// </summary>
	public float 生命值_临界值;
	public int 生命值_临界状态;
	/// <summary>
	/// Update clamps 宇宙能量_当前值 down to this cap each frame, so anything that adds energy can
	/// overshoot for at most one frame.
	/// </summary>
	public int 宇宙能量_上限值;
	public int 宇宙能量_当前值;
	/// <summary>
	/// Armour absorbs body hits in 事件响应_伤害 only while this is not empty and 防具_当前值 is positive.
	/// </summary>
	public string 防具_名称;
	public float 防具_上限值;
	public float 防具_当前值;
	public int 防具_临界状态;
	public bool 防具_特性_穿透抵挡;
	public bool 防具_特性_免疫冰冻;
	public bool 防具_特性_仅局部保护;
	public bool 防具_特性_仅前端保护;
	public bool 防具_特性_金属;
	/// <summary>
	/// When armour breaks, any damage past the remaining armour is dropped instead of passing on to
	/// health.
	/// </summary>
	public bool 防具_特性_吸收多余伤害;
	public float 移动_移动速度;
	/// <summary>
	/// Knockback: each frame Update moves the unit along x by direction × distance × frame time ×
	/// game speed and cuts the distance by 8 per game second. Starting at distance 2, the total
	/// travel is about 2² / 16 = 0.25 units.
	/// </summary>
	public float 击退_击退方向;
	public float 击退_击退距离;
	public float 攻击_范围;
	public float 攻击_伤害值;
	/// <summary>
	/// Base damage captured at the end of Start; 定义_状态定义 copies it back into 攻击_伤害值 every frame
	/// before buffs are added, so a change made straight to 攻击_伤害值 lasts only until the next
	/// Update.
	/// </summary>
	public float 攻击_初始伤害值;
	public float 攻击_间隔;
	public float 攻击_间隔上限;
	public Data_单位主属性 判断_当前目标;
	public float 判断_前进方向;
	public float 判断_当前方向;
	/// <summary>
	/// Camp number, 1 or 2 in every comparison here; rewards, card slots, toxin targets and
	/// friendly-fire checks all branch on it.
	/// </summary>
	public int 判断_阵营;
	/// <summary>
	/// Row index; the toxin burst reads this row and the rows at ±1 from 单位集_获取.
	/// </summary>
	public int 判断_行;
	/// <summary>
	/// Set once by the 啃食近战 death bookkeeping so that the card-slot counting cannot run twice for
	/// the same unit.
	/// </summary>
	public bool 判断_已死亡;
	/// <summary>
	/// Vertical offset; Start sets it to a carrier's 判断_身高 so that the rider sits on top.
	/// </summary>
	public float 判断_高度;
	public float 判断_身高;
	public float 判断_厚度;
	public bool 判断_障碍物;
	public bool 判断_占据格子;
	public bool 判断_外层植物;
	public bool 判断_移动型单位;
	public bool 判断_在水中;
	public bool 判断_轮胎;
	public bool 判断_履带;
	public bool 判断_Boss;
	public bool 判断_雌性;
	public bool 判断_机械;
	public bool 判断_近战;
	/// <summary>
	/// Collision class; the water check, carrier attachment and toxin-burst targeting each accept
	/// only certain classes.
	/// </summary>
	public 单位_碰撞类型 判断_碰撞类型;
	/// <summary>
	/// Start attaches a 骨架, 低矮 or 伏地 unit spawned on this unit to its 承载单位 list and lets that unit
	/// stay in water.
	/// </summary>
	public bool 底座_水承载;
	public bool 种植判断_普通;
	public bool 种植判断_外壳;
	public bool 种植判断_底座;
	public bool 种植判断_咖啡豆;
	public bool 种植判断_宇宙豆;
	public bool 种植判断_不能种植在水承载;
	public bool 种植判断_灵魂豆;
	/// <summary>
	/// Recomputed every frame by 定义_状态定义 from 状态_无法移动, 状态_无法攻击 and the timed statuses; writes from
	/// outside last only until the next pass.
	/// </summary>
	public bool 特征_无法移动;
	public bool 特征_无法攻击;
	public bool 特征_无敌;
	public bool 特性_天生可下水;
	/// <summary>
	/// Without this, Update destroys a solid, ground-level unit that is in water; carriers set it
	/// in Start.
	/// </summary>
	public bool 特性_可下水;
	public bool 特性_非实体单位;
	public bool 特性_可被大蒜换行;
	public bool 特性_使用咖啡豆;
	public bool 特性_穿透抵挡;
	public bool 特性_跨越阻挡;
	public bool 特性_无法被单位检测;
	public bool 特性_无法被子弹检测;
	public bool 特性_子弹穿透;
	public bool 特性_免疫冰冻;
	public bool 特性_免疫黏糊;
	public bool 特性_免疫食物中毒;
	public bool 特性_免疫碾压秒杀;
	public bool 特性_免疫负面效果;
	public bool 特性_投掷阻挡;
	public bool 特性_扎破轮胎;
	public bool 特性_金属;
	public bool 特性_金属绑定物;
	public bool 特性_点燃豌豆;
	public bool 特性_不能被铲掉;
	public bool 特性_不受友方伤害;
	public bool 状态_免疫伤害;
	/// <summary>
	/// Persistent flags copied into the 特征_ flags at the start of each status pass; a 轮胎 attacker
	/// gets 状态_无法移动 from thorns and keeps it.
	/// </summary>
	public bool 状态_无法移动;
	public bool 状态_无法攻击;
	/// <summary>
	/// Many float 状态_ fields below are remaining durations: 事件响应_状态 raises them to the longer
	/// value, and 定义_状态定义 subtracts frame time × game speed while they are positive. Some, such as
	/// 状态_忍者隐身, 状态_野虎草BUFF, 状态_潜行 and 状态_魅惑, are only read here and never counted down by this
	/// class.
	/// </summary>
	public float 状态_受伤;
	public bool 状态_免疫碾压秒杀;
	public float 状态_冰冻;
	/// <summary>
	/// While positive, this stops all action and pauses the 状态_冰冻 countdown; each frame the 冰封
	/// block rewrites it from 状态_冰封.
	/// </summary>
	public float 状态_冻结;
	public float 状态_史莱姆点燃;
	public float 状态_小弟芽BUFF;
	public float 状态_忍者隐身;
	public float 状态_蝴蝶兰加速;
	public float 状态_Z科技兴奋剂;
	public float 状态_恶魔坚果墙诅咒;
	public float 状态_狙击豌豆瞄准标志;
	public float 状态_黑暗骑士守护;
	public float 状态_Z射线;
	public float 状态_闹鬼幽灵;
	public float 状态_全息花圈;
	public float 状态_鲜血花圈;
	public float 状态_魅惑;
	public float 状态_幽灵辣椒攻击;
	public float 状态_毒蝎草毒素;
	public float 状态_榴莲毒素;
	public float 状态_毒樟木毒素;
	public float 状态_电磁;
	public float 状态_伤残;
	public float 状态_Z护盾;
	public float 状态_美人樱BUFF;
	public float 状态_豌豆教父BUFF;
	public float 状态_天使棉BUFF;
	public float 状态_豌豆田BUFF;
	public float 状态_荆棘魔地刺休眠;
	public float 状态_骑士向日葵BUFF;
	public float 状态_迅猛萝幼苗BUFF;
	public float 状态_迅猛萝猎手BUFF;
	public float 状态_荆棘剑龙BUFF;
	public float 状态_大蒜;
	/// <summary>
	/// Derived each Update: true while any of the four toxin timers is positive and false
	/// otherwise, so a value written from outside is overwritten.
	/// </summary>
	public bool 状态_中毒;
	public float 状态_贪食茄贡品;
	public float 状态_超新星晕眩;
	public float 状态_周刊僵尸狂暴;
	public float 状态_橄榄球巨尸狂暴;
	public float 状态_大蒜晕眩;
	public float 状态_油糊地衣油糊;
	public float 状态_黏糊;
	public float 状态_被吞噬;
	public float 状态_潜行;
	public float 状态_美须藤守护;
	public float 状态_法老王BUFF;
	public float 状态_宇宙坚果BUFF;
	public float 状态_国王菇BUFF;
	public float 状态_毒爆菇BUFF;
	public float 状态_魔法柠檬BUFF;
	public float 状态_胡萝卜角龙BUFF;
	public float 状态_胡萝卜角龙防御;
	public float 状态_双子向日葵BUFF;
	public float 状态_嘈杂石榴BUFF;
	public float 状态_野虎草BUFF;
	public float 状态_钢地刺BUFF;
	public float 状态_吃了宅宅萝卜;
	public float 状态_沉默苹果沉默;
	public float 状态_蒲公英花粉;
	public float 状态_眩晕;
	public float 状态_沙子;
	/// <summary>
	/// Stack count and its timer; 事件响应_状态 extends only the timer, and 定义_状态定义 zeroes the count once
	/// the timer reaches 0.
	/// </summary>
	public float 状态_公主向日葵状态;
	public float 状态_公主向日葵状态时间;
	public float 状态_魔法书叶状态;
	public float 状态_魔法书叶状态时间;
	public float 状态_骑士狂暴;
	public float 状态_精力充沛;
	public float 状态_胆怯;
	public float 状态_流血;
	public float 状态_沉重;
	public float 状态_转换;
	/// <summary>
	/// One-shot knockback distance; the status pass turns it into 击退_击退距离 and clears it.
	/// </summary>
	public float 状态_一次性击退;
	/// <summary>
	/// Ice-encasement time that keeps 状态_冻结 alive; a fire-element 元素 hit clears it in 事件响应_伤害.
	/// </summary>
	public float 状态_冰封;
	public float 状态_诅咒;
	public float 状态_灵魂充盈;
	public float 状态_反伤;
	public float 状态_吃饱;
	public float 状态_星星标记;
	/// <summary>
	/// Time.time stamp before which thorns will not reflect again; it is set 0.25 s ahead after
	/// each reflection.
	/// </summary>
	public float 间隔;
	/// <summary>
	/// Time.time stamp that spaces the endless-mode-3 sun drops 0.25 s apart.
	/// </summary>
	public float 间隔1;
	/// <summary>
	/// Sandbox bullet settings; Start overwrites them from the UI manager's sandbox data while 沙盒模式
	/// is on.
	/// </summary>
	public float 射击_子弹速度;
	public float 射击_子弹高度;
	public float 射击_子弹方向;
	public float 射击_子弹方向2;
	public float 射击_子弹数量;
	/// <summary>
	/// Time.time before which the sandbox volley will not fire again; the last bullet of a volley
	/// sets it one second ahead.
	/// </summary>
	public float 射击判断间隔;
	/// <summary>
	/// Bullet-kind switches set through 事件响应_状态 like durations, but the sandbox volley only tests
	/// them for being positive and never counts them down here.
	/// </summary>
	public float 射击_豌豆;
	public float 射击_冰豌豆;
	public float 射击_西瓜;
	public float 射击_冰西瓜;
	public float 射击_恶魔西瓜;
	public float 射击_喷菇;
	public float 射击_海浪;
	public float 射击_Z科技子弹;
	public float 射击_火箭;
	public float 射击_宇宙西瓜;
	/// <summary>
	/// When 1, these flags tint the unit every frame and zero one resistance multiplier, so that
	/// damage type deals nothing.
	/// </summary>
	public int 火色;
	public int 蓝色;
	public int 白色;
	public bool 积分萝卜;
	public bool 罐子;
	/// <summary>
	/// Sun stock of a 种族_向日葵 unit in endless mode 3; hurt drops take 10 from it, and OnDestroy
	/// drops whatever is left as one sun.
	/// </summary>
	public int 阳光剩余数;
	/// <summary>
	/// Copied from 纹理测试 in Start and clamped by SetTextureQuality.
	/// </summary>
	public int level;
	public bool 缩衣减食;

	private void Awake()
	{
	}
	/// <summary>
	/// Unity calls this for any destruction, including the self-destroy paths in Start, Update,
	/// LateUpdate and 事件响应_伤害, so every reward here is paid on removal rather than only on a kill.
	/// </summary>
	private void OnDestroy()
	{
		if (种族_向日葵 && Mannger_UI管理器.GetMannger.无尽模式3)
		{
			// The whole remaining stock becomes a single sun; after three hurt drops of 10 from a
			// stock of 100, the final sun is worth 70.
			if (阳光剩余数 > 0)
			{
				GameObject 物体_阳光 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Bt_阳光"), new Vector3(base.transform.position.x, base.transform.position.y, 0f), Quaternion.identity);
				Data_阳光 阳光 = 物体_阳光.GetComponent<Data_阳光>();
				阳光.阳光值 = 阳光剩余数;
				阳光.阵营 = 判断_阵营;
				阳光.Y落点 = base.transform.position.y;
				阳光.尺寸 = 属性修正_尺寸;
				// Sun objects are drawn at 1.75 × this unit's 属性修正_尺寸 on every axis, matching the
				// hurt-drop suns.
				物体_阳光.transform.localScale = new Vector3(属性修正_尺寸 * 1.75f, 属性修正_尺寸 * 1.75f, 属性修正_尺寸 * 1.75f);
			}
		}
		if (标签 == "脑子")
		{
			Mannger_UI管理器.GetMannger.无尽3每波分数++;
		}
		// A grid-occupying unit that is removed pays 20 sun across camps: a camp-2 unit adds to
		// 资源_阳光 under 阵营1大锅, and a camp-1 unit adds to 资源_阳光2 under 阵营2大锅.
		if (判断_占据格子)
		{
			if (Mannger_UI管理器.GetMannger.阵营1大锅 && 判断_阵营 == 2)
			{
				Mannger_UI管理器.GetMannger.资源_阳光 += 20;
			}
			if (Mannger_UI管理器.GetMannger.阵营2大锅 && 判断_阵营 == 1)
			{
				Mannger_UI管理器.GetMannger.资源_阳光2 += 20;
			}
		}
		// A removed Z科技旗帜 pays 300 sun to its own camp's pool when that camp's insurance flag is
		// on.
		if (标签 == "Z科技旗帜")
		{
			if (Mannger_UI管理器.GetMannger.阵营1Z科技保险公司 && 判断_阵营 == 1)
			{
				Mannger_UI管理器.GetMannger.资源_阳光 += 300;
			}
			if (Mannger_UI管理器.GetMannger.阵营2Z科技保险公司 && 判断_阵营 == 2)
			{
				Mannger_UI管理器.GetMannger.资源_阳光2 += 300;
			}
		}
		// While the battle runs, removing any 种族_蘑菇 unit calls 复仇菇攻击 on every 复仇菇 in the same row
		// that is in "stand" or "attack", whatever its camp.
		if (种族_蘑菇 && Mannger_UI管理器.GetMannger.开始战斗)
		{
			List<Data_单位主属性> 单位 = Mannger_游戏管理器.GetMannger.单位集_获取(判断_行);
			for (int i = 0; i < 单位.Count; i++)
			{
				if (单位[i] != null && 单位[i].标签 == "复仇菇" && (单位[i].状态机_状态 == "stand" || 单位[i].状态机_状态 == "attack"))
				{
					AI_复仇菇ai 复仇菇 = 单位[i].GetComponent<AI_复仇菇ai>();
					if (复仇菇 != null)
					{
						复仇菇.复仇菇攻击();
					}
				}
			}
		}
		// In 我是僵尸 mode every camp-1 unit removed adds 25 to 资源_阳光, on top of any reward above.
		if (Mannger_UI管理器.GetMannger.我是僵尸 && 判断_阵营 == 1)
		{
			Mannger_UI管理器.GetMannger.资源_阳光 += 25;
		}
	}
	/// <summary>
	/// Start order matters. The sandbox and level modifiers change damage and health before
	/// 攻击_初始伤害值 is captured, so the per-frame reset keeps them.
	/// </summary>
	private void Start()
	{
		if (!无尽创建)
		{
			// Endless-created units arrive with 初始位置 already set, so only other units read the
			// transform here.
			初始位置 = base.transform.position;
		}
		// Registration comes before every self-destroy branch below, so a unit removed during
		// Start is still added to Obj总单位集.
		Mannger_游戏管理器.GetMannger.Obj总单位集.Add(this);
		Mannger_UI管理器 getMannger = Mannger_UI管理器.GetMannger;
		if (getMannger.沙盒模式 && this != null)
		{
			射击_子弹速度 = getMannger.沙盒数据_子弹速度;
			射击_子弹数量 = getMannger.沙盒数据_子弹数量;
			射击_子弹高度 = getMannger.沙盒数据_子弹高度;
			射击_子弹方向 = getMannger.沙盒数据_子弹方向;
			射击_子弹方向2 = getMannger.沙盒数据_子弹偏转;
		}
		// In endless mode 3, camp-2 units other than 舞者僵尸 walk the opposite way. The camp tested
		// here is the one before the 我是僵尸 reassignment further down.
		if (Mannger_UI管理器.GetMannger.无尽模式3 && 判断_阵营 == 2 && this.标签 != "舞者僵尸")
		{
			判断_前进方向 = 判断_前进方向 * -1f;
		}
		if (Mannger_UI管理器.GetMannger.无尽模式3 && 种族_向日葵)
		{
			阳光剩余数 = 100;
		}
		// Sets 罐子 for 小种子 units only outside sandbox, PVP and the first endless mode.
		if (!Mannger_UI管理器.GetMannger.沙盒模式 && !Mannger_UI管理器.GetMannger.模式_PVP && !Mannger_UI管理器.GetMannger.无尽模式 && this.标签 == "小种子")
		{
			罐子 = true;
		}
		// QualitySettings.masterTextureLimit is global, so each unit's Start writes it again and
		// the last unit to start decides the texture level.
		level = Mannger_UI管理器.GetMannger.纹理测试;
		SetTextureQuality();
		// Experiment-switch balance edits are flat offsets or factors on the prefab values; for
		// example 大喷菇 gains 2 range and loses 5 damage, and 魔法闪耀根 gets 1.3 × interval and +700
		// damage.
		if (PlayerPrefs.GetInt("开关实验模式") == 1)
		{
			if (this.标签 == "黑暗骑士僵尸")
			{
				移动_移动速度 = 移动_移动速度 * 0.8f;
				属性修正_物理抗性 = 属性修正_物理抗性 + 0.1f;
			}
			if (this.标签 == "忧郁菇")
			{
				攻击_伤害值 = 攻击_伤害值 - 5f;
			}
			if (this.标签 == "焰皇花")
			{
				攻击_伤害值 = 攻击_伤害值 - 15f;
			}
			if (this.标签 == "鼓风草")
			{
				攻击_伤害值 = 攻击_伤害值 - 5f;
			}
			if (this.标签 == "大喷菇")
			{
				攻击_范围 = 攻击_范围 + 2f;
				攻击_伤害值 = 攻击_伤害值 - 5f;
			}
			if (this.标签 == "黏液菇")
			{
				攻击_伤害值 = 攻击_伤害值 - 10f;
			}
			if (this.标签 == "蒲公英")
			{
				// Besides shortening the interval by 1, clearing 种族_花朵 also removes the 美人樱BUFF
				// speed bonus, which tests that flag.
				攻击_间隔上限--;
				种族_花朵 = false;
			}
			if (this.标签 == "毒爆菇")
			{
				攻击_伤害值 = 攻击_伤害值 - 350f;
			}
			if (this.标签 == "宇宙榛子炮")
			{
				攻击_伤害值 = 攻击_伤害值 - 80f;
			}
			if (this.标签 == "毒蝎草")
			{
				攻击_伤害值 = 攻击_伤害值 + 40f;
			}
			if (this.标签 == "向日葵")
			{
				攻击_间隔上限 = 攻击_间隔上限 + 6f;
			}
			if (this.标签 == "燃爆向日葵")
			{
				攻击_间隔上限 = 攻击_间隔上限 - 8.5f;
			}
			if (this.标签 == "宇宙葫芦")
			{
				宇宙能量_上限值 = 宇宙能量_上限值 + 3;
			}
			if (this.标签 == "魔法莲蓬")
			{
				攻击_间隔上限 = 攻击_间隔上限 + 4f;
			}
			if (this.标签 == "魔法闪耀根")
			{
				攻击_间隔上限 = 攻击_间隔上限 * 1.3f;
				攻击_伤害值 = 攻击_伤害值 + 700f;
			}
			if (this.标签 == "西瓜迫击炮")
			{
				攻击_间隔上限 = 攻击_间隔上限 + 4f;
				攻击_伤害值 = 攻击_伤害值 - 20f;
			}
			if (this.标签 == "霸王蕉")
			{
				攻击_范围 = 攻击_范围 + 0.75f;
			}
			if (this.标签 == "荆棘钢地刺")
			{
				攻击_范围 = 攻击_范围 + 0.27f;
				攻击_伤害值 = 攻击_伤害值 - 5f;
			}
		}
		// In 我是僵尸 mode, units whose start x is at or below -5, except 舞者僵尸, are moved to camp 1
		// whatever their prefab camp.
		if (Mannger_UI管理器.GetMannger.我是僵尸 && 初始位置.x <= -5f && this.标签 != "舞者僵尸")
		{
			判断_阵营 = 1;
		}
		// In the 半路杀出 level, camp-2 units are shifted 10 units toward negative x as they start.
		if (!Mannger_UI管理器.GetMannger.沙盒模式 && !Mannger_UI管理器.GetMannger.模式_PVP && Mannger_UI管理器.GetMannger.UI_关卡名称.text == "半路杀出" && 判断_阵营 == 2)
		{
			base.transform.position = new Vector3(base.transform.position.x - 10f, base.transform.position.y, 0f);
		}
		// In the 缩衣减食 level, camp-1 units get 1.5 × interval, half damage, half maximum health and
		// 0.8 × size. A unit with interval 2, damage 20, maximum 300 and size 1 ends at 3, 10, 150
		// and 0.8.
		if (!Mannger_UI管理器.GetMannger.沙盒模式 && !Mannger_UI管理器.GetMannger.模式_PVP && Mannger_UI管理器.GetMannger.UI_关卡名称.text == "缩衣减食" && 判断_阵营 == 1)
		{
			攻击_间隔上限 = 攻击_间隔上限 + 攻击_间隔上限 * 0.5f;
			攻击_伤害值 = 攻击_伤害值 - 攻击_伤害值 * 0.5f;
			生命值_上限值 = 生命值_上限值 - 生命值_上限值 * 0.5f;
			属性修正_尺寸 = 属性修正_尺寸 - 属性修正_尺寸 * 0.2f;
		}
		攻击_初始伤害值 = 攻击_伤害值;
		// Looks for a water carrier under this unit's pivot point; the first matching carrier
		// wins, and the unit rides at that carrier's 判断_身高.
		Collider2D[] 碰撞体 = Physics2D.OverlapPointAll(base.transform.position);
		for (int i = 0; i < 碰撞体.Length; i++)
		{
			if (碰撞体[i].tag == "单位")
			{
				Data_单位主属性 底座 = 碰撞体[i].GetComponent<Data_单位主属性>();
				// Only 骨架, 低矮 and 伏地 units can ride, and a carrier never attaches itself.
				if (底座.底座_水承载 && 底座 != this && (判断_碰撞类型 == 单位_碰撞类型.骨架 || 判断_碰撞类型 == 单位_碰撞类型.低矮 || 判断_碰撞类型 == 单位_碰撞类型.伏地))
				{
					底座.承载单位.Add(this);
					判断_高度 = 底座.判断_身高;
					特性_可下水 = true;
					break;
				}
			}
		}
		// One Update pass here computes this frame's modifiers, colour and collider right away and
		// also runs the death, toxin and water checks, so a unit already marked as in water
		// without a carrier is destroyed at once.
		Update();
		// With this cheat switch on in either endless mode, every unit, not only mushrooms, gets
		// 特性_使用咖啡豆 and is put into "stand".
		if (PlayerPrefs.GetInt("开关作弊_蘑菇秒醒") == 1 && (Mannger_UI管理器.GetMannger.无尽模式 || Mannger_UI管理器.GetMannger.无尽模式2))
		{
			特性_使用咖啡豆 = true;
			状态机_状态 = "stand";
			Debug.Log("作弊蘑菇唤醒生效");
		}
		// In the endless modes, with 开关特效 set to 1, a camp-2 unit already in "death" by now is
		// removed, except the listed tags and units with an empty tag.
		if (判断_阵营 == 2 && (Mannger_UI管理器.GetMannger.无尽模式 || Mannger_UI管理器.GetMannger.无尽模式2) && PlayerPrefs.GetInt("开关特效") == 1 && 状态机_状态 == "death" && this.标签 != "Z科技护盾机器人" && this.标签 != "史莱姆僵尸" && this.标签 != "")
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		// Swaps a 路障僵尸 for the Obj_独特路障僵尸 prefab outside 种子关卡. The copy receives camp, direction,
		// health limits, damage, base damage, size, range and speed, and the original's OnDestroy
		// rewards still run.
		if (PlayerPrefs.GetInt("开关奇特服饰") == 1 && this.标签 == "路障僵尸" && Mannger_UI管理器.GetMannger.UI_关卡名称.text != "种子关卡")
		{
			GameObject 物体_路障僵尸 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_独特路障僵尸"), new Vector3(base.transform.position.x, base.transform.position.y, 0f), Quaternion.identity);
			Data_单位主属性 路障僵尸 = 物体_路障僵尸.GetComponent<Data_单位主属性>();
			路障僵尸.判断_阵营 = 判断_阵营;
			路障僵尸.判断_前进方向 = 判断_前进方向;
			路障僵尸.生命值_临界值 = 生命值_临界值;
			路障僵尸.生命值_上限值 = 生命值_上限值;
			路障僵尸.攻击_伤害值 = 攻击_伤害值;
			路障僵尸.攻击_初始伤害值 = 攻击_初始伤害值;
			路障僵尸.属性修正_尺寸 = 属性修正_尺寸;
			路障僵尸.攻击_范围 = 攻击_范围;
			路障僵尸.移动_移动速度 = 移动_移动速度;
			UnityEngine.Object.Destroy(base.gameObject);
		}
		// In 种子关卡 with Seed3 equal to 5, camp-1 units start stunned for a random 1 to 10 game
		// seconds, because 状态_超新星晕眩 zeroes 全局速度 until it runs out.
		if (!Mannger_UI管理器.GetMannger.沙盒模式 && !Mannger_UI管理器.GetMannger.无尽模式 && !Mannger_UI管理器.GetMannger.无尽模式2 && !Mannger_UI管理器.GetMannger.模式_PVP && Mannger_UI管理器.GetMannger.UI_关卡名称.text == "种子关卡" && PlayerPrefs.GetInt("Seed3") == 5 && 判断_阵营 == 1)
		{
			状态_超新星晕眩 = UnityEngine.Random.Range(1f, 10f);
		}
	}
	/// <summary>
	/// Runs after every Update of the frame, so 无尽创建 stays true through the first Update and is
	/// cleared afterwards.
	/// </summary>
	private void LateUpdate()
	{
		无尽创建 = false;
		// Any positive 状态_被吞噬 removes the unit at the end of the frame, which also fires OnDestroy
		// rewards.
		if (状态_被吞噬 > 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
	/// <summary>
	/// Per frame: set the poison flag, apply the 法老王 hold, move by knockback, clamp energy, run the
	/// zero-health, toxin-burst and water checks, then rebuild the modifiers and the tint. The
	/// modifiers used by any check that runs before 定义_状态定义 are the ones from the previous frame.
	/// </summary>
	private void Update()
	{
		if (状态_榴莲毒素 > 0f || 状态_毒樟木毒素 > 0f || 状态_毒爆菇BUFF > 0f || 状态_毒蝎草毒素 > 0f)
		{
			状态_中毒 = true;
		}
		else
		{
			状态_中毒 = false;
		}
		// While 状态_法老王BUFF is positive and the threshold is at least 1, health that fell below 1
		// is lifted back to 1 and a "death" state is undone.
		if (生命值_当前值 < 1f && 生命值_临界值 >= 1f && 状态_法老王BUFF > 0f)
		{
			生命值_当前值 = 1f;
			if (状态机_状态 == "death")
			{
				状态机_状态 = "stand";
			}
		}
		if (击退_击退距离 > 0f)
		{
			// Distance × game seconds gives the step, so at game speed 0 a knocked-back unit does
			// not move and its distance does not shrink.
			base.transform.Translate(new Vector3(击退_击退方向, 0f, 0f) * 击退_击退距离 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, UnityEngine.Space.World);
			击退_击退距离 -= Time.deltaTime * 8f * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			if (击退_击退距离 < 0f)
			{
				击退_击退距离 = 0f;
			}
		}
		if (宇宙能量_当前值 > 宇宙能量_上限值)
		{
			宇宙能量_当前值 = 宇宙能量_上限值;
		}
		// At zero health 大蒜晕眩 is dropped; in the 蘑菇派对 challenge, a stationary 种植判断_普通 grid plant
		// other than 小喷菇 is replaced by a 小喷菇 of the same camp and direction.
		if (生命值_当前值 <= 0f)
		{
			状态_大蒜晕眩 = 0f;
			if (Mannger_UI管理器.GetMannger.挑战关卡标签 == "蘑菇派对" && 判断_占据格子 && this.标签 != "小喷菇" && 种植判断_普通 && 移动_移动速度 <= 0f)
			{
				GameObject 物体_小喷菇 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_小喷菇"), new Vector3(base.transform.position.x, base.transform.position.y, 0f), Quaternion.identity);
				Data_单位主属性 小喷菇 = 物体_小喷菇.GetComponent<Data_单位主属性>();
				小喷菇.判断_阵营 = 判断_阵营;
				小喷菇.判断_前进方向 = 判断_前进方向;
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		// Toxin burst: a unit at or below its threshold while 毒蝎草毒素 is active explodes once and is
		// destroyed, hitting nearby units chosen by 判断_目标判断_毒蝎草毒素爆炸 from its own row and the rows
		// on either side.
		if (生命值_当前值 <= 生命值_临界值 && 状态_毒蝎草毒素 > 0f)
		{
			输出.输出_音效((AudioClip)Resources.Load("音效_忍者僵尸烟雾弹"));
			UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("TX_特效_毒蝎草毒素爆炸"), new Vector3(base.transform.position.x, base.transform.position.y, 0f), Quaternion.identity);
			List<Data_单位主属性> 单位 = new List<Data_单位主属性>();
			if (Mannger_游戏管理器.GetMannger.单位集_获取(判断_行) != null)
			{
				单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(判断_行));
			}
			if (Mannger_游戏管理器.GetMannger.单位集_获取(判断_行 + 1) != null)
			{
				单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(判断_行 + 1));
			}
			if (Mannger_游戏管理器.GetMannger.单位集_获取(判断_行 - 1) != null)
			{
				单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(判断_行 - 1));
			}
			if (单位.Count > 0)
			{
				for (int i = 0; i < 单位.Count; i++)
				{
					if (单位[i] != null && this.判断_目标判断_毒蝎草毒素爆炸(单位[i]))
					{
						// The buff effect is spawned only for a target that has no toxin yet, so a
						// refreshed target does not get a second effect object.
						if (单位[i].状态_毒蝎草毒素 <= 0f)
						{
							TX_毒蝎草Buff 特效 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Tx_特效_毒蝎草Buff")).GetComponent<TX_毒蝎草Buff>();
							特效.Data_主属性 = 单位[i];
							特效.高度 = 单位[i].判断_身高 * 单位[i].属性修正_尺寸;
						}
						// A target pushed to its own threshold by this damage bursts in its own
						// next Update while the 5 s toxin lasts, so bursts can chain across rows.
						输出.输出_状态(单位[i].gameObject, "毒蝎草毒素", 5f);
						// Damage is 50 − 10 × the stored 开关实验模式 value (40 when it is 1), times the
						// target's two poison multipliers from its last status pass. A target
						// under 毒爆菇BUFF (状态_毒液抗性 5) loses 250 with the switch off, taken straight
						// from health without armour.
						单位[i].生命值_当前值 -= (float)(50 - 10 * PlayerPrefs.GetInt("开关实验模式")) * 单位[i].状态_毒液抗性 * 单位[i].属性修正_毒液抗性;
					}
				}
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
		// The status pass must run before the colour pass, because it fills in 颜色_当前颜色 and 颜色_透明度
		// that the colour pass reads.
		定义_状态定义();
		定义_颜色定义();
		// A solid, ground-level unit in water without 特性_可下水 is destroyed with a random splash
		// sound and a splash scaled 0.2 × 判断_体型 + 0.5; 体型 1 gives 0.7.
		if (!特性_非实体单位 && !特性_可下水 && 判断_在水中 && 判断_碰撞类型 != 单位_碰撞类型.低空 && 判断_碰撞类型 != 单位_碰撞类型.飞行 && 判断_碰撞类型 != 单位_碰撞类型.无)
		{
			List<AudioClip> 音效_水花 = Mannger_游戏管理器.GetMannger.音效_水花;
			if (音效_水花.Count > 0)
			{
				输出.输出_音效(音效_水花[UnityEngine.Random.Range(0, 音效_水花.Count)]);
			}
			GameObject 特效_水花 = Mannger_游戏管理器.GetMannger.特效_水花;
			if (特效_水花 != null)
			{
				UnityEngine.Object.Instantiate<GameObject>(特效_水花, base.transform.position, Quaternion.identity).transform.localScale = new Vector2(判断_体型 * 0.2f + 0.5f, 判断_体型 * 0.2f + 0.5f);
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
	/// <summary>
	/// Resets the per-frame multipliers to 1 and then folds in every active status by multiplying,
	/// so effects compound. 冰冻 (0.5) with 小弟芽BUFF (1.25) gives 全局速度 0.625, and any ×0 status
	/// cancels every boost.
	/// </summary>
	private void 定义_状态定义()
	{
		BoxCollider2D 碰撞体 = base.GetComponent<BoxCollider2D>();
		if (碰撞体 != null)
		{
			// The collider height is 属性修正_Y碰撞体 divided by 属性修正_尺寸, with the centre raised by half
			// of that; Y碰撞体 2 and size 0.8 give size.y 2.5 and offset.y 1.25, so the box keeps its
			// world height if the transform is scaled by 属性修正_尺寸.
			碰撞体.offset = new Vector2(碰撞体.offset.x, 属性修正_Y碰撞体 / 2f / 属性修正_尺寸);
			碰撞体.size = new Vector2(碰撞体.size.x, 属性修正_Y碰撞体 / 属性修正_尺寸);
		}
		攻击_伤害值 = 攻击_初始伤害值;
		属性修正_全局速度 = 1f;
		属性修正_移动速度 = 1f;
		属性修正_攻击速度 = 1f;
		属性修正_受到伤害 = 1f;
		属性修正_伤害值 = 1f;
		// 状态_ resistances multiply incoming damage, so a status that raises one makes the unit
		// take more: 0.75 means 25% less damage and 2 means double.
		状态_伤害抗性 = 1f;
		状态_物理抗性 = 1f;
		状态_爆炸抗性 = 1f;
		状态_火焰抗性 = 1f;
		if (判断_机械 && PlayerPrefs.GetInt("开关实验模式") == 1)
		{
			// Under the experiment switch, 判断_机械 units start each frame at 0.75 fire damage
			// instead of 1, before any fire-related statuses multiply it.
			状态_火焰抗性 = 0.75f;
		}
		状态_穿刺抗性 = 1f;
		状态_切割抗性 = 1f;
		状态_魔法抗性 = 1f;
		状态_钝击抗性 = 1f;
		状态_毒液抗性 = 1f;
		状态_暗影抗性 = 1f;
		状态_防具物理抗性 = 1f;
		状态_免疫碾压秒杀 = false;
		特征_无法攻击 = false;
		特征_无法移动 = false;
		特性_无法被单位检测 = false;
		特性_无法被子弹检测 = false;
		颜色_透明度 = 1f;
		// Each of Z射线, 全息花圈 and 忍者隐身 halves this, so two of them leave a quarter of 状态_透明度.
		颜色_透明度 *= 状态_透明度;
		颜色_当前颜色 = new Color(1f, 1f, 1f);
		// The 特征_ flags start from the persistent 状态_ flags, and the statuses below can only add
		// restrictions for this frame.
		特征_无法移动 = 状态_无法移动;
		特征_无法攻击 = 状态_无法攻击;
		// Animation-speed factors are folded in first, so later statuses multiply on top of them.
		属性修正_移动速度 *= 状态_移动动画;
		属性修正_攻击速度 *= 状态_攻击动画;
		if (状态_钢地刺BUFF > 0f)
		{
			状态_钢地刺BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.6f, 0.6f, 0f), 0.5f);
			// While 钢地刺BUFF is active, a body pierce modifier between 0 and 1 is cancelled by its
			// reciprocal (0.5 becomes 2, product 1). Whole-body armour with a pierce modifier
			// below 1 replaces that value because it is assigned second.
			if (属性修正_穿刺抗性 < 1f && 属性修正_穿刺抗性 > 0f)
			{
				状态_穿刺抗性 = 1f / 属性修正_穿刺抗性;
			}
			if (防具_修正_穿刺抗性 < 1f && 防具_当前值 > 0f && !防具_特性_仅前端保护 && !防具_特性_仅局部保护)
			{
				状态_穿刺抗性 = 1f / 防具_修正_穿刺抗性;
			}
		}
		if (状态_转换 > 0f)
		{
			状态_转换 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 0.5f, 0.5f), 0.5f);
		}
		if (状态_大蒜晕眩 > 0f)
		{
			// 大蒜晕眩 freezes all action but is not counted down here; Update clears it only when
			// health reaches 0.
			属性修正_全局速度 *= 0f;
		}
		if (状态_幽灵辣椒攻击 > 0f)
		{
			状态_幽灵辣椒攻击 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			// Bosses keep full speed under 幽灵辣椒攻击, though the timer still runs out.
			if (!判断_Boss)
			{
				属性修正_全局速度 *= 0.8f;
			}
		}
		if (状态_电磁 > 0f)
		{
			状态_电磁 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			属性修正_全局速度 *= 0f;
		}
		if (状态_小弟芽BUFF > 0f)
		{
			状态_小弟芽BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			属性修正_全局速度 *= 1.25f;
			属性修正_伤害值 *= 1.25f;
		}
		if (状态_法老王BUFF > 0f)
		{
			状态_法老王BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			属性修正_全局速度 *= 1.5f;
		}
		if (状态_蝴蝶兰加速 > 0f)
		{
			状态_蝴蝶兰加速 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 0.5f, 0.5f), 0.5f);
			属性修正_全局速度 *= 1.4f;
		}
		if (状态_豌豆田BUFF > 0f)
		{
			状态_豌豆田BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			属性修正_攻击速度 *= 1.25f;
		}
		if (状态_荆棘魔地刺休眠 > 0f)
		{
			状态_荆棘魔地刺休眠 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.25f, 0.25f, 0.25f), 0.5f);
		}
		if (状态_野虎草BUFF > 0f)
		{
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 0.5f, 0.5f), 0.5f);
			属性修正_攻击速度 *= 1.5f;
		}
		if (状态_美人樱BUFF > 0f)
		{
			状态_美人樱BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			// 判断_雄性 defaults to true, so every unit takes 25% less damage under 美人樱BUFF unless a
			// prefab clears it; a unit flagged both ways gets both effects.
			if (判断_雄性)
			{
				状态_伤害抗性 *= 0.75f;
			}
			if (判断_雌性)
			{
				属性修正_伤害值 *= 1.25f;
			}
			if (种族_花朵)
			{
				属性修正_全局速度 *= 1.25f;
			}
		}
		if (状态_闹鬼幽灵 > 0f)
		{
			状态_闹鬼幽灵 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			属性修正_全局速度 *= 0.5f;
		}
		if (状态_双子向日葵BUFF > 0f)
		{
			状态_双子向日葵BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 1f, 0.5f), 0.5f);
			属性修正_全局速度 *= 1.35f;
		}
		// These two branches exclude each other by the switch value: the experiment build uses a
		// 3.85 movement factor instead of 4, and both use 1.5 for attack speed.
		if (状态_橄榄球巨尸狂暴 > 0f && PlayerPrefs.GetInt("开关实验模式") == 1)
		{
			状态_橄榄球巨尸狂暴 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(3f, 0f, 0f), 0.5f);
			属性修正_移动速度 *= 3.85f;
			属性修正_攻击速度 *= 1.5f;
		}
		if (状态_橄榄球巨尸狂暴 > 0f && PlayerPrefs.GetInt("开关实验模式") != 1)
		{
			状态_橄榄球巨尸狂暴 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(3f, 0f, 0f), 0.5f);
			属性修正_移动速度 *= 4f;
			属性修正_攻击速度 *= 1.5f;
		}
		if (状态_Z科技兴奋剂 > 0f)
		{
			状态_Z科技兴奋剂 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(3f, 0f, 0f), 0.5f);
			属性修正_全局速度 *= 1.5f;
		}
		if (状态_史莱姆点燃 > 0f)
		{
			状态_史莱姆点燃 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 0f, 0f), 0.5f);
		}
		if (状态_嘈杂石榴BUFF > 0f)
		{
			状态_嘈杂石榴BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 0f, 0f), 0.5f);
			属性修正_移动速度 *= 2.5f;
			属性修正_攻击速度 *= 1.5f;
			状态_伤害抗性 *= 1.25f;
		}
		// 恶魔坚果墙诅咒 doubles physical damage taken, or 1.95 × under the experiment switch.
		if (状态_恶魔坚果墙诅咒 > 0f && PlayerPrefs.GetInt("开关实验模式") != 1)
		{
			状态_恶魔坚果墙诅咒 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.5f, 0f, 0f), 0.5f);
			状态_物理抗性 *= 2f;
		}
		if (状态_恶魔坚果墙诅咒 > 0f && PlayerPrefs.GetInt("开关实验模式") == 1)
		{
			状态_恶魔坚果墙诅咒 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.5f, 0f, 0f), 0.5f);
			状态_物理抗性 *= 1.95f;
		}
		if (状态_魔法柠檬BUFF > 0f)
		{
			状态_魔法柠檬BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.5f, 0.5f, 0f), 0.5f);
			状态_魔法抗性 *= 1.75f;
		}
		if (状态_油糊地衣油糊 > 0f)
		{
			状态_油糊地衣油糊 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.4f, 0.4f, 0f), 0.5f);
			状态_爆炸抗性 *= 1.5f;
			状态_火焰抗性 *= 1.5f;
			属性修正_移动速度 *= 0.7f;
		}
		if (状态_伤残 > 0f)
		{
			状态_伤残 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.4f, 0.4f, 0f), 0.5f);
			状态_穿刺抗性 *= 1.25f;
			状态_切割抗性 *= 1.25f;
			// Movement factor is 0.75 + 0.1 × the stored switch value, so 0.85 when 开关实验模式 is 1.
			属性修正_移动速度 *= 0.75f + 0.1f * (float)PlayerPrefs.GetInt("开关实验模式");
		}
		if (状态_荆棘剑龙BUFF > 0f)
		{
			状态_荆棘剑龙BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.4f, 0.4f, 0f), 0.5f);
			状态_穿刺抗性 *= 1.5f;
		}
		if (状态_美须藤守护 > 0f)
		{
			状态_伤害抗性 *= 0.75f;
			// The crush immunity lasts only while 美须藤守护 stays positive, because the flag is
			// cleared at the start of each pass.
			状态_免疫碾压秒杀 = true;
		}
		if (状态_黏糊 > 0f)
		{
			状态_黏糊 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.4f, 0.6f, 0f), 0.5f);
			属性修正_移动速度 *= 0.7f;
		}
		if (状态_Z射线 > 0f)
		{
			状态_Z射线 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_透明度 *= 0.5f;
			// Z射线 takes the unit out of play: no moving or attacking, unseen by units and bullets,
			// and half transparent.
			特征_无法攻击 = true;
			特征_无法移动 = true;
			特性_无法被单位检测 = true;
			特性_无法被子弹检测 = true;
		}
		if (状态_沙子 > 0f)
		{
			状态_沙子 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.4f, 0.4f, 0f), 0.5f);
			特征_无法攻击 = true;
			属性修正_移动速度 *= 0.5f;
		}
		if (状态_全息花圈 > 0f)
		{
			状态_全息花圈 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_透明度 *= 0.5f;
			特性_无法被单位检测 = true;
			特性_无法被子弹检测 = true;
		}
		if (状态_鲜血花圈 > 0f)
		{
			状态_鲜血花圈 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(1f, 0.5f, 0.5f), 0.5f);
			属性修正_全局速度 *= 4f;
			// 鲜血花圈 drains 7.5% of maximum health per game second straight from health, so a unit
			// with 200 maximum loses 15 per game second while moving at 4 × speed.
			生命值_当前值 -= 生命值_上限值 * 0.075f * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
		}
		if (状态_忍者隐身 > 0f)
		{
			颜色_透明度 *= 0.5f;
			特性_无法被单位检测 = true;
			特性_无法被子弹检测 = true;
			属性修正_全局速度 *= 1.5f;
		}
		if (状态_蒲公英花粉 > 0f)
		{
			状态_蒲公英花粉 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			属性修正_全局速度 *= 0f;
		}
		if (状态_眩晕 > 0f)
		{
			状态_眩晕 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			属性修正_全局速度 *= 0f;
		}
		if (状态_超新星晕眩 > 0f)
		{
			状态_超新星晕眩 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.5f, 0.2f, 0.2f), 0.5f);
			属性修正_全局速度 *= 0f;
		}
		if (状态_潜行 > 0f)
		{
			特性_无法被单位检测 = true;
			特性_无法被子弹检测 = true;
		}
		if (状态_贪食茄贡品 > 0f)
		{
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.8f, 0.4f, 0.8f), 0.5f);
		}
		if (状态_狙击豌豆瞄准标志 > 0f)
		{
			状态_狙击豌豆瞄准标志 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
		}
		if (状态_黑暗骑士守护 > 0f)
		{
			状态_黑暗骑士守护 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.75f, 0.75f, 0.75f), 0.5f);
			状态_物理抗性 *= 0.5f;
		}
		if (状态_天使棉BUFF > 0f)
		{
			状态_天使棉BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(1.25f, 1.25f, 1.25f), 0.5f);
			状态_物理抗性 *= 0.7f;
		}
		if (状态_豌豆教父BUFF > 0f)
		{
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.5f, 2f, 0.5f), 0.5f);
		}
		if (状态_魅惑 > 0f)
		{
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 0.5f, 2f), 0.5f);
			属性修正_移动速度 *= 0.75f;
			属性修正_伤害值 *= 1.25f;
		}
		if (状态_胡萝卜角龙防御 > 0f)
		{
			状态_伤害抗性 *= 0.75f;
		}
		if (状态_周刊僵尸狂暴 > 0f)
		{
			状态_周刊僵尸狂暴 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 0f, 0f), 0.5f);
			// A 状态_伤害抗性 of 0 makes every hit through 事件响应_伤害 and 事件响应_防具伤害 zero, since both scale
			// by it first. Direct drains such as toxins and 鲜血花圈 still apply.
			状态_伤害抗性 *= 0f;
		}
		if (状态_Z护盾 > 0f)
		{
			状态_Z护盾 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			状态_伤害抗性 *= 0f;
		}
		if (状态_骑士狂暴 > 0f)
		{
			状态_骑士狂暴 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 0f, 0f), 0.5f);
			属性修正_全局速度 *= 3f;
		}
		if (状态_吃了宅宅萝卜 > 0f)
		{
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 2f, 0.5f), 0.5f);
			状态_伤害抗性 *= 0.5f;
			属性修正_全局速度 *= 2f;
			属性修正_伤害值 *= 2f;
		}
		if (状态_国王菇BUFF > 0f && PlayerPrefs.GetInt("开关实验模式") != 1)
		{
			状态_国王菇BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 1f, 0.5f), 0.5f);
			属性修正_伤害值 *= 1.3f;
		}
		if (状态_国王菇BUFF > 0f && PlayerPrefs.GetInt("开关实验模式") == 1)
		{
			状态_国王菇BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(2f, 1f, 0.5f), 0.5f);
			属性修正_伤害值 *= 1.5f;
		}
		if (状态_沉默苹果沉默 > 0f)
		{
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.25f, 0.25f, 0.25f), 0.5f);
			特征_无法攻击 = true;
		}
		if (状态_宇宙坚果BUFF > 0f)
		{
			状态_宇宙坚果BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			状态_伤害抗性 *= 0f;
		}
		if (状态_毒蝎草毒素 > 0f)
		{
			状态_毒蝎草毒素 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.5f, 1f, 0.5f), 0.5f);
		}
		if (状态_榴莲毒素 > 0f)
		{
			状态_榴莲毒素 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.5f, 2f, 0.5f), 0.5f);
			// 榴莲毒素 drains 35 per game second scaled only by 属性修正_毒液抗性, so the ×5 that 毒爆菇BUFF puts
			// on 状态_毒液抗性 does not speed it up.
			生命值_当前值 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * 35f * 属性修正_毒液抗性;
		}
		if (状态_毒樟木毒素 > 0f)
		{
			状态_毒樟木毒素 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.5f, 2f, 0.5f), 0.5f);
			生命值_当前值 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * 10f * 属性修正_毒液抗性;
			属性修正_移动速度 *= 0.75f;
			属性修正_伤害值 *= 0.75f;
			// Besides its 10-per-second drain, 毒樟木毒素 raises the poison damage multiplier to 1.25
			// ×, which affects poison hits through 事件响应_伤害.
			状态_毒液抗性 *= 1.25f;
		}
		if (状态_毒爆菇BUFF > 0f)
		{
			状态_毒爆菇BUFF -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.75f, 2f, 0.75f), 0.5f);
			属性修正_移动速度 *= 0.75f;
			状态_毒液抗性 *= 5f;
		}
		if (状态_受伤 > 0f)
		{
			状态_受伤 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(5f, 5f, 5f), 0.5f);
		}
		// The 冰冻 slow and its countdown pause while 状态_冻结 is active and resume once the hard
		// freeze ends.
		if (状态_冰冻 > 0f && 状态_冻结 <= 0f)
		{
			状态_冰冻 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0f, 0f, 5f), 0.5f);
			属性修正_全局速度 *= 0.5f;
			状态_钝击抗性 *= 1.2f;
			if (Mannger_UI管理器.GetMannger.状态_冰花)
			{
				// With the 状态_冰花 flag on, chilled units take 1.5 × damage.
				状态_伤害抗性 *= 1.5f;
			}
		}
		if (状态_冻结 > 0f)
		{
			状态_冻结 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0f, 0f, 5f), 0.5f);
			属性修正_全局速度 *= 0f;
			状态_钝击抗性 *= 2f;
		}
		if (状态_公主向日葵状态时间 > 0f)
		{
			状态_公主向日葵状态时间 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
		}
		else
		{
			// The stack count is zeroed only after its timer is spent; refreshing the timer keeps
			// the current stacks.
			状态_公主向日葵状态 = 0f;
		}
		if (状态_魔法书叶状态时间 > 0f)
		{
			状态_魔法书叶状态时间 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
		}
		else
		{
			状态_魔法书叶状态 = 0f;
		}
		if (状态_胆怯 > 0f)
		{
			状态_胆怯 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			// 胆怯 and 精力充沛 tint only while 开关特效 is not 1, but their damage factors apply either
			// way.
			if (PlayerPrefs.GetInt("开关特效") != 1)
			{
				颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(10f, 10f, 10f), 0.5f);
			}
			属性修正_伤害值 *= 0.8f;
		}
		if (状态_沉重 > 0f)
		{
			状态_沉重 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(10f, 10f, 10f), 0.5f);
			属性修正_伤害值 *= 0.8f;
			属性修正_移动速度 *= 0.8f;
			// Under 沉重, 普通巨尸 and 深海巨尸 also attack slower, and 橄榄球巨尸 does so only once its armour
			// is gone.
			if (this.标签 == "普通巨尸" || this.标签 == "深海巨尸")
			{
				属性修正_攻击速度 *= 0.75f;
			}
			if (this.标签 == "橄榄球巨尸" && 防具_当前值 <= 0f)
			{
				属性修正_攻击速度 *= 0.75f;
			}
		}
		if (状态_精力充沛 > 0f)
		{
			状态_精力充沛 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			if (PlayerPrefs.GetInt("开关特效") != 1)
			{
				颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0f, 0f, 2f), 0.5f);
			}
			属性修正_伤害值 *= 1.15f;
		}
		// 流血 has no effect on 机械 units or 大篷车僵尸: its timer is not counted down for them and fire
		// damage is not doubled.
		if (状态_流血 > 0f && !判断_机械 && this.标签 != "大篷车僵尸")
		{
			状态_流血 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(3f, 0f, 0f), 0.5f);
			状态_火焰抗性 *= 2f;
		}
		if (状态_一次性击退 > 0f && !判断_机械)
		{
			// The push goes opposite to the forward direction; 机械 units keep the value and are
			// never pushed by it.
			击退_击退方向 = 判断_前进方向 * -1f;
			击退_击退距离 = 状态_一次性击退;
			状态_一次性击退 = 0f;
		}
		// While frozen solid, 状态_冻结 is overwritten each frame by the remaining 状态_冰封 time. Once 冰封
		// runs out, or is cleared by the fire-element hit in 事件响应_伤害, the freeze ends on the next
		// frame.
		if (状态_冻结 > 0f)
		{
			状态_冻结 = 状态_冰封;
			状态_冰封 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0f, 0f, 5f), 0.5f);
			属性修正_全局速度 *= 0f;
		}
		if (状态_诅咒 > 0f)
		{
			状态_诅咒 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(3f, 0f, 0f), 0.5f);
			状态_暗影抗性 *= 2f;
		}
		if (状态_灵魂充盈 > 0f)
		{
			状态_灵魂充盈 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.5f, 1f, 0.8f), 0.5f);
		}
		if (状态_反伤 > 0f)
		{
			状态_反伤 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.5f, 1f, 0.8f), 0.5f);
		}
		if (状态_星星标记 > 0f)
		{
			状态_星星标记 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
		}
		if (状态_吃饱 > 0f)
		{
			状态_吃饱 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0.55f, 0.8f, 1f), 0.5f);
			// 吃饱 pushes the unit toward negative x by 1 unit per game second times its movement
			// factor, whatever its camp, and resets z to 0.
			base.transform.position = new Vector3(base.transform.position.x - 1f * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * 属性修正_移动速度, base.transform.position.y, 0f);
		}
		if (火色 == 1)
		{
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(3f, 0f, 0f), 0.5f);
			// 火色 zeroes explosion damage, and 白色 zeroes physical damage on both armour and body.
			状态_爆炸抗性 *= 0f;
		}
		if (蓝色 == 1)
		{
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0f, 0f, 5f), 0.5f);
			// Unlike the 状态_ values, 属性修正_元素抗性 is not reset in this method, so after one frame of
			// 蓝色 equal to 1 it stays at 0 and 元素 body hits deal nothing.
			属性修正_元素抗性 *= 0f;
		}
		if (白色 == 1)
		{
			颜色_当前颜色 = Color.Lerp(颜色_当前颜色, new Color(0f, 0f, 2f), 0.5f);
			状态_物理抗性 *= 0f;
		}
		// Sandbox volley: with the sandbox unlocked and active, each enabled bullet kind fires
		// 射击_子弹数量 bullets at most once per second. It runs before the stack bonuses below are
		// added, so bullets carry damage without them.
		if (PlayerPrefs.GetInt("解锁沙盒") == 1 && Mannger_UI管理器.GetMannger.沙盒模式 && Time.time >= 射击判断间隔)
		{
			if (射击_豌豆 > 0f && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0f)
			{
				for (int i = 0; i < 射击_子弹数量; i++)
				{
					// The shooter prefab is created only to read its bullet prefab; Destroy is
					// deferred to the end of the frame, so its components are still readable in
					// the next lines.
					GameObject 射手 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_豌豆射手"), base.transform.position, Quaternion.identity);
					UnityEngine.Object.Destroy(射手.gameObject);
					射手.GetComponent<Data_单位主属性>().判断_阵营 = 判断_阵营;
					// Bullets spawn 1 unit ahead along 判断_当前方向 with a random x jitter of ±0.8, and
					// they use the sandbox direction, speed and height instead of the shooter's
					// own.
					Data_子弹主属性 子弹 = UnityEngine.Object.Instantiate<GameObject>(射手.GetComponent<AI_豌豆射手ai>().物体_子弹, base.transform.position + new Vector3(判断_当前方向 * 1f, 0f, 0f) + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), 0f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
					子弹.判断_阵营 = 判断_阵营;
					子弹.攻击_伤害值 = 攻击_伤害值;
					子弹.判断_行 = 判断_行;
					子弹.生命值_上限值 = 1f;
					子弹.生命值_当前值 = 1f;
					子弹.移动_方向 = new Vector2(射击_子弹方向, 射击_子弹方向2);
					子弹.移动_移动速度 = 射击_子弹速度;
					子弹.判断_高度 = 射击_子弹高度;
					子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
					// A negative 判断_当前方向 mirrors the bullet sprite on x.
					子弹.transform.localScale = new Vector3(判断_当前方向 * 属性修正_尺寸, 属性修正_尺寸, 属性修正_尺寸);
					// With 射击_子弹数量 3, the bullet with i = 2 meets 2 ≥ 2 and pushes the next volley
					// one second ahead. A count of 0 fires nothing and leaves the timer as it is.
					if ((float)i >= 射击_子弹数量 - 1f)
					{
						射击判断间隔 = Time.time + 1f;
					}
				}
			}
			if (射击_西瓜 > 0f && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0f)
			{
				for (int j = 0; j < 射击_子弹数量; j++)
				{
					GameObject 射手 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_西瓜投手"), base.transform.position, Quaternion.identity);
					UnityEngine.Object.Destroy(射手.gameObject);
					射手.GetComponent<Data_单位主属性>().判断_阵营 = 判断_阵营;
					Data_子弹主属性 子弹 = UnityEngine.Object.Instantiate<GameObject>(射手.GetComponent<AI_西瓜投手ai>().物体_子弹, base.transform.position + new Vector3(判断_当前方向 * 1f, 0f, 0f) + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), 0f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
					子弹.判断_阵营 = 判断_阵营;
					子弹.攻击_伤害值 = 攻击_伤害值;
					子弹.判断_行 = 判断_行;
					子弹.生命值_上限值 = 1f;
					子弹.生命值_当前值 = 1f;
					子弹.移动_方向 = new Vector2(射击_子弹方向, 射击_子弹方向2);
					子弹.移动_移动速度 = 射击_子弹速度;
					子弹.判断_高度 = 射击_子弹高度;
					子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
					子弹.transform.localScale = new Vector3(判断_当前方向 * 属性修正_尺寸, 属性修正_尺寸, 属性修正_尺寸);
					if ((float)j >= 射击_子弹数量 - 1f)
					{
						射击判断间隔 = Time.time + 1f;
					}
				}
			}
			if (射击_冰西瓜 > 0f && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0f)
			{
				for (int k = 0; k < 射击_子弹数量; k++)
				{
					GameObject 射手 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_冰西瓜投手"), base.transform.position, Quaternion.identity);
					UnityEngine.Object.Destroy(射手.gameObject);
					射手.GetComponent<Data_单位主属性>().判断_阵营 = 判断_阵营;
					// The ice melon reads its bullet through AI_西瓜投手ai, the same component type as
					// the plain melon.
					Data_子弹主属性 子弹 = UnityEngine.Object.Instantiate<GameObject>(射手.GetComponent<AI_西瓜投手ai>().物体_子弹, base.transform.position + new Vector3(判断_当前方向 * 1f, 0f, 0f) + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), 0f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
					子弹.判断_阵营 = 判断_阵营;
					子弹.攻击_伤害值 = 攻击_伤害值;
					子弹.判断_行 = 判断_行;
					子弹.生命值_上限值 = 1f;
					子弹.生命值_当前值 = 1f;
					子弹.移动_方向 = new Vector2(射击_子弹方向, 射击_子弹方向2);
					子弹.移动_移动速度 = 射击_子弹速度;
					子弹.判断_高度 = 射击_子弹高度;
					子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
					子弹.transform.localScale = new Vector3(判断_当前方向 * 属性修正_尺寸, 属性修正_尺寸, 属性修正_尺寸);
					if ((float)k >= 射击_子弹数量 - 1f)
					{
						射击判断间隔 = Time.time + 1f;
					}
				}
			}
			if (射击_恶魔西瓜 > 0f && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0f)
			{
				for (int l = 0; l < 射击_子弹数量; l++)
				{
					GameObject 射手 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_恶魔西瓜投手"), base.transform.position, Quaternion.identity);
					UnityEngine.Object.Destroy(射手.gameObject);
					射手.GetComponent<Data_单位主属性>().判断_阵营 = 判断_阵营;
					Data_子弹主属性 子弹 = UnityEngine.Object.Instantiate<GameObject>(射手.GetComponent<AI_西瓜投手ai>().物体_子弹, base.transform.position + new Vector3(判断_当前方向 * 1f, 0f, 0f) + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), 0f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
					子弹.判断_阵营 = 判断_阵营;
					子弹.攻击_伤害值 = 攻击_伤害值;
					子弹.判断_行 = 判断_行;
					子弹.生命值_上限值 = 1f;
					子弹.生命值_当前值 = 1f;
					子弹.移动_方向 = new Vector2(射击_子弹方向, 射击_子弹方向2);
					子弹.移动_移动速度 = 射击_子弹速度;
					子弹.判断_高度 = 射击_子弹高度;
					子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
					子弹.transform.localScale = new Vector3(判断_当前方向 * 属性修正_尺寸, 属性修正_尺寸, 属性修正_尺寸);
					if ((float)l >= 射击_子弹数量 - 1f)
					{
						射击判断间隔 = Time.time + 1f;
					}
				}
			}
			if (射击_Z科技子弹 > 0f && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0f)
			{
				for (int m = 0; m < 射击_子弹数量; m++)
				{
					GameObject 射手 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_Z科技压制者机器人"), base.transform.position, Quaternion.identity);
					UnityEngine.Object.Destroy(射手.gameObject);
					射手.GetComponent<Data_单位主属性>().判断_阵营 = 判断_阵营;
					Data_子弹主属性 子弹 = UnityEngine.Object.Instantiate<GameObject>(射手.GetComponent<AI_Z科技压制者机器人ai>().物体_子弹, base.transform.position + new Vector3(判断_当前方向 * 1f, 0f, 0f) + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), 0f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
					子弹.判断_阵营 = 判断_阵营;
					子弹.攻击_伤害值 = 攻击_伤害值;
					子弹.判断_行 = 判断_行;
					子弹.生命值_上限值 = 1f;
					子弹.生命值_当前值 = 1f;
					子弹.移动_方向 = new Vector2(射击_子弹方向, 射击_子弹方向2);
					子弹.移动_移动速度 = 射击_子弹速度;
					子弹.判断_高度 = 射击_子弹高度;
					子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
					子弹.transform.localScale = new Vector3(判断_当前方向 * 属性修正_尺寸, 属性修正_尺寸, 属性修正_尺寸);
					if ((float)m >= 射击_子弹数量 - 1f)
					{
						射击判断间隔 = Time.time + 1f;
					}
				}
			}
			if (射击_火箭 > 0f && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0f)
			{
				for (int n = 0; n < 射击_子弹数量; n++)
				{
					GameObject 射手 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_根除者_僵尸机甲"), base.transform.position, Quaternion.identity);
					UnityEngine.Object.Destroy(射手.gameObject);
					射手.GetComponent<Data_单位主属性>().判断_阵营 = 判断_阵营;
					// The rocket bullet comes from the 子弹_导弹 field of AI_根除者僵尸机甲ai rather than a
					// 物体_子弹 field.
					Data_子弹主属性 子弹 = UnityEngine.Object.Instantiate<GameObject>(射手.GetComponent<AI_根除者僵尸机甲ai>().子弹_导弹, base.transform.position + new Vector3(判断_当前方向 * 1f, 0f, 0f) + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), 0f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
					子弹.判断_阵营 = 判断_阵营;
					子弹.攻击_伤害值 = 攻击_伤害值;
					子弹.判断_行 = 判断_行;
					子弹.生命值_上限值 = 1f;
					子弹.生命值_当前值 = 1f;
					子弹.移动_方向 = new Vector2(射击_子弹方向, 射击_子弹方向2);
					子弹.移动_移动速度 = 射击_子弹速度;
					子弹.判断_高度 = 射击_子弹高度;
					子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
					子弹.transform.localScale = new Vector3(判断_当前方向 * 属性修正_尺寸, 属性修正_尺寸, 属性修正_尺寸);
					if ((float)n >= 射击_子弹数量 - 1f)
					{
						射击判断间隔 = Time.time + 1f;
					}
				}
			}
			if (射击_海浪 > 0f && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0f)
			{
				for (int p = 0; p < 射击_子弹数量; p++)
				{
					GameObject 射手 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_深海巨尸"), base.transform.position, Quaternion.identity);
					UnityEngine.Object.Destroy(射手.gameObject);
					射手.GetComponent<Data_单位主属性>().判断_阵营 = 判断_阵营;
					Data_子弹主属性 子弹 = UnityEngine.Object.Instantiate<GameObject>(射手.GetComponent<AI_深海巨尸ai>().物体_子弹, base.transform.position + new Vector3(判断_当前方向 * 1f, 0f, 0f) + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), 0f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
					子弹.判断_阵营 = 判断_阵营;
					子弹.攻击_伤害值 = 攻击_伤害值;
					子弹.判断_行 = 判断_行;
					子弹.生命值_上限值 = 1f;
					子弹.生命值_当前值 = 1f;
					子弹.移动_方向 = new Vector2(射击_子弹方向, 射击_子弹方向2);
					子弹.移动_移动速度 = 射击_子弹速度;
					子弹.判断_高度 = 射击_子弹高度;
					子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
					子弹.transform.localScale = new Vector3(判断_当前方向 * 属性修正_尺寸, 属性修正_尺寸, 属性修正_尺寸);
					if ((float)p >= 射击_子弹数量 - 1f)
					{
						射击判断间隔 = Time.time + 1f;
					}
				}
			}
			if (射击_冰豌豆 > 0f && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0f)
			{
				for (int q = 0; q < 射击_子弹数量; q++)
				{
					GameObject 射手 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_寒冰豌豆"), base.transform.position, Quaternion.identity);
					UnityEngine.Object.Destroy(射手.gameObject);
					射手.GetComponent<Data_单位主属性>().判断_阵营 = 判断_阵营;
					// The ice pea reads its bullet through AI_豌豆射手ai, like the plain pea.
					Data_子弹主属性 子弹 = UnityEngine.Object.Instantiate<GameObject>(射手.GetComponent<AI_豌豆射手ai>().物体_子弹, base.transform.position + new Vector3(判断_当前方向 * 1f, 0f, 0f) + new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), 0f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
					子弹.判断_阵营 = 判断_阵营;
					子弹.攻击_伤害值 = 攻击_伤害值;
					子弹.判断_行 = 判断_行;
					子弹.生命值_上限值 = 1f;
					子弹.生命值_当前值 = 1f;
					子弹.移动_方向 = new Vector2(射击_子弹方向, 射击_子弹方向2);
					子弹.移动_移动速度 = 射击_子弹速度;
					子弹.判断_高度 = 射击_子弹高度;
					子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
					子弹.transform.localScale = new Vector3(判断_当前方向 * 属性修正_尺寸, 属性修正_尺寸, 属性修正_尺寸);
					if ((float)q >= 射击_子弹数量 - 1f)
					{
						射击判断间隔 = Time.time + 1f;
					}
				}
			}
			if (射击_喷菇 > 0f && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0f)
			{
				for (int r = 0; r < 射击_子弹数量; r++)
				{
					GameObject 射手 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_小喷菇"), base.transform.position, Quaternion.identity);
					UnityEngine.Object.Destroy(射手.gameObject);
					射手.GetComponent<Data_单位主属性>().判断_阵营 = 判断_阵营;
					// The spore bullet always gets a positive x jitter of 0.2 to 0.8, whichever
					// way the unit faces.
					Data_子弹主属性 子弹 = UnityEngine.Object.Instantiate<GameObject>(射手.GetComponent<AI_小喷菇ai>().物体_子弹, base.transform.position + new Vector3(判断_当前方向 * 1f, 0f, 0f) + new Vector3(UnityEngine.Random.Range(0.2f, 0.8f), 0f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
					子弹.判断_阵营 = 判断_阵营;
					子弹.攻击_伤害值 = 攻击_伤害值;
					子弹.判断_行 = 判断_行;
					子弹.生命值_上限值 = 1f;
					子弹.生命值_当前值 = 1f;
					子弹.移动_方向 = new Vector2(射击_子弹方向, 射击_子弹方向2);
					子弹.移动_移动速度 = 射击_子弹速度;
					子弹.判断_高度 = 射击_子弹高度;
					子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
					子弹.transform.localScale = new Vector3(判断_当前方向 * 属性修正_尺寸, 属性修正_尺寸, 属性修正_尺寸);
					if ((float)r >= 射击_子弹数量 - 1f)
					{
						射击判断间隔 = Time.time + 1f;
					}
				}
			}
		}
		if (状态_公主向日葵状态 > 0f)
		{
			// At most three stacks count, each adding 35% of the base damage; a count of 5 gives
			// +105%, and a 种族_骑士 unit also takes 0.75³ ≈ 0.42 × damage.
			for (float stack = 0f; stack < 状态_公主向日葵状态; stack += 1f)
			{
				if (stack >= 3f)
				{
					break;
				}
				攻击_伤害值 += 攻击_初始伤害值 * 0.35f;
				if (种族_骑士)
				{
					状态_伤害抗性 *= 0.75f;
				}
			}
		}
		if (状态_魔法书叶状态 > 0f)
		{
			// No cap here, and a fractional count rounds up: a count of 2.5 runs stack 0, 1 and 2,
			// adding 75% of the base damage.
			for (float stack = 0f; stack < 状态_魔法书叶状态; stack += 1f)
			{
				攻击_伤害值 += 攻击_初始伤害值 * 0.25f;
			}
		}
		if (状态_骑士向日葵BUFF > 0f)
		{
			// 骑士向日葵BUFF is read as a stack count and not counted down here; 2 stacks give +50%
			// damage and 0.8² = 0.64 × damage taken.
			for (float stack = 0f; stack < 状态_骑士向日葵BUFF; stack += 1f)
			{
				攻击_伤害值 += 攻击_初始伤害值 * 0.25f;
				状态_伤害抗性 *= 0.8f;
			}
		}
		if (状态_胡萝卜角龙BUFF > 0f)
		{
			for (float stack = 0f; stack < 状态_胡萝卜角龙BUFF; stack += 1f)
			{
				// Each 胡萝卜角龙BUFF stack scales physical damage taken by 0.8, so 3 stacks give about
				// 0.51.
				状态_物理抗性 *= 0.8f;
			}
		}
		if (状态_迅猛萝幼苗BUFF > 0f)
		{
			// The two 迅猛萝 buffs stack independently, each adding 25% of the base damage per stack.
			for (float stack = 0f; stack < 状态_迅猛萝幼苗BUFF; stack += 1f)
			{
				攻击_伤害值 += 攻击_初始伤害值 * 0.25f;
			}
		}
		if (状态_迅猛萝猎手BUFF > 0f)
		{
			for (float stack = 0f; stack < 状态_迅猛萝猎手BUFF; stack += 1f)
			{
				攻击_伤害值 += 攻击_初始伤害值 * 0.25f;
			}
		}
	}
	private void 定义_颜色定义()
	{
		if (Data_Arm != null)
		{
			// The displayed colour closes a share of Time.deltaTime × 10 of the gap each frame,
			// about a sixth at 60 fps, and is not scaled by game speed. Alpha is set directly, so
			// transparency changes at once.
			颜色_显示颜色 = Color.Lerp(颜色_显示颜色, 颜色_当前颜色, Time.deltaTime * 10f);
			颜色_显示颜色.a = 颜色_透明度;
			for (int i = 0; i < Data_Arm.transform.childCount; i++)
			{
				// Every direct child of the armature must carry a MeshRenderer, because
				// GetComponent is used here without a null check.
				Data_Arm.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = 颜色_显示颜色;
			}
		}
	}
	/// <summary>
	/// A[0] is the status name and A[1] a boxed float duration; unboxing with a float cast throws
	/// if another numeric type is passed. Names not listed are ignored, and a shorter duration
	/// never replaces a longer one.
	/// </summary>
	private void 事件响应_状态(object[] A)
	{
		string stateName = A[0].ToString();
		float duration = (float)A[1];
		// The copy goes to 替受伤害_判定点 before the entity check, so it is sent even when this unit
		// ignores the status.
		if (替受伤害_判定点 != null)
		{
			输出.输出_状态(替受伤害_判定点.gameObject, stateName, duration);
		}
		// 特性_非实体单位 units accept only "受伤"; every other status is dropped for them.
		if (!特性_非实体单位 || stateName == "受伤")
		{
			switch (stateName)
			{
			case "受伤":
				if (duration > 状态_受伤)
				{
					状态_受伤 = duration;
				}
				break;
			case "豌豆":
				if (duration > 射击_豌豆)
				{
					射击_豌豆 = duration;
				}
				break;
			case "西瓜":
				if (duration > 射击_西瓜)
				{
					射击_西瓜 = duration;
				}
				break;
			case "冰豌豆":
				if (duration > 射击_冰豌豆)
				{
					射击_冰豌豆 = duration;
				}
				break;
			case "Z科技子弹":
				if (duration > 射击_Z科技子弹)
				{
					射击_Z科技子弹 = duration;
				}
				break;
			case "火箭":
				if (duration > 射击_火箭)
				{
					射击_火箭 = duration;
				}
				break;
			case "冰西瓜":
				if (duration > 射击_冰西瓜)
				{
					射击_冰西瓜 = duration;
				}
				break;
			case "恶魔西瓜":
				if (duration > 射击_恶魔西瓜)
				{
					射击_恶魔西瓜 = duration;
				}
				break;
			case "宇宙西瓜":
				if (duration > 射击_宇宙西瓜)
				{
					射击_宇宙西瓜 = duration;
				}
				break;
			case "喷菇":
				if (duration > 射击_喷菇)
				{
					射击_喷菇 = duration;
				}
				break;
			case "海浪":
				if (duration > 射击_海浪)
				{
					射击_海浪 = duration;
				}
				break;
			case "眩晕":
				if (duration > 状态_眩晕)
				{
					状态_眩晕 = duration;
				}
				break;
			case "星星标记":
				if (duration > 状态_星星标记)
				{
					状态_星星标记 = duration;
				}
				break;
			case "Z护盾":
				if (duration > 状态_Z护盾)
				{
					状态_Z护盾 = duration;
				}
				break;
			case "小弟芽BUFF":
				if (duration > 状态_小弟芽BUFF)
				{
					状态_小弟芽BUFF = duration;
				}
				break;
			case "闹鬼幽灵":
				if (duration > 状态_闹鬼幽灵)
				{
					状态_闹鬼幽灵 = duration;
				}
				break;
			case "沙子":
				if (duration > 状态_沙子)
				{
					状态_沙子 = duration;
				}
				break;
			case "吃饱":
				if (duration > 状态_吃饱)
				{
					状态_吃饱 = duration;
				}
				break;
			case "钢地刺BUFF":
				if (duration > 状态_钢地刺BUFF)
				{
					状态_钢地刺BUFF = duration;
				}
				break;
			// For 一次性击退 the value is a knockback distance rather than a time; Update consumes it
			// on the next status pass.
			case "一次性击退":
				if (duration > 状态_一次性击退)
				{
					状态_一次性击退 = duration;
				}
				break;
			case "毒爆菇BUFF":
				if (duration > 状态_毒爆菇BUFF)
				{
					状态_毒爆菇BUFF = duration;
				}
				break;
			case "法老王BUFF":
				if (duration > 状态_法老王BUFF)
				{
					状态_法老王BUFF = duration;
				}
				break;
			case "美人樱BUFF":
				if (duration > 状态_美人樱BUFF)
				{
					状态_美人樱BUFF = duration;
				}
				break;
			case "毒樟木毒素":
				if (duration > 状态_毒樟木毒素)
				{
					状态_毒樟木毒素 = duration;
				}
				break;
			case "毒蝎草毒素":
				if (duration > 状态_毒蝎草毒素)
				{
					状态_毒蝎草毒素 = duration;
				}
				break;
			case "骑士狂暴":
				if (duration > 状态_骑士狂暴)
				{
					状态_骑士狂暴 = duration;
				}
				break;
			case "榴莲毒素":
				if (duration > 状态_榴莲毒素)
				{
					状态_榴莲毒素 = duration;
				}
				break;
			case "超新星晕眩":
				if (duration > 状态_超新星晕眩)
				{
					状态_超新星晕眩 = duration;
				}
				break;
			case "荆棘剑龙BUFF":
				if (duration > 状态_荆棘剑龙BUFF)
				{
					状态_荆棘剑龙BUFF = duration;
				}
				break;
			case "Z科技兴奋剂":
				if (duration > 状态_Z科技兴奋剂)
				{
					状态_Z科技兴奋剂 = duration;
				}
				break;
			// This case extends only 状态_公主向日葵状态时间; the stack count itself is not changed here.
			case "公主向日葵状态":
				if (duration > 状态_公主向日葵状态时间)
				{
					状态_公主向日葵状态时间 = duration;
				}
				break;
			case "魔法书叶状态":
				if (duration > 状态_魔法书叶状态时间)
				{
					状态_魔法书叶状态时间 = duration;
				}
				break;
			case "蒲公英花粉":
				if (duration > 状态_蒲公英花粉)
				{
					状态_蒲公英花粉 = duration;
				}
				break;
			case "幽灵辣椒攻击":
				if (duration > 状态_幽灵辣椒攻击)
				{
					状态_幽灵辣椒攻击 = duration;
				}
				break;
			case "流血":
				if (duration > 状态_流血)
				{
					状态_流血 = duration;
				}
				break;
			case "冰冻":
				if (duration > 状态_冰冻)
				{
					状态_冰冻 = duration;
				}
				break;
			case "冻结":
				if (duration > 状态_冻结)
				{
					状态_冻结 = duration;
				}
				break;
			case "黏糊":
				if (duration > 状态_黏糊)
				{
					状态_黏糊 = duration;
				}
				break;
			case "反伤":
				if (duration > 状态_反伤)
				{
					状态_反伤 = duration;
				}
				break;
			case "伤残":
				if (duration > 状态_伤残)
				{
					状态_伤残 = duration;
				}
				break;
			case "蝴蝶兰加速":
				if (duration > 状态_蝴蝶兰加速)
				{
					状态_蝴蝶兰加速 = duration;
				}
				break;
			case "鲜血花圈":
				if (duration > 状态_鲜血花圈)
				{
					状态_鲜血花圈 = duration;
				}
				break;
			case "冰封":
				if (duration > 状态_冰封)
				{
					状态_冰封 = duration;
				}
				break;
			case "荆棘魔地刺休眠":
				if (duration > 状态_荆棘魔地刺休眠)
				{
					状态_荆棘魔地刺休眠 = duration;
				}
				break;
			case "双子向日葵BUFF":
				if (duration > 状态_双子向日葵BUFF)
				{
					状态_双子向日葵BUFF = duration;
				}
				break;
			case "恶魔坚果墙诅咒":
				if (duration > 状态_恶魔坚果墙诅咒)
				{
					状态_恶魔坚果墙诅咒 = duration;
				}
				break;
			case "狙击豌豆瞄准标志":
				if (duration > 状态_狙击豌豆瞄准标志)
				{
					状态_狙击豌豆瞄准标志 = duration;
				}
				break;
			case "Z射线":
				if (duration > 状态_Z射线)
				{
					状态_Z射线 = duration;
				}
				break;
			case "全息花圈":
				if (duration > 状态_全息花圈)
				{
					状态_全息花圈 = duration;
				}
				break;
			case "黑暗骑士守护":
				if (duration > 状态_黑暗骑士守护)
				{
					状态_黑暗骑士守护 = duration;
				}
				break;
			case "吃了宅宅萝卜":
				if (duration > 状态_吃了宅宅萝卜)
				{
					状态_吃了宅宅萝卜 = duration;
				}
				break;
			case "诅咒":
				if (duration > 状态_诅咒)
				{
					状态_诅咒 = duration;
				}
				break;
			case "灵魂充盈":
				if (duration > 状态_灵魂充盈)
				{
					状态_灵魂充盈 = duration;
				}
				break;
			case "嘈杂石榴BUFF":
				if (duration > 状态_嘈杂石榴BUFF)
				{
					状态_嘈杂石榴BUFF = duration;
				}
				break;
			case "豌豆田BUFF":
				if (duration > 状态_豌豆田BUFF)
				{
					状态_豌豆田BUFF = duration;
				}
				break;
			case "天使棉BUFF":
				if (duration > 状态_天使棉BUFF)
				{
					状态_天使棉BUFF = duration;
				}
				break;
			case "豌豆教父BUFF":
				if (duration > 状态_豌豆教父BUFF)
				{
					状态_豌豆教父BUFF = duration;
				}
				break;
			case "国王菇BUFF":
				if (duration > 状态_国王菇BUFF)
				{
					状态_国王菇BUFF = duration;
				}
				break;
			case "魅惑":
				if (duration > 状态_魅惑)
				{
					状态_魅惑 = duration;
				}
				break;
			case "电磁":
				if (duration > 状态_电磁)
				{
					状态_电磁 = duration;
				}
				break;
			case "油糊地衣油糊":
				if (duration > 状态_油糊地衣油糊)
				{
					状态_油糊地衣油糊 = duration;
				}
				break;
			case "魔法柠檬BUFF":
				if (duration > 状态_魔法柠檬BUFF)
				{
					状态_魔法柠檬BUFF = duration;
				}
				break;
			case "沉重":
				if (duration > 状态_沉重)
				{
					状态_沉重 = duration;
				}
				break;
			case "史莱姆点燃":
				if (duration > 状态_史莱姆点燃)
				{
					状态_史莱姆点燃 = duration;
				}
				break;
			}
		}
	}
	/// <summary>
	/// A holds damage as float, attack type, element type, ammo type, ignore-armour bool and the
	/// source GameObject, in that order.
	/// </summary>
	private void 事件响应_伤害(object[] A)
	{
		// Thorns reflect a quarter of the attacker's 攻击_伤害值 × this unit's 属性修正_伤害值 as cutting
		// physical area damage, at most every 0.25 s and never to 机械 attackers; an attacker with
		// 100 damage takes 25.
		if (状态_反伤 > 0f || this.标签 == "反伤荆棘")
		{
			Data_单位主属性 攻击者 = ((GameObject)A[5]).GetComponent<Data_单位主属性>();
			if (攻击者 != null)
			{
				if (Time.time > 间隔)
				{
					间隔 = Time.time + 0.25f;
					if (!攻击者.判断_机械)
					{
						输出.输出_状态(攻击者.gameObject, "受伤", 0.1f);
						输出.输出_伤害(base.gameObject, 攻击者.gameObject, 攻击者.攻击_伤害值 / 4f * 属性修正_伤害值, 伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害, false);
					}
				}
				// A 轮胎 attacker is stopped for good on every such hit: it is set to "stand_bt"
				// with 状态_无法移动, even while the reflection cooldown blocks damage.
				if (攻击者.判断_轮胎 && !攻击者.状态_无法移动)
				{
					攻击者.状态机_状态 = "stand_bt";
					攻击者.状态_无法移动 = true;
				}
			}
		}
		// In endless mode 3, a hurt sunflower drops 10 sun at most every 0.25 seconds and reduces
		// its stock until it is spent. The stock starts at 100 in Start.
		if (状态_受伤 > 0f && 种族_向日葵 && Mannger_UI管理器.GetMannger.无尽模式3 && 阳光剩余数 > 0)
		{
			// Drops also need a 受伤 status already active and a source GameObject carrying
			// Data_单位主属性.
			if (((GameObject)A[5]).GetComponent<Data_单位主属性>() != null && Time.time > 间隔1)
			{
				间隔1 = Time.time + 0.25f;
				GameObject 物体_阳光 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Bt_阳光"), new Vector3(base.transform.position.x, base.transform.position.y, 0f), Quaternion.identity);
				Data_阳光 阳光 = 物体_阳光.GetComponent<Data_阳光>();
				阳光.阳光值 = 10;
				阳光.阵营 = 判断_阵营;
				阳光.Y落点 = base.transform.position.y;
				阳光.尺寸 = 属性修正_尺寸;
				物体_阳光.transform.localScale = new Vector3(属性修正_尺寸 * 1.75f, 属性修正_尺寸 * 1.75f, 属性修正_尺寸 * 1.75f);
				阳光剩余数 -= 10;
			}
		}
		if (替受伤害 != null || 替受伤害_判定点 != null)
		{
			GameObject 替身 = null;
			if (替受伤害 != null)
			{
				替身 = 替受伤害.gameObject;
			}
			else
			{
				替身 = 替受伤害_判定点.gameObject;
			}
			float damage = (float)A[0];
			伤害_攻击类型 attackType = (伤害_攻击类型)A[1];
			伤害_属性类型 elementType = (伤害_属性类型)A[2];
			伤害_弹药类型 ammoType = (伤害_弹药类型)A[3];
			bool ignoreArmor = (bool)A[4];
			输出.输出_伤害((GameObject)A[5], 替身, damage, attackType, elementType, ammoType, ignoreArmor);
		}
		else if (!特征_无敌 && !状态_免疫伤害)
		{
			float damage = (float)A[0];
			伤害_攻击类型 attackType = (伤害_攻击类型)A[1];
			伤害_属性类型 elementType = (伤害_属性类型)A[2];
			伤害_弹药类型 ammoType = (伤害_弹药类型)A[3];
			bool ignoreArmor = (bool)A[4];
			GameObject source = (GameObject)A[5];
			bool fromBehind = false;
			// A 特性_双倍抗性 bullet makes each resistance apply twice: an armour pierce factor of 0.5
			// becomes 0.25.
			int resistPasses = 1;
			// Taken first, before the 宇宙坚果 check, so its 1000 limit is compared against damage
			// already scaled by these two multipliers.
			damage *= 属性修正_受到伤害 * 状态_伤害抗性;
			Data_子弹主属性 子弹 = source.GetComponent<Data_子弹主属性>();
			if (子弹 != null && 子弹.特性_双倍抗性)
			{
				resistPasses = 2;
			}
			// The cosmic nut spends one energy to ignore a single hit of 1000 or more, unless its
			// ammo type is 啃食近战. It also gains a 2-second damage-immunity buff, which blocks a second
			// big hit straight after.
			if (this.标签 == "宇宙坚果" && 宇宙能量_当前值 > 0 && 状态_宇宙坚果BUFF <= 0f && damage >= 1000f && ammoType != 伤害_弹药类型.啃食近战)
			{
				宇宙能量_当前值--;
				状态_宇宙坚果BUFF = 2f;
				damage = 0f;
			}
			// A 火焰-element, 元素-type hit that still has damage left after the earlier
			// scaling breaks the ice encasement at once.
			if (this.标签 != "" && 状态_冰封 > 0f && damage > 0f && elementType == 伤害_属性类型.火焰 && attackType == 伤害_攻击类型.元素)
			{
				状态_冰封 = 0f;
			}
			if (this.标签 == "燃爆椰子树")
			{
				Data_单位主属性 来源单位 = source.GetComponent<Data_单位主属性>();
				// Friendly 种族_燃爆 units deal nothing to a 燃爆椰子树.
				if (来源单位 != null && 来源单位.种族_燃爆 && 来源单位.判断_阵营 == 判断_阵营)
				{
					damage = 0f;
				}
			}
			// Front-only armour is skipped for hits from behind, but only for ammo types 啃食近战,
			// 常规近战, 直线弹药 and 范围伤害. Other ammo types always meet the armour.
			if (防具_特性_仅前端保护)
			{
				if (ammoType == 伤害_弹药类型.常规近战 || ammoType == 伤害_弹药类型.直线弹药 || ammoType == 伤害_弹药类型.范围伤害 || ammoType == 伤害_弹药类型.啃食近战)
				{
					if (判断_当前方向 > 0f && source.transform.position.x <= base.transform.position.x)
					{
						fromBehind = true;
					}
					if (判断_当前方向 < 0f && source.transform.position.x >= base.transform.position.x)
					{
						fromBehind = true;
					}
				}
			}
			// Armour soaks the scaled hit first: 100 armour against 150 damage drops armour to 0
			// and passes 50 to the body, or 0 when 防具_特性_吸收多余伤害 is set.
			if (防具_当前值 > 0f && 防具_名称 != "" && !ignoreArmor && !fromBehind)
			{
				for (int i = 0; i < resistPasses; i++)
				{
					// On the armour side, pierce, blunt, blast, cut, physical, fire and shadow use
					// armour and status factors, 元素 uses only the armour factor, and magic and
					// poison use only status factors.
					if (attackType == 伤害_攻击类型.刺穿)
					{
						damage *= 防具_修正_穿刺抗性 * 状态_穿刺抗性;
					}
					if (attackType == 伤害_攻击类型.钝伤)
					{
						damage *= 防具_修正_钝击抗性 * 状态_钝击抗性;
					}
					if (attackType == 伤害_攻击类型.爆炸)
					{
						damage *= 防具_修正_爆炸抗性 * 状态_爆炸抗性;
					}
					if (attackType == 伤害_攻击类型.切割)
					{
						damage *= 防具_修正_切割抗性 * 状态_切割抗性;
					}
					if (attackType == 伤害_攻击类型.元素)
					{
						damage *= 防具_修正_元素抗性;
					}
					if (elementType == 伤害_属性类型.魔法)
					{
						damage *= 状态_魔法抗性;
					}
					if (elementType == 伤害_属性类型.毒液)
					{
						damage *= 状态_毒液抗性;
					}
					if (elementType == 伤害_属性类型.物理)
					{
						damage *= 防具_修正_物理抗性 * 状态_物理抗性 * 状态_防具物理抗性;
					}
					if (elementType == 伤害_属性类型.火焰)
					{
						damage *= 防具_修正_火焰抗性 * 状态_火焰抗性;
					}
					if (elementType == 伤害_属性类型.暗影)
					{
						damage *= 防具_修正_暗影抗性 * 状态_暗影抗性;
					}
				}
				// Friendly fire is zeroed after the multipliers, so a same-camp source leaves
				// armour and health unchanged.
				if (特性_不受友方伤害)
				{
					Data_单位主属性 来源单位 = source.GetComponent<Data_单位主属性>();
					if (来源单位 != null && 判断_阵营 == 来源单位.判断_阵营)
					{
						damage *= 0f;
					}
				}
				if (防具_当前值 >= damage)
				{
					防具_当前值 -= damage;
					damage = 0f;
				}
				else
				{
					if (防具_特性_吸收多余伤害)
					{
						damage = 0f;
					}
					else
					{
						damage -= 防具_当前值;
					}
					防具_当前值 = 0f;
				}
			}
			// fromBehind is worked out again for the body part, now for every ammo type. For
			// physical damage (element 物理), 属性修正_正面物理抗性 applies only when the source is in front.
			if (damage > 0f)
			{
				if (判断_当前方向 > 0f && source.transform.position.x <= base.transform.position.x)
				{
					fromBehind = true;
				}
				if (判断_当前方向 < 0f && source.transform.position.x >= base.transform.position.x)
				{
					fromBehind = true;
				}
				for (int j = 0; j < resistPasses; j++)
				{
					if (elementType == 伤害_属性类型.物理 && !fromBehind)
					{
						damage *= 属性修正_正面物理抗性;
					}
					if (attackType == 伤害_攻击类型.刺穿)
					{
						damage *= 属性修正_穿刺抗性 * 状态_穿刺抗性;
					}
					if (attackType == 伤害_攻击类型.钝伤)
					{
						damage *= 属性修正_钝击抗性 * 状态_钝击抗性;
					}
					if (attackType == 伤害_攻击类型.爆炸)
					{
						damage *= 属性修正_爆炸抗性 * 状态_爆炸抗性;
					}
					if (attackType == 伤害_攻击类型.切割)
					{
						damage *= 属性修正_切割抗性 * 状态_切割抗性;
					}
					if (attackType == 伤害_攻击类型.元素)
					{
						damage *= 属性修正_元素抗性;
					}
					// Poison (element 毒液) is scaled by both 属性修正_毒液抗性 and 状态_毒液抗性 in each pass.
					if (elementType == 伤害_属性类型.毒液)
					{
						damage *= 属性修正_毒液抗性;
					}
					if (elementType == 伤害_属性类型.魔法)
					{
						damage *= 状态_魔法抗性;
					}
					if (elementType == 伤害_属性类型.毒液)
					{
						damage *= 状态_毒液抗性;
					}
					if (ammoType == 伤害_弹药类型.常规近战 || ammoType == 伤害_弹药类型.啃食近战)
					{
						damage *= 属性修正_近战抗性;
					}
					if (elementType == 伤害_属性类型.物理)
					{
						damage *= 属性修正_物理抗性 * 状态_物理抗性;
					}
					if (elementType == 伤害_属性类型.火焰)
					{
						damage *= 属性修正_火焰抗性 * 状态_火焰抗性;
					}
					if (elementType == 伤害_属性类型.暗影)
					{
						damage *= 属性修正_暗影抗性 * 状态_暗影抗性;
					}
				}
				if (特性_不受友方伤害)
				{
					Data_单位主属性 来源单位 = source.GetComponent<Data_单位主属性>();
					if (来源单位 != null && 判断_阵营 == 来源单位.判断_阵营)
					{
						damage *= 0f;
					}
				}
				// Health can go below 0 here; the threshold checks and Update deal with a unit at
				// or below zero.
				生命值_当前值 -= damage;
			}
			// The death bookkeeping runs only once, guarded by 判断_已死亡, and only for ammo type 啃食近战.
			// Kills by other ammo types do not trigger it.
			if (生命值_当前值 <= 生命值_临界值 && !判断_已死亡 && ammoType == 伤害_弹药类型.啃食近战)
			{
				判断_已死亡 = true;
				if (Mannger_UI管理器.GetMannger != null)
				{
					List<Data_卡槽> 卡牌框集;
					if (判断_阵营 == 1)
					{
						// A camp-1 death counts on 卡牌框集2 and any other camp on 卡牌框集. Each such
						// kill adds 1 to a locked 霸王蕉 card's 资源_初始价格, and reaching 20 unlocks it
						// at price 300 with its second image.
						卡牌框集 = Mannger_UI管理器.GetMannger.UI_卡牌框集2;
					}
					else
					{
						卡牌框集 = Mannger_UI管理器.GetMannger.UI_卡牌框集;
					}
					if (卡牌框集 != null)
					{
						for (int k = 0; k < 卡牌框集.Count; k++)
						{
							Data_单位主属性 单位 = 卡牌框集[k].资源_单位.GetComponent<Data_单位主属性>();
							if (单位 != null && 单位.标签 == "霸王蕉" && 卡牌框集[k].无法使用)
							{
								卡牌框集[k].资源_初始价格++;
								if (卡牌框集[k].资源_初始价格 >= 20)
								{
									卡牌框集[k].资源_初始价格 = 300;
									卡牌框集[k].资源_图像 = 卡牌框集[k].资源_图像2;
									卡牌框集[k].无法使用 = false;
								}
							}
						}
					}
				}
			}
			// Repeats the 法老王 hold at once, so the unit never shows health below 1 between this
			// hit and the next Update.
			if (生命值_当前值 < 1f && 生命值_临界值 >= 1f && 状态_法老王BUFF > 0f)
			{
				生命值_当前值 = 1f;
			}
		}
		// In the 病毒性扩散 challenge, any camp-2 unit other than 普通小鬼 at or below its threshold splits
		// into two units and is removed: a 普通僵尸 becomes two 普通小鬼, anything else two 普通僵尸. This
		// also runs after a redirected or blocked hit.
		if (Mannger_UI管理器.GetMannger.挑战关卡标签 == "病毒性扩散" && 判断_阵营 == 2 && this.标签 != "普通小鬼" && 生命值_当前值 <= 生命值_临界值)
		{
			GameObject[] 格子 = GameObject.FindGameObjectsWithTag("地图格子");
			List<GameObject> 附近格子 = new List<GameObject>();
			for (int l = 0; l < 格子.Length; l++)
			{
				if (UnityEngine.Mathf.Abs(格子[l].transform.position.y - base.transform.position.y) <= 4f)
				{
					附近格子.Add(格子[l]);
				}
			}
			if (附近格子.Count > 0)
			{
				for (int m = 0; m < 2; m++)
				{
					if (this.标签 == "普通僵尸")
					{
						// Each spawn sits 0.1 behind along the forward direction, at 1 below a
						// random grid cell within 4 vertical units of this unit.
						GameObject 物体_小鬼 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_普通小鬼"), new Vector3(base.transform.position.x + 判断_前进方向 * -0.1f, 附近格子[UnityEngine.Random.Range(0, 附近格子.Count)].transform.position.y - 1f, 0f), Quaternion.identity);
						UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Tx_特效_根除者召唤"), 物体_小鬼.transform.position, Quaternion.identity);
						Data_单位主属性 小鬼 = 物体_小鬼.GetComponent<Data_单位主属性>();
						小鬼.判断_阵营 = 判断_阵营;
						小鬼.判断_前进方向 = 判断_前进方向;
					}
					else
					{
						GameObject 物体_僵尸 = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Obj_普通僵尸"), new Vector3(base.transform.position.x + 判断_前进方向 * -0.1f, 附近格子[UnityEngine.Random.Range(0, 附近格子.Count)].transform.position.y - 1f, 0f), Quaternion.identity);
						UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("Tx_特效_根除者召唤"), 物体_僵尸.transform.position, Quaternion.identity);
						Data_单位主属性 僵尸 = 物体_僵尸.GetComponent<Data_单位主属性>();
						僵尸.判断_阵营 = 判断_阵营;
						僵尸.判断_前进方向 = 判断_前进方向;
					}
				}
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
	/// <summary>
	/// A holds damage, attack type, element type, an unread fourth slot and the source GameObject.
	/// The result comes only off 防具_当前值, with no armour-present check, no overflow to health and no
	/// clamp, so the value may end below 0.
	/// </summary>
	private void 事件响应_防具伤害(object[] A)
	{
		if (!特征_无敌 && !状态_免疫伤害)
		{
			float damage = (float)A[0];
			伤害_攻击类型 attackType = (伤害_攻击类型)A[1];
			伤害_属性类型 elementType = (伤害_属性类型)A[2];
			GameObject source = (GameObject)A[4];
			int resistPasses = 1;
			damage *= 属性修正_受到伤害 * 状态_伤害抗性;
			Data_子弹主属性 子弹 = source.GetComponent<Data_子弹主属性>();
			if (子弹 != null && 子弹.特性_双倍抗性)
			{
				resistPasses = 2;
			}
			// Unlike the armour step in 事件响应_伤害, pierce and cut here use only the armour factors,
			// while fire uses only the status factor.
			for (int i = 0; i < resistPasses; i++)
			{
				if (attackType == 伤害_攻击类型.刺穿)
				{
					damage *= 防具_修正_穿刺抗性;
				}
				if (attackType == 伤害_攻击类型.钝伤)
				{
					damage *= 防具_修正_钝击抗性 * 状态_钝击抗性;
				}
				if (attackType == 伤害_攻击类型.爆炸)
				{
					damage *= 防具_修正_爆炸抗性 * 状态_爆炸抗性;
				}
				if (attackType == 伤害_攻击类型.切割)
				{
					damage *= 防具_修正_切割抗性;
				}
				if (attackType == 伤害_攻击类型.元素)
				{
					damage *= 防具_修正_元素抗性;
				}
				if (elementType == 伤害_属性类型.火焰)
				{
					damage *= 状态_火焰抗性;
				}
				if (elementType == 伤害_属性类型.魔法)
				{
					damage *= 状态_魔法抗性;
				}
				if (elementType == 伤害_属性类型.毒液)
				{
					damage *= 状态_毒液抗性;
				}
				if (elementType == 伤害_属性类型.暗影)
				{
					damage *= 状态_暗影抗性;
				}
				if (elementType == 伤害_属性类型.物理)
				{
					damage *= 防具_修正_物理抗性 * 状态_物理抗性 * 状态_防具物理抗性;
				}
			}
			if (特性_不受友方伤害)
			{
				Data_单位主属性 来源单位 = source.GetComponent<Data_单位主属性>();
				if (来源单位 != null && 判断_阵营 == 来源单位.判断_阵营)
				{
					damage *= 0f;
				}
			}
			防具_当前值 -= damage;
		}
	}
	/// <summary>
	/// Targets must be alive, of this unit's own camp, 判断_生物, detectable, of class 骨架, 低矮 or 低空,
	/// within one row, and within 5 units in x after taking off their 判断_厚度; at distance 5.5 with
	/// thickness 0.6, 4.9 passes.
	/// </summary>
	private bool 判断_目标判断_毒蝎草毒素爆炸(Data_单位主属性 data)
	{
		return data.生命值_当前值 > 0f && 判断_阵营 == data.判断_阵营 && data.判断_生物 && !data.特性_无法被单位检测 && (data.判断_碰撞类型 == 单位_碰撞类型.骨架 || data.判断_碰撞类型 == 单位_碰撞类型.低矮 || data.判断_碰撞类型 == 单位_碰撞类型.低空) && Mathf.Abs(base.transform.position.x - data.transform.position.x) - data.判断_厚度 <= 5f && Mathf.Abs(data.判断_行 - 判断_行) <= 1;
	}
	public void SetTextureQuality()
	{
		// Values outside 0 to 100 are clamped before being written to the global texture mip
		// limit.
		level = Mathf.Clamp(level, 0, 100);
		QualitySettings.masterTextureLimit = level;
	}
	/// <summary>
	/// Riders attached by their own Start while standing on this water carrier.
	/// </summary>
	public List<Data_单位主属性> 承载单位 = new List<Data_单位主属性>();
	public bool 绿卡 = true;
	/// <summary>
	/// Armour-side damage factors used only while armour absorbs a hit, or in 事件响应_防具伤害.
	/// </summary>
	public float 防具_修正_穿刺抗性 = 1f;
	public float 防具_修正_钝击抗性 = 1f;
	public float 防具_修正_爆炸抗性 = 1f;
	public float 防具_修正_切割抗性 = 1f;
	public float 防具_修正_物理抗性 = 1f;
	public float 防具_修正_元素抗性 = 1f;
	public float 防具_修正_火焰抗性 = 1f;
	public float 防具_修正_暗影抗性 = 1f;
	/// <summary>
	/// Scales the splash effect when the unit is destroyed in water.
	/// </summary>
	public int 判断_体型 = 1;
	public bool 判断_雄性 = true;
	public bool 判断_生物 = true;
	/// <summary>
	/// These five factors are reset to 1 and rebuilt every frame by 定义_状态定义; the other 属性修正_ values
	/// keep whatever the prefab or Start set.
	/// </summary>
	public float 属性修正_移动速度 = 1f;
	public float 属性修正_攻击速度 = 1f;
	public float 属性修正_全局速度 = 1f;
	public float 属性修正_伤害值 = 1f;
	public float 属性修正_尺寸 = 1f;
	public float 属性修正_Y碰撞体 = 1f;
	public float 属性修正_受到伤害 = 1f;
	public float 属性修正_穿刺抗性 = 1f;
	public float 属性修正_钝击抗性 = 1f;
	public float 属性修正_爆炸抗性 = 1f;
	public float 属性修正_切割抗性 = 1f;
	public float 属性修正_物理抗性 = 1f;
	public float 属性修正_近战抗性 = 1f;
	public float 属性修正_毒液抗性 = 1f;
	public float 属性修正_火焰抗性 = 1f;
	public float 属性修正_元素抗性 = 1f;
	public float 属性修正_正面物理抗性 = 1f;
	public float 属性修正_暗影抗性 = 1f;
	public float 状态_伤害抗性 = 1f;
	public float 状态_爆炸抗性 = 1f;
	public float 状态_火焰抗性 = 1f;
	public float 状态_物理抗性 = 1f;
	public float 状态_魔法抗性 = 1f;
	public float 状态_穿刺抗性 = 1f;
	public float 状态_切割抗性 = 1f;
	public float 状态_钝击抗性 = 1f;
	public float 状态_毒液抗性 = 1f;
	public float 状态_防具物理抗性 = 1f;
	public float 状态_暗影抗性 = 1f;
	/// <summary>
	/// Folded into 属性修正_移动速度 and 属性修正_攻击速度 at the start of each status pass.
	/// </summary>
	public float 状态_移动动画 = 1f;
	public float 状态_攻击动画 = 1f;
	public int 状态_蛇草头 = 1;
	/// <summary>
	/// Base transparency that the status pass copies into 颜色_透明度 before any halving.
	/// </summary>
	public float 状态_透明度 = 1f;
	public float 颜色_透明度 = 1f;
	/// <summary>
	/// Target tint written by the status pass each frame; 颜色_显示颜色 eases toward it and is the colour
	/// actually applied.
	/// </summary>
	public Color 颜色_当前颜色 = new Color(1f, 1f, 1f);
	public Color 颜色_显示颜色 = new Color(1f, 1f, 1f);
}
