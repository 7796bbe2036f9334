/// <summary>
/// Element of a hit. 物理, 毒液, 魔法, 火焰 and 暗影 have resistance branches in Data_单位主属性; 闪电 and
/// 音波 have none.
/// </summary>
public enum 伤害_属性类型
{
	物理 = 2,
	毒液 = 3,
	魔法 = 4,
	火焰 = 5,
	闪电 = 6,
	暗影 = 7,
	音波 = 8
}
