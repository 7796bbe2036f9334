/// <summary>
/// Attack type of a hit, which picks Data_单位主属性's resistance branches.
/// </summary>
public enum 伤害_攻击类型
{
	切割 = 0,
	刺穿 = 1,
	穿伤 = 1,
	钝伤 = 2,
	爆炸 = 3,
	元素 = 4,
	毁伤 = 5
}
