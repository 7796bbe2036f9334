/// <summary>
/// Delivery of a hit. 啃食近战 and 常规近战 are the melee kinds; only 啃食近战 kills run the death
/// bookkeeping.
/// </summary>
public enum 伤害_弹药类型
{
	啃食近战 = 0,
	常规近战 = 1,
	直线弹药 = 2,
	投掷弹药 = 3,
	范围伤害 = 4,
	特殊弹药 = 5,
	爆炸冲击伤害 = 6
}
