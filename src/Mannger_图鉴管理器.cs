using UnityEngine;

/// <summary>
/// The almanac screen; the entry last pressed is its current one.
/// </summary>
public class Mannger_图鉴管理器 : MonoBehaviour{
	public static Mannger_图鉴管理器 GetMannger;

	public Data_图鉴主属性 当前选择图鉴;

	void Awake(){
		GetMannger = this;
	}
}
