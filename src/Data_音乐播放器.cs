/*
 * Persistent music player that chooses a track from the active scene's name every frame. The
 * scenes fall into groups: menus, front-yard day, night (with boss music on two final levels),
 * backyard day, outskirts day and outskirts night. A scene outside every group leaves the current
 * clip as it is. The clip is replaced and restarted only when it differs, so a track keeps playing
 * across frames and across scenes of the same group. 胜利 silences the level groups, and the whole
 * update is skipped while PlayerPrefs 开关特效 is 1.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Data_音乐播放器 : MonoBehaviour
{
	public AudioSource Data_Audio;

	public static Data_音乐播放器 Getmannger;

	public AudioClip 音乐_主菜单;

	public AudioClip 音乐_前院白天;

	public AudioClip 音乐_前院黑夜;

	public AudioClip 音乐_后院白天;

	public AudioClip 音乐_郊外白天;

	public AudioClip 音乐_郊外黑夜;

	public AudioClip 音乐_Boss;

	public bool Boss战;

	public bool 胜利;

	private void Awake()
	{
		// A duplicate that a new scene holds leaves Getmannger on the player that stays.
		if (Data_音乐播放器.Getmannger == null)
		{
			Data_音乐播放器.Getmannger = this;
		}
		// Runs on every instance, including a copy that arrives with a new scene; Start then
		// removes the extra copy.
		UnityEngine.Object.DontDestroyOnLoad(this);
		this.Data_Audio = base.transform.GetComponent<AudioSource>();
	}

	private void Start()
	{
		// Only the newly loaded copy runs Start at this point. The player carried over from
		// earlier scenes has already passed this check, so it survives and the new copy is
		// destroyed.
		if (GameObject.FindGameObjectsWithTag("音乐播放器").Length > 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Update()
	{
		if (PlayerPrefs.GetInt("开关特效") != 1)
		{
			// Volume is read from PlayerPrefs each frame, defaulting to 0.5, so changes to 音乐量
			// take effect at once.
			this.Data_Audio.volume = PlayerPrefs.GetFloat("音乐量", 0.5f);
			if (SceneManager.GetActiveScene().name == "场景_主界面" || SceneManager.GetActiveScene().name == "场景_图鉴" || SceneManager.GetActiveScene().name == "场景_无尽模式" || SceneManager.GetActiveScene().name == "场景_测试关卡选择" || SceneManager.GetActiveScene().name == "场景_挑战关卡选择")
			{
				// The menu group ignores 胜利 and always returns to the menu track.
				if (this.Data_Audio.clip != this.音乐_主菜单)
				{
					this.Data_Audio.clip = this.音乐_主菜单;
					this.Data_Audio.Play();
				}
			}
			if (SceneManager.GetActiveScene().name == "场景_PVP_前院白天" || SceneManager.GetActiveScene().name == "场景_关卡_前院白天" || SceneManager.GetActiveScene().name == "场景_挑战_西天取经" || SceneManager.GetActiveScene().name == "场景_挑战_黄金时间" || SceneManager.GetActiveScene().name == "场景_挑战_随机大作战" || SceneManager.GetActiveScene().name == "场景_沙盒" || SceneManager.GetActiveScene().name == "场景_无尽_前院白天")
			{
				AudioClip 音乐;
				// With 胜利 set, the source stops and the target clip becomes null. On later frames
				// the clip already matches, so nothing restarts until 胜利 is cleared.
				if (this.胜利)
				{
					this.Data_Audio.Stop();
					音乐 = null;
				}
				else
				{
					音乐 = this.音乐_前院白天;
				}
				if (this.Data_Audio.clip != 音乐)
				{
					this.Data_Audio.clip = 音乐;
					this.Data_Audio.Play();
				}
			}
			if (SceneManager.GetActiveScene().name == "场景_关卡_前院黑夜" || SceneManager.GetActiveScene().name == "场景_关卡_后院黑夜" || SceneManager.GetActiveScene().name == "场景_无尽_前院黑夜" || SceneManager.GetActiveScene().name == "场景_关卡_最终之战" || SceneManager.GetActiveScene().name == "场景_关卡_僵王复仇" || SceneManager.GetActiveScene().name == "场景_挑战_百变史莱姆" || SceneManager.GetActiveScene().name == "场景_挑战_蘑菇派对")
			{
				AudioClip 音乐;
				if (this.胜利)
				{
					this.Data_Audio.Stop();
					音乐 = null;
				}
				else if (SceneManager.GetActiveScene().name == "场景_关卡_最终之战" || SceneManager.GetActiveScene().name == "场景_关卡_僵王复仇")
				{
					音乐 = this.音乐_Boss;
				}
				else
				{
					音乐 = this.音乐_前院黑夜;
				}
				if (this.Data_Audio.clip != 音乐)
				{
					this.Data_Audio.clip = 音乐;
					this.Data_Audio.Play();
				}
			}
			if (SceneManager.GetActiveScene().name == "场景_关卡_后院白天" || SceneManager.GetActiveScene().name == "场景_沙盒_后院" || SceneManager.GetActiveScene().name == "场景_无尽_后院白天")
			{
				AudioClip 音乐;
				if (this.胜利)
				{
					this.Data_Audio.Stop();
					音乐 = null;
				}
				else
				{
					音乐 = this.音乐_后院白天;
				}
				if (this.Data_Audio.clip != 音乐)
				{
					this.Data_Audio.clip = 音乐;
					this.Data_Audio.Play();
				}
			}
			if (SceneManager.GetActiveScene().name == "场景_关卡_郊外白天" || SceneManager.GetActiveScene().name == "场景_挑战_病毒性扩散")
			{
				AudioClip 音乐;
				if (this.胜利)
				{
					this.Data_Audio.Stop();
					音乐 = null;
				}
				else
				{
					音乐 = this.音乐_郊外白天;
				}
				if (this.Data_Audio.clip != 音乐)
				{
					this.Data_Audio.clip = 音乐;
					this.Data_Audio.Play();
				}
			}
			if (SceneManager.GetActiveScene().name == "场景_关卡_郊外黑夜")
			{
				AudioClip 音乐;
				if (this.胜利)
				{
					this.Data_Audio.Stop();
					音乐 = null;
				}
				else
				{
					音乐 = this.音乐_郊外黑夜;
				}
				if (this.Data_Audio.clip != 音乐)
				{
					this.Data_Audio.clip = 音乐;
					this.Data_Audio.Play();
				}
			}
		}
	}
}
