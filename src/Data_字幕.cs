/*
 * Shows a caption sprite that shrinks quickly from its spawn scale down to 1.5. It then shakes in
 * place, fades, and destroys itself. Its timing uses plain frame time, not game speed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Data_字幕 : MonoBehaviour
{
	public Sprite 图像;

	public List<AudioClip> 音效_警告音 = new List<AudioClip>();

	public SpriteRenderer 字幕;

	public float 生命周期 = 2f;

	public Vector3 初始位置;

	public bool 警告音;

	private float 加速度;

	private void Start()
	{
		this.初始位置 = base.transform.position;
		this.字幕.sprite = this.图像;
	}

	private void Update()
	{
		// 加速度 rises by 4 per second, so the shrink speeds up. Once the scale drops below 1.5 it is
		// pinned there, and a random offset of up to 0.05 units produces the shake.
		this.加速度 += 4f * Time.deltaTime;
		base.transform.localScale -= new Vector3(1f, 1f, 1f) * Time.deltaTime * 10f * this.加速度;
		if (base.transform.localScale.x < 1.5f)
		{
			base.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			base.transform.position = this.初始位置 + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), UnityEngine.Random.Range(-0.05f, 0.05f), 0f);
			// The warning plays only once, on the first pinned frame; 音效_警告音 must hold at least
			// one clip then.
			if (this.警告音)
			{
				this.警告音 = false;
				输出.输出_音效(this.音效_警告音[UnityEngine.Random.Range(0, this.音效_警告音.Count)]);
			}
		}
		// Lifetime falls 6 per second, so the default of 2 lasts about a third of a second, with
		// alpha fading over the final sixth.
		this.生命周期 -= Time.deltaTime * 6f;
		if (this.生命周期 <= 1f)
		{
			this.字幕.color = new Color(this.字幕.color.r, this.字幕.color.g, this.字幕.color.b, this.生命周期);
		}
		if (this.生命周期 <= 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
