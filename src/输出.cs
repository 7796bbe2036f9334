using UnityEngine;

/// <summary>
/// Sends hits, armour hits and statuses to a unit by message, in the layouts its receivers read,
/// and plays sound effects. A null or destroyed target is skipped.
/// </summary>
public static class 输出
{
	private static AudioSource 音效源;

	/// <summary>
	/// 事件响应_伤害 reads [damage, attack type, element, ammo type, ignore armour, source].
	/// </summary>
	public static void 输出_伤害(GameObject 来源, GameObject 目标, float 伤害, 伤害_攻击类型 攻击类型, 伤害_属性类型 属性类型, 伤害_弹药类型 弹药类型, bool 无视防具 = false)
	{
		if (目标 == null)
		{
			return;
		}
		目标.SendMessage("事件响应_伤害", new object[] { 伤害, 攻击类型, 属性类型, 弹药类型, 无视防具, 来源 });
	}

	/// <summary>
	/// 事件响应_防具伤害 reads [damage, attack type, element, ammo type, source].
	/// </summary>
	public static void 输出_防具伤害(GameObject 来源, GameObject 目标, float 伤害, 伤害_攻击类型 攻击类型, 伤害_属性类型 属性类型, 伤害_弹药类型 弹药类型)
	{
		if (目标 == null)
		{
			return;
		}
		目标.SendMessage("事件响应_防具伤害", new object[] { 伤害, 攻击类型, 属性类型, 弹药类型, 来源 });
	}

	/// <summary>
	/// 事件响应_状态 reads [name, duration].
	/// </summary>
	public static void 输出_状态(GameObject 目标, string 状态, float 时长)
	{
		if (目标 == null)
		{
			return;
		}
		目标.SendMessage("事件响应_状态", new object[] { 状态, 时长 });
	}

	/// <summary>
	/// Plays the clip once at the effect volume the pause menu stores under 音效量.
	/// </summary>
	public static void 输出_音效(AudioClip 音效)
	{
		if (音效 == null)
		{
			return;
		}
		if (音效源 == null)
		{
			音效源 = new GameObject("输出_音效").AddComponent<AudioSource>();
		}
		音效源.volume = PlayerPrefs.GetFloat("音效量", 1f);
		音效源.PlayOneShot(音效);
	}
}
