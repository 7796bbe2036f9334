/*
 * Copies the local system date into the public fields 年, 月 and 日 every frame. Start registers the
 * object as the static 现实获取管理器. The hour, minute and second are also read, but they stay private.
 */
using System;
using UnityEngine;

public class 获取现实时间 : MonoBehaviour
{
	public static 获取现实时间 现实获取管理器;

	private int hour;

	private int minute;

	private int second;

	public int 年;

	private int year;

	public int 月;

	private int month;

	public int 日;

	private int day;

	private void Start()
	{
		获取现实时间.现实获取管理器 = this;
	}

	private void Update()
	{
		this.hour = System.DateTime.Now.Hour;
		this.minute = System.DateTime.Now.Minute;
		this.second = System.DateTime.Now.Second;
		this.year = System.DateTime.Now.Year;
		this.month = System.DateTime.Now.Month;
		this.day = System.DateTime.Now.Day;
		this.月 = this.month;
		this.日 = this.day;
		this.年 = this.year;
	}
}
