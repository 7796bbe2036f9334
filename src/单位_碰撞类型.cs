/// <summary>
/// How a unit can be reached. Every target filter has the shape {standard, 低矮, 低空, 飞行, 伏地};
/// the files name the standard slot in several ways, all the one value 0.
/// </summary>
public enum 单位_碰撞类型
{
	无 = 0,
	空无 = 0,
	地面 = 0,
	常规地面 = 0,
	标准 = 0,
	全部碰撞 = 0,
	骨架 = 0,
	低矮 = 1,
	伏地 = 2,
	低空 = 3,
	飞行 = 4
}
