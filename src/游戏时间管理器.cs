using UnityEngine;

/// <summary>
/// Holds the texture level that the menu and the battle screen apply on start.
/// </summary>
public class 游戏时间管理器 : MonoBehaviour{
	public static 游戏时间管理器 调用;

	public int level;

	void Awake(){
		调用 = this;
	}
}
