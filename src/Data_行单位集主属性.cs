/*
 * Row trigger that registers each entering unit under its row number 序号 and writes that number
 * into the unit's 判断_行.
 */
using UnityEngine;

public class Data_行单位集主属性 : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		Mannger_游戏管理器.GetMannger.单位集_添加(this.序号, collision.GetComponent<Data_单位主属性>());
		collision.gameObject.GetComponent<Data_单位主属性>().判断_行 = this.序号;
	}

	public int 序号 = 1;
}
