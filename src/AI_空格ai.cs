/*
 * Destroys its own game object once the 主人 object is gone or was never set.
 */
using System;
using UnityEngine;

public class AI_空格ai : MonoBehaviour
{
	public GameObject 主人;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.主人 == null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
