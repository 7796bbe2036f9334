/*
 * Sets 判断_在水中 on any unit that enters this trigger and clears it when the unit leaves. Colliders
 * without Data_单位主属性 are ignored.
 */
using UnityEngine;

public class Data_水路判断 : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		Data_单位主属性 单位 = collision.GetComponent<Data_单位主属性>();
		if (单位 != null)
		{
			单位.判断_在水中 = true;
		}
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		Data_单位主属性 单位 = collision.GetComponent<Data_单位主属性>();
		if (单位 != null)
		{
			单位.判断_在水中 = false;
		}
	}
}
