/*
 * Holds a projectile's public stats and removes the projectile when its lifetime runs out, counted
 * in game-speed-scaled time. On the level whose UI name is 缩衣减食 (outside sandbox), camp-1
 * projectiles also drop and slow down until their height reaches zero.
 */
using System;
using DragonBones;
using UnityEngine;

public class Data_子弹主属性 : MonoBehaviour
{
	private void Start()
	{
		// Caches the collider width and the starting x. Without a BoxCollider2D, both fields stay
		// at their default of zero.
		this.Data_Col = base.GetComponent<BoxCollider2D>();
		if (this.Data_Col != null)
		{
			this.碰撞_碰撞箱厚度 = this.Data_Col.size.x;
			this.碰撞_碰撞箱上位置 = base.transform.position.x;
		}
	}

	private void Update()
	{
		// A lifetime of zero or less, such as the default -1, means no time limit; only a positive
		// value counts down.
		if (this.生命周期 > 0f)
		{
			this.生命周期 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			if (this.生命周期 <= 0f)
			{
				this.生命值_当前值 = 0f;
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		// Height falls by 下落速度 each second, and 下落速度 grows by a random 1 to 8 per second. At speed
		// 1, a starting rate of 4 sinks a projectile of height 2 in under half a second. Forward
		// speed loses a random half to 2.5 times itself per second.
		if (!Mannger_UI管理器.GetMannger.沙盒模式 && Mannger_UI管理器.GetMannger.UI_关卡名称.text == "缩衣减食" && this.判断_阵营 == 1)
		{
			this.生命周期 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			this.判断_高度 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * this.下落速度;
			this.下落速度 += Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * UnityEngine.Random.Range(1f, 8f);
			this.移动_移动速度 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * this.移动_移动速度 / 2f * UnityEngine.Random.Range(1f, 5f);
			if (this.判断_高度 <= 0f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	public UnityArmatureComponent Data_Arm;

	public BoxCollider2D Data_Col;

	public Sprite 图标;

	public float 碰撞_碰撞箱上位置;

	public float 碰撞_碰撞箱厚度;

	public float 生命值_上限值;

	public float 生命值_当前值;

	public Vector2 移动_方向;

	public float 移动_移动速度;

	public float 移动_高度速度;

	public float 攻击_伤害值;

	public Data_单位主属性 判断_当前目标;

	public float 判断_当前方向;

	public float 判断_高度;

	public float 判断_速度倍率;

	public int 判断_阵营;

	public int 判断_行;

	public bool 特性_双倍抗性;

	public bool 转折;

	public bool 无眩晕;

	public float 生命周期 = -1f;

	/// <summary>
	/// Starting fall rate for the 缩衣减食 drop; it rises every frame.
	/// </summary>
	public float 下落速度 = 4f;
}
