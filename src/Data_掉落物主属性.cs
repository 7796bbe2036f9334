/*
 * Animates a piece of debris. The root object slides sideways while the child 图像 rises and falls
 * under gravity, spins, and bounces off the ground line Y落点. The debris fades during its last
 * stretch of lifetime. If it lands over a collider tagged 水路, it plays a splash and is removed. It
 * is also removed whenever the PlayerPrefs key 开关特效 equals 1. Movement, gravity and lifetime scale
 * with 游戏属性_游戏速度. Sideways and spin damping use raw frame time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Data_掉落物主属性 : MonoBehaviour
{
	public UnityEngine.Transform 图像;

	public float 尺寸;

	public float Y落点;

	public float Y速度;

	public float Y厚度;

	public float X速度;

	public float R速度;

	public int 落地次数;

	public float 生命周期 = 3f;

	private void Start()
	{
		this.Y速度 = UnityEngine.Random.Range(3f, 5f);
		this.X速度 = UnityEngine.Random.Range(-4f, 4f);
		this.R速度 = UnityEngine.Random.Range(-1f, 1f);
		// Uses a random sign to choose the spin direction, then replaces the value with a spin
		// rate of a few hundred degrees per second in that direction.
		if (this.R速度 > 0f)
		{
			this.R速度 = (float)UnityEngine.Random.Range(200, 400);
		}
		else
		{
			this.R速度 = (float)UnityEngine.Random.Range(-200, -400);
		}
		if (PlayerPrefs.GetInt("开关特效") == 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Update()
	{
		// Checked every frame as well, so setting 开关特效 to 1 also clears debris already spawned.
		if (PlayerPrefs.GetInt("开关特效") == 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		// Sorting follows the root's y so that lower debris draws in front. For example, y = -2
		// gives order 300.
		this.图像.GetComponent<SpriteRenderer>().sortingOrder = (int)(base.transform.position.y * -100f) + 100;
		base.transform.Translate(new Vector2(this.X速度, 0f) * this.尺寸 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, Space.World);
		this.图像.Translate(new Vector2(0f, this.Y速度) * this.尺寸 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, Space.World);
		this.图像.Rotate(new Vector3(0f, 0f, this.R速度) * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, Space.World);
		// Gravity takes 16 off the upward speed per second of game time.
		this.Y速度 -= 16f * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
		this.X速度 = Mathf.Lerp(this.X速度, 0f, Time.deltaTime * 3f);
		this.R速度 = Mathf.Lerp(this.R速度, 0f, Time.deltaTime * 3f);
		// Lifetime falls 1.5 per game second, so the default of 3 lasts 2 seconds at speed 1, and
		// the fade covers the last two thirds of a second.
		this.生命周期 -= 1.5f * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
		if (this.生命周期 <= 1f)
		{
			this.图像.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, this.生命周期);
		}
		if (this.生命周期 <= 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		// The ground for the image is Y落点 raised by Y厚度 times 尺寸. The image is clamped there
		// before the water test runs.
		if (this.图像.position.y < this.Y落点 + this.Y厚度 * this.尺寸)
		{
			this.图像.position = new Vector2(this.图像.position.x, this.Y落点 + this.Y厚度 * this.尺寸);
			// Water is probed at the root position, which carries the sideways travel. A hit plays
			// a random splash sound if any exist and spawns the splash effect a quarter unit lower
			// at 0.6 of 尺寸.
			Collider2D[] 碰撞体 = Physics2D.OverlapPointAll(base.transform.position + new Vector3(0f, 0f, 0f));
			for (int i = 0; i < 碰撞体.Length; i++)
			{
				if (碰撞体[i].tag == "水路")
				{
					List<AudioClip> 音效_水花 = Mannger_游戏管理器.GetMannger.音效_水花;
					if (音效_水花.Count > 0)
					{
						输出.输出_音效(音效_水花[UnityEngine.Random.Range(0, 音效_水花.Count)]);
					}
					GameObject 特效_水花 = Mannger_游戏管理器.GetMannger.特效_水花;
					if (特效_水花 != null)
					{
						UnityEngine.Object.Instantiate<GameObject>(特效_水花, base.transform.position + new Vector3(0f, -0.25f, 0f), Quaternion.identity).transform.localScale = new Vector2(0.6f * this.尺寸, 0.6f * this.尺寸);
					}
					UnityEngine.Object.Destroy(base.gameObject);
					return;
				}
			}
			// The first landing bounces up at 3 and the second at 1.5. After that, Y速度 keeps
			// falling and the image stays clamped on the ground.
			this.落地次数++;
			if (this.落地次数 == 1)
			{
				this.Y速度 = 3f;
			}
			if (this.落地次数 == 2)
			{
				this.Y速度 = 1.5f;
			}
		}
	}
}
