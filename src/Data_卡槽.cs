/*
 * Drives one card slot of the seed-selection and battle UI, with behaviour picked by the four 模式_
 * flags. Start runs once and rewrites price, cooldown, artwork, info text and usability from
 * PlayerPrefs and the Mannger_UI管理器 mode flags, then calls Update so the slot is drawn right away.
 * Update runs every frame: it recomputes battle prices and cooldown, then tints image, frame and
 * price text from selection, cooldown and sun. 点击 handles clicks: a pool card copies its data into
 * the first empty slot of its camp's UI_卡牌框集 list, and the two are linked through 选卡关联 until
 * either click undoes it; a battle card checks usability, cooldown and sun, then becomes the
 * camp's 全局_当前选择卡槽.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data_卡槽 : MonoBehaviour
{
	/// <summary>
	/// The mode flags are independent checks, not an enum: Update and 点击 test each one in turn, so
	/// a slot with more than one set runs every matching branch.
	/// </summary>
	public bool 模式_战斗框;

	public bool 模式_选卡框;

	public bool 模式_被选卡框;

	public bool 模式_信息框;

	public bool 选中;

	public bool 紫卡;

	public bool 蓝卡;

	public bool 绿卡;

	/// <summary>
	/// A 固定 pool card adds itself to the lineup from Update, cannot be taken back by clicking it,
	/// and passes the flag to the lineup slot so that slot also ignores removal clicks.
	/// </summary>
	public bool 固定;

	/// <summary>
	/// When set, a battle click fires an effect at once instead of selecting the card for planting;
	/// only the Z科技兴奋剂 unit is handled in 点击.
	/// </summary>
	public bool 点击立即触发;

	public bool 我是僵尸;

	/// <summary>
	/// Set by Start for locked cards; 点击 returns silently for such cards in battle mode, without
	/// the error sound that cooldown or sun failures play.
	/// </summary>
	public bool 无法使用;

	/// <summary>
	/// Two-way link between a pool card and the lineup slot it filled; both sides are cleared when
	/// either is clicked to undo the pick.
	/// </summary>
	public Data_卡槽 选卡关联;

	public Text UI_价格;

	public Image UI_图像;

	public Image UI_图像框;

	public Image UI_冷却遮罩;

	public Image UI_选择显示;

	/// <summary>
	/// In battle mode Update copies this into 资源_价格 every frame before applying per-frame
	/// discounts, so discounts never stack across frames.
	/// </summary>
	public int 资源_初始价格;

	public int 资源_价格;

	public Sprite 资源_图像;

	public Sprite 资源_图像2;

	public GameObject 资源_单位;

	public string 资源_信息文字;

	/// <summary>
	/// A nonzero value marks a one-off cooldown: once 冷却_当前值 reaches 冷却_上限值, Update restores the
	/// limit from this value and sets it back to 0.
	/// </summary>
	public float 冷却_默认上限值;

	public float 冷却_上限值;

	public float 冷却_当前值;

	public bool 种植_地面单位;

	public bool 种植_水中单位;

	public bool 种植_空中单位;

	public bool 种植_所有;

	public bool 种植_普通;

	public bool 种植_外壳;

	public bool 种植_底座;

	public bool 种植_咖啡豆;

	public bool 种植_宇宙豆;

	public bool 种植_墓碑放置;

	public bool 种植_灵魂豆;

	public bool 僵尸;

	public bool 实验模式植物;

	/// <summary>
	/// Camp 1 or 2; picks which sun pool (资源_阳光 or 资源_阳光2), which card list and which info panel
	/// the slot uses.
	/// </summary>
	public int 阵营 = 1;

	/// <summary>
	/// The adjustments run in a fixed order, and later blocks can overwrite earlier ones, so moving
	/// a block changes the final price.
	/// </summary>
	private void Start()
	{
		if (资源_单位 != null)
		{
			Data_单位主属性 单位 = 资源_单位.GetComponent<Data_单位主属性>();
			if (单位 != null)
			{
				if (单位.标签 == "霸王蕉" && Mannger_UI管理器.GetMannger.无尽模式 && PlayerPrefs.GetInt("无尽存档_霸王蕉") == 1)
				{
					// With the experimental flag at 0 this gives 300, at 1 it gives 250.
					资源_初始价格 = 300 - PlayerPrefs.GetInt("开关实验模式") * 50;
					资源_价格 = 300 - PlayerPrefs.GetInt("开关实验模式") * 50;
					资源_图像 = 资源_图像2;
					无法使用 = false;
				}
				// The 缩衣减食 level takes 50 off every card and floors at zero, e.g. a 25-sun card
				// goes to -25 and is clamped to 0.
				if (PlayerPrefs.GetString("关卡") == "缩衣减食")
				{
					资源_初始价格 -= 50;
					资源_价格 -= 50;
					if (资源_价格 < 0)
					{
						资源_初始价格 = 0;
						资源_价格 = 0;
					}
				}
				// Hard mode doubles prices except for the listed sun producers, e.g. 100 becomes
				// 200; in 僵王复仇 the doubling needs both achievements, and 缩衣减食 never doubles.
				if (PlayerPrefs.GetInt("开关困难模式") == 1 && !Mannger_UI管理器.GetMannger.沙盒模式 && !Mannger_UI管理器.GetMannger.模式_PVP && 单位.标签 != "霸王蕉" && 单位.标签 != "向日葵" && 单位.标签 != "燃爆向日葵" && 单位.标签 != "阳光菇" && 单位.标签 != "鲜美萝卜")
				{
					if (PlayerPrefs.GetString("关卡") != "僵王复仇" && PlayerPrefs.GetString("关卡") != "缩衣减食")
					{
						资源_初始价格 = 资源_初始价格 * 2;
						资源_价格 = 资源_价格 * 2;
					}
					if (PlayerPrefs.GetString("关卡") == "僵王复仇" && PlayerPrefs.GetInt("开关困难模式") == 1 && PlayerPrefs.GetInt("成就_一周目") == 1 && PlayerPrefs.GetInt("成就_环太平洋") == 1)
					{
						资源_初始价格 = 资源_初始价格 * 2;
						资源_价格 = 资源_价格 * 2;
					}
				}
				// Without the experimental flag these cards are locked and switched to their
				// second image; the block at 132 does the same for any card marked 实验模式植物.
				if (PlayerPrefs.GetInt("开关实验模式") != 1 && !Mannger_UI管理器.GetMannger.沙盒模式 && (单位.标签 == "蔓延地刺" || 单位.标签 == "刺猬" || 单位.标签 == "鸡草" || 单位.标签 == "豌豆迫击炮" || 单位.标签 == "鲜美萝卜" || 单位.标签 == "寒冰菇" || 单位.标签 == "彼岸花" || 单位.标签 == "天使棉护卫" || 单位.标签 == "风滚草" || 单位.标签 == "反伤荆棘" || 单位.标签 == "蛙蛙" || 单位.标签 == "灵魂南瓜罩"))
				{
					无法使用 = true;
					资源_图像 = 资源_图像2;
					资源_信息文字 = "【无法使用】 你没有开启实验模式，该部分白色卡槽为实验模式开启后新增的新植物，在主界面设置界面可以开启实验模式";
				}
				if (PlayerPrefs.GetInt("开关实验模式") != 1 && !Mannger_UI管理器.GetMannger.沙盒模式 && 实验模式植物)
				{
					无法使用 = true;
					资源_图像 = 资源_图像2;
					资源_信息文字 = "【无法使用】 你没有开启实验模式，该部分白色卡槽为实验模式开启后新增的新植物，在主界面设置界面可以开启实验模式";
				}
				// In 无尽模式3, these three cards stay locked while the saved wave count is 10 or
				// less.
				if (PlayerPrefs.GetInt("无尽_当前波数3") <= 10 && Mannger_UI管理器.GetMannger.无尽模式3 && (单位.标签 == "胖墩僵尸" || 单位.标签 == "乌龟骑手僵尸" || 单位.标签 == "搏击手僵尸"))
				{
					无法使用 = true;
					资源_图像 = 资源_图像2;
					资源_信息文字 = "【无法查看】 通关更多的我是僵尸无尽即可解锁(与历史最高成绩不挂钩)";
				}
				// These experimental overrides set absolute prices, so they replace any hard-mode
				// doubling or 缩衣减食 discount applied above.
				if (PlayerPrefs.GetInt("开关实验模式") == 1 && !Mannger_UI管理器.GetMannger.沙盒模式)
				{
					if (单位.标签 == "野虎草")
					{
						资源_初始价格 = 275;
						资源_价格 = 275;
						// Adds 20 seconds to this card's cooldown limit on top of its inspector
						// value.
						冷却_上限值 += 20f;
						资源_信息文字 = "【野虎草】 近战攻击，对前方竖向3格范围的敌人造成物理切割伤害，3X3范围内其它植物中雌性植物数量大于雄性植物数量时攻击速度会大幅提高，野虎草前后的植物会获得胆怯，减少20%攻击，两侧植物获得精力充沛，增加15%攻击，点击消耗50阳光使其转头攻击。";
					}
					if (单位.标签 == "魔法闪耀根")
					{
						资源_信息文字 = "【魔法闪耀根】  点击该植物可发射强力魔法弹攻击本条线上的僵尸，攻击较慢子弹速度较慢但可以穿透最多8个【生物】单位，每穿透一次衰减75--100点伤害，无法穿透【护盾】且碰撞护盾时子弹将会消失，造成魔法元素伤害，攻击计算抗性的结果翻倍，必须在3x3范围至少存在5株“魔法”植物的位置种植。 ";
					}
					if (单位.标签 == "宇宙西瓜")
					{
						资源_初始价格 = 350;
						资源_价格 = 350;
						资源_信息文字 = "【宇宙西瓜】    投掷西瓜炮弹对单格范围造成高伤害，造成能量钝击伤害，每次填装必须消耗1点宇宙能量，自身能储存3点宇宙能量，无能量时投射伤害大幅度削弱且无眩晕效果的西瓜炮弹。";
					}
					if (单位.标签 == "宇宙苹果" && Mannger_UI管理器.GetMannger.模式_PVP)
					{
						资源_初始价格 = 250;
						资源_价格 = 250;
					}
					if (单位.标签 == "矿工僵尸" && Mannger_UI管理器.GetMannger.模式_PVP)
					{
						资源_初始价格 = 200;
						资源_价格 = 200;
					}
					if (单位.标签 == "西瓜投手")
					{
						资源_初始价格 = 250;
						资源_价格 = 250;
					}
					if (单位.标签 == "榴莲投手")
					{
						资源_初始价格 = 300;
						资源_价格 = 300;
					}
					if (单位.标签 == "宇宙葫芦")
					{
						资源_初始价格 = 75;
						资源_价格 = 75;
						资源_信息文字 = "【宇宙葫芦】     会将自身储存的宇宙能量提供给3x3范围内的其它可以接收“宇宙能量”的植物，自身能储存15点宇宙能量。";
					}
					if (单位.标签 == "磁暴红莓")
					{
						资源_初始价格 = 50;
						资源_价格 = 50;
					}
					if (单位.标签 == "窝瓜")
					{
						资源_初始价格 = 75;
						资源_价格 = 75;
					}
					if (单位.标签 == "油糊地衣")
					{
						资源_信息文字 = "【油糊地衣】  踩在上面的僵尸附加油糊状态，油糊状态下的僵尸小幅度降低移动速度，并降低火焰伤害抗性和爆炸伤害抗性，不可被任何植物/僵尸锁定为攻击目标，可受到范围伤害。";
					}
					if (单位.标签 == "复制松果")
					{
						资源_初始价格 = 250;
						资源_价格 = 250;
						冷却_上限值 += 2.5f;
						资源_信息文字 = "【复制松果】 生成时会将3x3范围内的所有地面植物变形为新的复制松果，发射激光攻击本条线上的僵尸，造成造成能量元素伤害，场上每多一只复制松果便会使全场复制松果的伤害提高5%。";
					}
					if (单位.标签 == "黑洞瓜")
					{
						资源_初始价格 = 150;
						资源_价格 = 150;
					}
					if (单位.标签 == "远古香蕉")
					{
						资源_信息文字 = "【远古香蕉】 无法使用，直到使用啃咬近战攻击累积消灭20只僵尸后，此卡替换为“霸王蕉”，场上最多可以有三只'霸王蕉'存在。";
					}
					if (单位.标签 == "焰皇花")
					{
						紫卡 = true;
						绿卡 = false;
						资源_初始价格 = 325;
						资源_价格 = 325;
						资源_信息文字 = "【焰皇花】   点击拖动指定位置施放火焰风暴，攻击3x3范围的敌人并向前移动，每次使用后需要较长时间的冷却，自身本格的非火焰系单位会持续受到伤害，造成火焰元素伤害，需要种植在鼓风草上。";
					}
					if (单位.标签 == "鼓风草")
					{
						资源_初始价格 = 200;
						资源_价格 = 200;
						资源_信息文字 = "【鼓风草】  喷射近距离火焰攻击前后的僵尸，造成火焰元素伤害,攻击穿透防具并且附带流血3s的效果，能使非机械单位持续扣除1-10之间的血量且火焰抗性降低25%。";
					}
					if (单位.标签 == "大喷菇")
					{
						资源_初始价格 = 100;
						资源_价格 = 100;
						资源_信息文字 = "【大喷菇】 发射中距离孢子穿透本条线上射程内的所有僵尸，造成毒液元素伤害，对大篷车僵尸可以造成更高的伤害，白天时会睡觉。";
					}
					if (单位.标签 == "蔓延地刺")
					{
						资源_初始价格 = 200;
						资源_价格 = 200;
						无法使用 = false;
						资源_信息文字 = "【蔓延地刺】  攻击踩在自己身上及周围的所有地面僵尸，对它们造成物理穿刺伤害，可无限扎车，必须种植在荆棘地刺上，能攻击一整行的僵尸。";
					}
					if (单位.标签 == "彼岸花")
					{
						资源_初始价格 = 275;
						资源_价格 = 275;
						无法使用 = false;
						资源_信息文字 = "【彼岸花】  必须种在鲜血花圈中，当血量被鲜血花圈消耗尽时，给全屏僵尸造成500点暗影元素伤害并给予7s的诅咒效果降低其100%暗影抗性，同时对3*3范围内的植物造成150点暗影元素伤害（不含外壳类植物），无法被急救萝卜救起。";
					}
					if (单位.标签 == "黏液菇")
					{
						资源_初始价格 = 75;
						资源_价格 = 75;
					}
					if (单位.标签 == "蒲公英")
					{
						资源_初始价格 = 225;
						资源_价格 = 225;
					}
					if (单位.标签 == "毒爆菇")
					{
						资源_初始价格 = 125;
						资源_价格 = 125;
						资源_信息文字 = " 【毒爆菇】  种下后立即引爆，对3X3范围内的所有僵尸本体造成一定的毒液元素伤害，并在一段时间内使其中毒，减少500%毒液伤害抗性并小幅度降低移动速度。";
					}
					if (单位.标签 == "火龙果炮")
					{
						资源_初始价格 = 350;
						资源_价格 = 350;
					}
					if (单位.标签 == "侍卫菇")
					{
						资源_初始价格 = 50;
						资源_价格 = 50;
					}
					if (单位.标签 == "国王菇")
					{
						资源_初始价格 = 350;
						资源_价格 = 350;
						资源_信息文字 = "【国王菇】   种下后在相邻格召唤侍卫菇，提升场上所有'蘑菇'40 % 的攻击力，白天时会睡觉并失去作用。";
					}
					if (单位.标签 == "宇宙榛子炮")
					{
						资源_初始价格 = 400;
						资源_价格 = 400;
					}
					if (单位.标签 == "毒蝎草")
					{
						资源_初始价格 = 350;
						资源_价格 = 350;
					}
					if (单位.标签 == "樱桃炸弹")
					{
						资源_初始价格 = 125;
						资源_价格 = 125;
					}
					// Copies the limit into 冷却_默认上限值 and zeroes progress, so the card starts a
					// battle on cooldown and Update's one-off branch then clears the marker.
					if (单位.标签 == "宅宅萝卜")
					{
						冷却_默认上限值 = 冷却_上限值;
						冷却_当前值 = 0f;
					}
					if (单位.标签 == "燃爆向日葵")
					{
						资源_信息文字 = "【燃爆向日葵】 生产更大的阳光，但是死亡时会爆炸，对3x3范围的单位造成储存的阳光数量点+一定量的爆炸伤害，生产一段时间后也会自爆，非白天下降低生产速度，点击该植物可存储阳光，直到死亡或再次点击即可取出。";
					}
				}
				// The cheat blocks only apply in the endless modes; zeroing 冷却_默认上限值 too keeps
				// Update's one-off restore from bringing a cooldown back.
				if (PlayerPrefs.GetInt("开关作弊_无冷却") == 1 && (Mannger_UI管理器.GetMannger.无尽模式 || Mannger_UI管理器.GetMannger.无尽模式2))
				{
					冷却_上限值 = 0f;
					冷却_默认上限值 = 冷却_上限值;
					冷却_当前值 = 0f;
				}
				if (PlayerPrefs.GetInt("开关作弊_紫卡可种") == 1 && (Mannger_UI管理器.GetMannger.无尽模式 || Mannger_UI管理器.GetMannger.无尽模式2) && 单位.标签 != "西瓜迫击炮")
				{
					紫卡 = false;
					绿卡 = true;
				}
				if (PlayerPrefs.GetInt("开关作弊_无价格") == 1 && (Mannger_UI管理器.GetMannger.无尽模式 || Mannger_UI管理器.GetMannger.无尽模式2))
				{
					资源_初始价格 = 0;
					资源_价格 = 0;
				}
				// Any one of the four cheat switches in an endless mode marks the run as cheated
				// on the UI manager.
				if ((PlayerPrefs.GetInt("开关作弊_无冷却") == 1 || PlayerPrefs.GetInt("开关作弊_紫卡可种") == 1 || PlayerPrefs.GetInt("开关作弊_无价格") == 1 || PlayerPrefs.GetInt("开关作弊_蘑菇秒醒") == 1) && (Mannger_UI管理器.GetMannger.无尽模式 || Mannger_UI管理器.GetMannger.无尽模式2))
				{
					Mannger_UI管理器.GetMannger.作弊开启 = true;
				}
			}
		}
		// Calling Update here applies the new sprite, colours and the 固定 auto-pick before the
		// first rendered frame.
		Update();
	}

	private void Update()
	{
		// A fixed pool card clicks itself each frame until it lands in a lineup slot; if every
		// slot is full, 选中 stays false and it retries next frame.
		if (模式_选卡框 && 固定 && !选中)
		{
			点击();
		}
		// 蓝卡 keeps the frame sprite untouched; with both 紫卡 and 绿卡 set, the green frame wins
		// because it is assigned last.
		if (!蓝卡)
		{
			if (紫卡)
			{
				UI_图像框.sprite = Mannger_UI管理器.GetMannger.卡槽图像_紫卡;
			}
			if (绿卡)
			{
				UI_图像框.sprite = Mannger_UI管理器.GetMannger.卡槽图像_绿卡;
			}
		}
		if (模式_战斗框)
		{
			资源_价格 = 资源_初始价格;
			Data_单位主属性 单位 = 资源_单位.GetComponent<Data_单位主属性>();
			if (单位 != null)
			{
				// Takes 10 off the price for each 迅猛萝幼苗 across unit sets 1 to 6, floored at 0,
				// e.g. base 50 with 3 seedlings gives 20, and 5 or more give 0.
				if (单位.标签 == "迅猛萝猎手")
				{
					System.Collections.Generic.List<Data_单位主属性> 全部单位 = new System.Collections.Generic.List<Data_单位主属性>();
					if (Mannger_游戏管理器.GetMannger.单位集_获取(1) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(1));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(2) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(2));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(3) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(3));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(4) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(4));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(5) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(5));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(6) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(6));
					}
					for (int i = 0; i < 全部单位.Count; i++)
					{
						if (全部单位[i] != null && 全部单位[i].标签 == "迅猛萝幼苗")
						{
							资源_价格 -= 10;
							if (资源_价格 <= 0)
							{
								资源_价格 = 0;
								break;
							}
						}
					}
				}
				// When no 复制松果 is on the field, the prefab's 属性修正_伤害值 is left at whatever it held
				// before.
				if (单位.标签 == "复制松果" && PlayerPrefs.GetInt("开关实验模式") == 1)
				{
					System.Collections.Generic.List<Data_单位主属性> 全部单位 = new System.Collections.Generic.List<Data_单位主属性>();
					if (Mannger_游戏管理器.GetMannger.单位集_获取(1) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(1));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(2) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(2));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(3) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(3));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(4) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(4));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(5) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(5));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(6) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(6));
					}
					float 伤害倍率 = 1f;
					for (int i = 0; i < 全部单位.Count; i++)
					{
						if (全部单位[i] != null && 全部单位[i].标签 == "复制松果")
						{
							// The multiplier grows by 5% with each match and is set on the prefab's
							// 属性修正_伤害值, so 2 pine cones give 1.10.
							伤害倍率 += 0.05f;
							单位.属性修正_伤害值 = 伤害倍率;
						}
					}
				}
				// Counts pea-race units up to 10; with 10 or more the card costs 150 less than its
				// base and has a 15-second cooldown, otherwise 30 seconds.
				if (单位.标签 == "骑士豌豆")
				{
					System.Collections.Generic.List<Data_单位主属性> 全部单位 = new System.Collections.Generic.List<Data_单位主属性>();
					if (Mannger_游戏管理器.GetMannger.单位集_获取(1) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(1));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(2) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(2));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(3) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(3));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(4) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(4));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(5) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(5));
					}
					if (Mannger_游戏管理器.GetMannger.单位集_获取(6) != null)
					{
						全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(6));
					}
					int 豌豆数量 = 0;
					for (int i = 0; i < 全部单位.Count; i++)
					{
						if (全部单位[i] != null && 全部单位[i].种族_豌豆)
						{
							豌豆数量++;
							if (豌豆数量 >= 10)
							{
								break;
							}
						}
					}
					// A zero limit, as set by the no-cooldown cheat, skips this block so the cheat
					// stays in effect.
					if (冷却_上限值 > 0f)
					{
						if (豌豆数量 >= 10)
						{
							资源_价格 -= 150;
							冷却_上限值 = 15f;
						}
						else
						{
							冷却_上限值 = 30f;
						}
					}
				}
			}
			// Progress is scaled by game speed, e.g. a 7.5-second limit at speed 2 fills in 3.75
			// real seconds; the clamp below stops overshoot.
			if (冷却_当前值 < 冷却_上限值)
			{
				冷却_当前值 += Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			}
			if (冷却_当前值 >= 冷却_上限值 && 冷却_默认上限值 != 0f)
			{
				冷却_上限值 = 冷却_默认上限值;
				冷却_当前值 = 冷却_上限值;
				冷却_默认上限值 = 0f;
			}
			if (冷却_当前值 > 冷却_上限值)
			{
				冷却_当前值 = 冷却_上限值;
			}
			if (UI_冷却遮罩 != null)
			{
				// A cooldown limit of 0 leaves no mask.
				UI_冷却遮罩.fillAmount = 冷却_上限值 > 0f ? 1f - 冷却_当前值 / 冷却_上限值 : 0f;
			}
		}
		else if (UI_冷却遮罩 != null)
		{
			UI_冷却遮罩.fillAmount = 0f;
		}
		// The selection marker is hidden every frame and only shown again below for a selected
		// info card or a selected, affordable battle card.
		if (UI_选择显示 != null)
		{
			UI_选择显示.gameObject.SetActive(false);
		}
		// An empty non-info slot hides its artwork and price.
		if (资源_单位 == null && !模式_信息框)
		{
			UI_图像.sprite = null;
			if (UI_图像 != null)
			{
				UI_图像.gameObject.SetActive(false);
			}
			if (UI_价格 != null)
			{
				UI_价格.gameObject.SetActive(false);
			}
		}
		else
		{
			UI_图像.sprite = 资源_图像;
			if (UI_图像 != null)
			{
				UI_图像.gameObject.SetActive(true);
			}
			if (UI_价格 != null)
			{
				UI_价格.gameObject.SetActive(true);
			}
			if (模式_信息框)
			{
				if (选中)
				{
					UI_图像.color = new Color(0.3f, 0.3f, 0.3f);
					UI_图像框.color = new Color(0.3f, 0.3f, 0.3f);
					UI_选择显示.gameObject.SetActive(true);
				}
				else
				{
					UI_图像.color = new Color(1f, 1f, 1f);
					UI_图像框.color = new Color(1f, 1f, 1f);
				}
			}
			if (模式_战斗框 && UI_图像 != null && 资源_图像 != null)
			{
				// Tints mean: 0.3 selected, 1 ready, 0.6 cooling down, 0.5 too expensive; a
				// selected card that is no longer affordable drops to 0.5 and loses its marker.
				if ((阵营 == 1 && Mannger_UI管理器.GetMannger.资源_阳光 >= 资源_价格) || (阵营 == 2 && Mannger_UI管理器.GetMannger.资源_阳光2 >= 资源_价格))
				{
					if (选中)
					{
						UI_图像.color = new Color(0.3f, 0.3f, 0.3f);
						UI_图像框.color = new Color(0.3f, 0.3f, 0.3f);
						UI_选择显示.gameObject.SetActive(true);
					}
					else if (冷却_当前值 >= 冷却_上限值)
					{
						UI_图像.color = new Color(1f, 1f, 1f);
						UI_图像框.color = new Color(1f, 1f, 1f);
					}
					else
					{
						UI_图像.color = new Color(0.6f, 0.6f, 0.6f);
						UI_图像框.color = new Color(0.6f, 0.6f, 0.6f);
					}
				}
				else
				{
					UI_图像.color = new Color(0.5f, 0.5f, 0.5f);
					UI_图像框.color = new Color(0.5f, 0.5f, 0.5f);
				}
			}
			if (模式_选卡框)
			{
				if (选中)
				{
					UI_图像.color = new Color(0.3f, 0.3f, 0.3f);
					UI_图像框.color = new Color(0.3f, 0.3f, 0.3f);
				}
				else
				{
					UI_图像.color = new Color(1f, 1f, 1f);
					UI_图像框.color = new Color(1f, 1f, 1f);
				}
			}
		}
		if (UI_价格 != null)
		{
			UI_价格.text = 资源_价格.ToString();
			if (模式_战斗框)
			{
				// The price text turns red when the camp's sun is below the current price.
				if ((阵营 == 1 && Mannger_UI管理器.GetMannger.资源_阳光 >= 资源_价格) || (阵营 == 2 && Mannger_UI管理器.GetMannger.资源_阳光2 >= 资源_价格))
				{
					UI_价格.color = new Color(1f, 1f, 1f);
				}
				else
				{
					UI_价格.color = new Color(1f, 0.25f, 0.25f);
				}
			}
		}
	}

	public void 点击()
	{
		// In PVP, once a camp has marked itself ready, its cards ignore all clicks.
		if (Mannger_UI管理器.GetMannger.模式_PVP && ((阵营 == 1 && Mannger_UI管理器.GetMannger.阵营1已准备) || (阵营 == 2 && Mannger_UI管理器.GetMannger.阵营2已准备)))
		{
			return;
		}
		if (模式_选卡框)
		{
			if (阵营 == 1)
			{
				Mannger_UI管理器.GetMannger.UI_选卡信息图像.sprite = 资源_图像;
				Mannger_UI管理器.GetMannger.UI_选卡信息图像.color = new Color(1f, 1f, 1f, 1f);
				Mannger_UI管理器.GetMannger.UI_选卡信息文字.text = 资源_信息文字;
			}
			else
			{
				Mannger_UI管理器.GetMannger.UI_选卡信息图像2.sprite = 资源_图像;
				Mannger_UI管理器.GetMannger.UI_选卡信息图像2.color = new Color(1f, 1f, 1f, 1f);
				Mannger_UI管理器.GetMannger.UI_选卡信息文字2.text = 资源_信息文字;
			}
			// In 无尽模式3, camp-2 cards also write into the camp-1 info panel.
			if (阵营 == 2 && Mannger_UI管理器.GetMannger.无尽模式3)
			{
				Mannger_UI管理器.GetMannger.UI_选卡信息图像.sprite = 资源_图像;
				Mannger_UI管理器.GetMannger.UI_选卡信息图像.color = new Color(1f, 1f, 1f, 1f);
				Mannger_UI管理器.GetMannger.UI_选卡信息文字.text = 资源_信息文字;
			}
			// A second click on a picked, non-fixed pool card empties the linked lineup slot,
			// unlinks both sides and makes the pool card pickable again.
			if (选中)
			{
				if (固定)
				{
					return;
				}
				选卡关联.资源_单位 = null;
				选卡关联.资源_价格 = 0;
				选卡关联.阵营 = 1;
				选卡关联.资源_图像 = null;
				选卡关联.资源_图像2 = null;
				选卡关联.资源_信息文字 = null;
				选卡关联.冷却_默认上限值 = 0f;
				选卡关联.冷却_上限值 = 0f;
				选卡关联.冷却_当前值 = 0f;
				选卡关联.紫卡 = false;
				选卡关联.绿卡 = true;
				选卡关联.种植_地面单位 = false;
				选卡关联.种植_水中单位 = false;
				选卡关联.种植_空中单位 = false;
				选卡关联.种植_所有 = false;
				选卡关联.种植_普通 = false;
				选卡关联.种植_外壳 = false;
				选卡关联.种植_底座 = false;
				选卡关联.种植_咖啡豆 = false;
				选卡关联.种植_宇宙豆 = false;
				选卡关联.种植_灵魂豆 = false;
				选卡关联.种植_墓碑放置 = false;
				选卡关联.无法使用 = false;
				选卡关联.点击立即触发 = false;
				选中 = false;
				选卡关联.选卡关联 = null;
				选卡关联 = null;
				输出.输出_音效(Mannger_UI管理器.GetMannger.音效_选取卡槽[Random.Range(0, Mannger_UI管理器.GetMannger.音效_选取卡槽.Count)]);
			}
			else
			{
				// The card goes into the first slot whose 资源_单位 is null; if none is empty, nothing
				// is copied and no sound plays.
				System.Collections.Generic.List<Data_卡槽> list = Mannger_UI管理器.GetMannger.UI_卡牌框集;
				if (阵营 == 2)
				{
					list = Mannger_UI管理器.GetMannger.UI_卡牌框集2;
				}
				for (int i = 0; i < list.Count; i++)
				{
					if (!(list[i].资源_单位 == null))
					{
						continue;
					}
					选中 = true;
					选卡关联 = list[i];
					// Every field needed for planting is copied, so the lineup slot works without
					// reading back from the pool card.
					list[i].固定 = 固定;
					list[i].选卡关联 = this;
					list[i].资源_单位 = 资源_单位;
					list[i].资源_价格 = 资源_价格;
					list[i].阵营 = 阵营;
					list[i].资源_图像 = 资源_图像;
					list[i].资源_图像2 = 资源_图像2;
					list[i].资源_信息文字 = 资源_信息文字;
					list[i].冷却_默认上限值 = 冷却_默认上限值;
					list[i].冷却_上限值 = 冷却_上限值;
					list[i].冷却_当前值 = 冷却_当前值;
					list[i].紫卡 = 紫卡;
					list[i].绿卡 = 绿卡;
					list[i].种植_地面单位 = 种植_地面单位;
					list[i].种植_水中单位 = 种植_水中单位;
					list[i].种植_空中单位 = 种植_空中单位;
					list[i].种植_所有 = 种植_所有;
					list[i].种植_普通 = 种植_普通;
					list[i].种植_外壳 = 种植_外壳;
					list[i].种植_底座 = 种植_底座;
					list[i].种植_咖啡豆 = 种植_咖啡豆;
					list[i].种植_宇宙豆 = 种植_宇宙豆;
					list[i].种植_灵魂豆 = 种植_灵魂豆;
					list[i].种植_墓碑放置 = 种植_墓碑放置;
					list[i].无法使用 = 无法使用;
					list[i].点击立即触发 = 点击立即触发;
					输出.输出_音效(Mannger_UI管理器.GetMannger.音效_选取卡槽[Random.Range(0, Mannger_UI管理器.GetMannger.音效_选取卡槽.Count)]);
					Debug.Log(1);
					break;
				}
			}
		}
		// Info cards only toggle 选中 and blank their camp's info panel.
		if (模式_信息框)
		{
			if (阵营 == 1)
			{
				if (选中)
				{
					选中 = false;
				}
				else
				{
					选中 = true;
				}
				Mannger_UI管理器.GetMannger.UI_选卡信息图像.sprite = null;
				Mannger_UI管理器.GetMannger.UI_选卡信息图像.color = new Color(1f, 1f, 1f, 0f);
				Mannger_UI管理器.GetMannger.UI_选卡信息文字.text = "";
			}
			else
			{
				if (选中)
				{
					选中 = false;
				}
				else
				{
					选中 = true;
				}
				Mannger_UI管理器.GetMannger.UI_选卡信息图像2.sprite = null;
				Mannger_UI管理器.GetMannger.UI_选卡信息图像2.color = new Color(1f, 1f, 1f, 0f);
				Mannger_UI管理器.GetMannger.UI_选卡信息文字2.text = "";
			}
		}
		// Clicking a filled, non-fixed lineup slot frees it and, through 选卡关联, marks the pool card
		// as not picked.
		if (模式_被选卡框 && 资源_单位 != null && !固定)
		{
			选卡关联.选中 = false;
			资源_单位 = null;
			资源_价格 = 0;
			阵营 = 1;
			资源_图像 = null;
			资源_图像 = null;
			资源_信息文字 = null;
			冷却_默认上限值 = 0f;
			冷却_上限值 = 0f;
			冷却_当前值 = 0f;
			紫卡 = false;
			绿卡 = true;
			种植_地面单位 = false;
			种植_水中单位 = false;
			种植_空中单位 = false;
			种植_所有 = false;
			种植_普通 = false;
			种植_外壳 = false;
			种植_底座 = false;
			种植_咖啡豆 = false;
			种植_宇宙豆 = false;
			种植_灵魂豆 = false;
			选卡关联 = null;
			无法使用 = false;
			点击立即触发 = false;
			输出.输出_音效(Mannger_UI管理器.GetMannger.音效_选取卡槽[Random.Range(0, Mannger_UI管理器.GetMannger.音效_选取卡槽.Count)]);
		}
		// Everything below applies only to battle cards.
		if (!模式_战斗框)
		{
			return;
		}
		bool 霸王蕉已满 = false;
		Data_单位主属性 单位 = 资源_单位.GetComponent<Data_单位主属性>();
		if (点击立即触发)
		{
			// The effect needs a unit, finished cooldown, enough sun for this camp and the Z科技兴奋剂
			// unit; any miss returns without sound.
			if (!(单位 != null) || !(冷却_当前值 >= 冷却_上限值) || ((阵营 != 1 || !(Mannger_UI管理器.GetMannger.资源_阳光 >= 资源_价格)) && (阵营 != 2 || !(Mannger_UI管理器.GetMannger.资源_阳光2 >= 资源_价格))) || !(单位.标签 == "Z科技兴奋剂"))
			{
				return;
			}
			System.Collections.Generic.List<Data_单位主属性> 全部单位 = new System.Collections.Generic.List<Data_单位主属性>();
			if (Mannger_游戏管理器.GetMannger.单位集_获取(1) != null)
			{
				全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(1));
			}
			if (Mannger_游戏管理器.GetMannger.单位集_获取(2) != null)
			{
				全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(2));
			}
			if (Mannger_游戏管理器.GetMannger.单位集_获取(3) != null)
			{
				全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(3));
			}
			if (Mannger_游戏管理器.GetMannger.单位集_获取(4) != null)
			{
				全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(4));
			}
			if (Mannger_游戏管理器.GetMannger.单位集_获取(5) != null)
			{
				全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(5));
			}
			if (Mannger_游戏管理器.GetMannger.单位集_获取(6) != null)
			{
				全部单位.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(6));
			}
			for (int i = 0; i < 全部单位.Count; i++)
			{
				// Applies an 8-second Z科技兴奋剂 status to own-camp living units with 判断_体型 of 1 or
				// less, then restarts the cooldown and charges the price.
				if (全部单位[i] != null && 全部单位[i].判断_阵营 == 阵营 && 全部单位[i].判断_体型 <= 1 && 全部单位[i].判断_生物)
				{
					输出.输出_状态(全部单位[i].gameObject, "Z科技兴奋剂", 8f);
				}
			}
			冷却_当前值 = 0f;
			if (阵营 == 1)
			{
				Mannger_UI管理器.GetMannger.资源_阳光 -= 资源_价格;
			}
			else
			{
				Mannger_UI管理器.GetMannger.资源_阳光2 -= 资源_价格;
			}
		}
		else
		{
			// Outside sandbox, picking 霸王蕉 is refused once two or more of this camp's 霸王蕉 already
			// exist among objects tagged 单位.
			if (单位 != null && 单位.标签 == "霸王蕉" && !无法使用 && !Mannger_UI管理器.GetMannger.沙盒模式)
			{
				int 霸王蕉数量 = 0;
				foreach (GameObject 物体 in GameObject.FindGameObjectsWithTag("单位"))
				{
					Data_单位主属性 已种单位 = 物体.GetComponent<Data_单位主属性>();
					if (已种单位 != null && 已种单位.标签 == "霸王蕉" && 已种单位.判断_阵营 == 阵营)
					{
						霸王蕉数量++;
						if (霸王蕉数量 >= 2)
						{
							霸王蕉已满 = true;
							break;
						}
					}
				}
			}
			if (无法使用 || 霸王蕉已满)
			{
				return;
			}
			if (冷却_当前值 < 冷却_上限值)
			{
				输出.输出_音效(Mannger_UI管理器.GetMannger.音效_错误[Random.Range(0, Mannger_UI管理器.GetMannger.音效_错误.Count)]);
				return;
			}
			if ((阵营 != 1 || !(Mannger_UI管理器.GetMannger.资源_阳光 >= 资源_价格)) && (阵营 != 2 || !(Mannger_UI管理器.GetMannger.资源_阳光2 >= 资源_价格)))
			{
				输出.输出_音效(Mannger_UI管理器.GetMannger.音效_错误[Random.Range(0, Mannger_UI管理器.GetMannger.音效_错误.Count)]);
				return;
			}
			// Selecting deselects every sibling slot under the same parent, so each sibling must
			// carry a Data_卡槽 component.
			Transform parent = base.transform.parent;
			int j;
			for (j = 0; j < parent.childCount; j++)
			{
				if (parent.GetChild(j) != base.transform)
				{
					parent.GetChild(j).GetComponent<Data_卡槽>().选中 = false;
				}
			}
			// The click toggles: the first one makes this the camp's current slot, the next clears
			// it.
			if (!选中)
			{
				if (阵营 == 1)
				{
					Mannger_UI管理器.GetMannger.全局_当前选择卡槽 = this;
				}
				else
				{
					Mannger_UI管理器.GetMannger.全局_当前选择卡槽2 = this;
				}
				选中 = true;
				// In PVP the slot's sibling index becomes the camp's selection-frame position.
				if (Mannger_UI管理器.GetMannger.模式_PVP)
				{
					if (阵营 == 1)
					{
						for (j = 0; j < base.transform.parent.childCount; j++)
						{
							if (base.transform.parent.GetChild(j) == base.transform)
							{
								Mannger_UI管理器.GetMannger.UI_PVP卡槽选择框1.GetComponent<Data_PVP卡槽选择框>().位置 = j;
								break;
							}
						}
					}
					else
					{
						for (j = 0; j < base.transform.parent.childCount; j++)
						{
							if (base.transform.parent.GetChild(j) == base.transform)
							{
								Mannger_UI管理器.GetMannger.UI_PVP卡槽选择框2.GetComponent<Data_PVP卡槽选择框>().位置 = j;
								break;
							}
						}
					}
				}
				Mannger_UI管理器 getMannger = Mannger_UI管理器.GetMannger;
				if (!getMannger.沙盒模式)
				{
					return;
				}
				Data_单位主属性 选中单位 = 资源_单位.GetComponent<Data_单位主属性>();
				if (!(选中单位 != null))
				{
					return;
				}
				// In sandbox mode the stats panel shows the selected unit's values; size is shown
				// as a percentage, e.g. 1.5 becomes 150.
				getMannger.沙盒数据栏_生命值.text = 选中单位.生命值_上限值.ToString();
				getMannger.沙盒数据栏_临界值.text = 选中单位.生命值_临界值.ToString();
				getMannger.沙盒数据栏_防具值.text = 选中单位.防具_上限值.ToString();
				getMannger.沙盒数据栏_攻击力.text = 选中单位.攻击_伤害值.ToString();
				getMannger.沙盒数据栏_移动速度.text = 选中单位.移动_移动速度.ToString();
				getMannger.沙盒数据栏_攻击范围.text = 选中单位.攻击_范围.ToString();
				getMannger.沙盒数据栏_尺寸.text = (选中单位.属性修正_尺寸 * 100f).ToString();
				// In sandbox, the stats panel is written from the unit, but the bullet fields go
				// the other way, from the values read off the text boxes onto the prefab.
				选中单位.射击_子弹速度 = getMannger.沙盒数据_子弹速度;
				选中单位.射击_子弹数量 = getMannger.沙盒数据_子弹数量;
				选中单位.射击_子弹高度 = getMannger.沙盒数据_子弹高度;
				选中单位.射击_子弹方向 = getMannger.沙盒数据_子弹方向;
			}
			else
			{
				// Deselecting clears the camp's current slot and, in sandbox, blanks the stat
				// boxes and sets each bullet field back to "0".
				if (阵营 == 1)
				{
					Mannger_UI管理器.GetMannger.全局_当前选择卡槽 = null;
				}
				else
				{
					Mannger_UI管理器.GetMannger.全局_当前选择卡槽2 = null;
				}
				选中 = false;
				Mannger_UI管理器 getMannger2 = Mannger_UI管理器.GetMannger;
				if (!getMannger2.沙盒模式)
				{
					return;
				}
				getMannger2.沙盒数据栏_生命值.text = "";
				getMannger2.沙盒数据栏_临界值.text = "";
				getMannger2.沙盒数据栏_防具值.text = "";
				getMannger2.沙盒数据栏_攻击力.text = "";
				getMannger2.沙盒数据栏_移动速度.text = "";
				getMannger2.沙盒数据栏_攻击范围.text = "";
				getMannger2.沙盒数据栏_尺寸.text = "";
				getMannger2.沙盒数据栏_子弹方向.text = "0";
				getMannger2.沙盒数据栏_子弹高度.text = "0";
				getMannger2.沙盒数据栏_子弹数量.text = "0";
				getMannger2.沙盒数据栏_子弹速度.text = "0";
				getMannger2.沙盒数据栏_子弹偏转.text = "0";
			}
		}
	}
}
