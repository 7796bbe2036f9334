/*
 * Runs a collectible sun. It either drifts down from the sky, or pops out with a random sideways
 * push and falls under gravity, and then it fades over its lifetime. 拾取阳光 credits 阳光值 to the UI
 * manager's 资源_阳光2 and plays a pickup sound. After that, Update flies the object toward the sun
 * counter and destroys it on arrival. A sun that popped out collects itself as soon as it reaches
 * Y落点.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Data_脑子 : MonoBehaviour
{
	public bool 拾取状态;

	public int 阳光值;

	public float 尺寸;

	public float X速度;

	public float Y速度;

	public float Y落点;

	public bool 从天而降;

	public SpriteRenderer 光芒;

	public SpriteRenderer 阳光内核;

	public List<AudioClip> 音效_拾取 = new List<AudioClip>();

	private float 生命周期 = 4f;

	private void Start()
	{
		if (this.从天而降)
		{
			this.Y速度 = -1f;
			return;
		}
		// Integer Random.Range excludes its upper bound, so the sideways speed is a whole number
		// from -3 to 2.
		this.X速度 = (float)UnityEngine.Random.Range(-3, 3);
		this.Y速度 = 8f;
	}

	private void Update()
	{
		this.光芒.transform.Rotate(new Vector3(0f, 0f, -1f) * 50f * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, Space.World);
		if (this.拾取状态)
		{
			if (Mannger_UI管理器.GetMannger != null)
			{
				// The UI element's position is treated as a screen point and converted to world
				// space. z is zeroed to keep the sun in the 2D plane.
				Vector3 目标位置 = Camera.main.ScreenToWorldPoint(Mannger_UI管理器.GetMannger.UI_阳光框2.transform.position);
				目标位置.z = 0f;
				// The Lerp slows as the sun closes in, so arrival is detected at a distance under
				// 1 rather than an exact match.
				base.transform.position = Vector3.Lerp(base.transform.position, 目标位置, Time.deltaTime * 3f);
				if (Vector3.Distance(base.transform.position, 目标位置) < 1f)
				{
					UnityEngine.Object.Destroy(base.gameObject);
					return;
				}
			}
		}
		else
		{
			base.transform.Translate(new Vector2(this.X速度, 0f) * this.尺寸 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, Space.World);
			base.transform.Translate(new Vector2(0f, this.Y速度) * this.尺寸 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, Space.World);
			if (base.transform.position.y < this.Y落点)
			{
				base.transform.position = new Vector2(base.transform.position.x, this.Y落点);
				if (!this.从天而降 && !this.拾取状态)
				{
					this.拾取阳光();
				}
			}
			if (!this.从天而降)
			{
				this.Y速度 -= 20f * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
				this.X速度 = Mathf.Lerp(this.X速度, 0f, Time.deltaTime * 2f);
			}
			// Lifetime 4 falls at 0.3 per game second: about 13.3 seconds in total, with the fade
			// in the last 3.3. It stops counting once the sun is picked up.
			this.生命周期 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * 0.3f;
			if (this.生命周期 <= 1f)
			{
				this.阳光内核.color = new Color(1f, 1f, 1f, this.生命周期);
				this.光芒.color = new Color(1f, 1f, 1f, this.生命周期);
			}
			if (this.生命周期 <= 0f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	public void 拾取阳光()
	{
		// This guard credits the sun only once, no matter how often it is picked up.
		if (!this.拾取状态)
		{
			this.拾取状态 = true;
			Mannger_UI管理器.GetMannger.资源_阳光2 += this.阳光值;
			输出.输出_音效(this.音效_拾取[UnityEngine.Random.Range(0, this.音效_拾取.Count)]);
		}
	}
}
