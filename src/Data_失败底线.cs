/*
 * Trigger line that ends the round when a live camp-2 unit reaches it.
 */
using UnityEngine;

public class Data_失败底线 : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0f)
		{
			Data_单位主属性 单位 = collision.GetComponent<Data_单位主属性>();
			// Only a unit whose health is above 生命值_临界值 counts. Nothing happens at zero game speed
			// or while 无尽模式3 is set.
			if (单位 != null && 单位.判断_阵营 == 2 && 单位.生命值_当前值 > 单位.生命值_临界值 && !Mannger_UI管理器.GetMannger.无尽模式3)
			{
				// In PVP, PVP僵尸胜利 is called instead of 游戏失败. 游戏结束 is set in both cases.
				if (Mannger_UI管理器.GetMannger.模式_PVP)
				{
					Mannger_UI管理器.GetMannger.游戏结束 = true;
					Mannger_UI管理器.GetMannger.PVP僵尸胜利();
					return;
				}
				Mannger_UI管理器.GetMannger.游戏结束 = true;
				Mannger_UI管理器.GetMannger.游戏失败();
			}
		}
	}
}
