/*
 * Forwards animation start and end events to the parent object by SendMessage, so the parent's
 * methods with the same names run.
 */
using UnityEngine;

public class Data_子弹动画结束 : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void 动画结束()
	{
		base.transform.parent.SendMessage("动画结束");
	}

	public void 动画开始()
	{
		base.transform.parent.SendMessage("动画开始");
	}
}
