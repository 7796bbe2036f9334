/*
 * A single scene-wide MonoBehaviour that sets up the level screen, runs per-frame UI and input
 * logic, and provides the buttons' handlers. Start reads PlayerPrefs to choose between normal,
 * endless (three variants), sandbox and PVP play. It restores endless saves, builds empty
 * card-slot frames, and copies the current level's spawner prefab into the scene spawner with
 * scaled wave counts. Update scans units every two seconds, draws PVP score icons, toggles units
 * clicked by tag, caps sun at 9975, stores volume sliders, reads sandbox inputs, drops timed sun
 * and gates the start buttons. Save and load methods store every object tagged "单位" under indexed
 * PlayerPrefs keys, and each loader reads only the key prefix its matching saver wrote.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Mannger_UI管理器 : MonoBehaviour{
	/// <summary>
	/// Assigned in Awake, so other scripts can reach it from their Start. If two instances exist,
	/// the later Awake overwrites the earlier one.
	/// </summary>
	public static Mannger_UI管理器 GetMannger;

	void Awake(){
		GetMannger = this;
	}

	void Start(){
		// Cleared on every scene start so a win flag from a previous level does not carry over.
		Data_音乐播放器.Getmannger.胜利 = false;
		// Copied here and applied only when SetTextureQuality is called.
		纹理测试 = 游戏时间管理器.调用.level;
		//开启存档
		if(设置存档 != null && !GetMannger.无尽模式 && !GetMannger.沙盒模式 && !GetMannger.模式_PVP && PlayerPrefs.GetInt("开关存档") == 1){
			// The save panel appears only in a normal level (not endless, sandbox or PVP) and only
			// while the "开关存档" pref equals 1.
			设置存档.gameObject.SetActive(true);
		}
		if(无尽模式 == true){
			无尽_跳波条.gameObject.SetActive(true);
			// A stored wave of 1 or less, including the 0 returned when the key is missing, means
			// there is nothing to restore. The first endless variant is chosen only when both
			// other variant flags are false.
			if(PlayerPrefs.GetInt("无尽_当前波数") > 1 && 无尽模式2 == false && 无尽模式3 == false){
				无尽读取数据();
				if(UI_无尽波数 != null){
					UI_无尽波数.gameObject.SetActive(true);
					UI_无尽波数.text = "第 " + PlayerPrefs.GetInt("无尽_当前波数").ToString() + " 波";
				}	
			}

			if(PlayerPrefs.GetInt("无尽_当前波数2") > 1 && 无尽模式2 == true){
				无尽读取数据2();
				if(UI_无尽波数2 != null){
					UI_无尽波数2.gameObject.SetActive(true);
					UI_无尽波数2.text = "第 " + PlayerPrefs.GetInt("无尽_当前波数2").ToString() + " 波";
				}	
			}			
		}
		// This check sits outside the 无尽模式 block, so the third variant is driven by 无尽模式3 alone.
		if(PlayerPrefs.GetInt("无尽_当前波数3") > 1 && 无尽模式3 == true){
			无尽读取数据3();
			if(UI_无尽波数3 != null){
				UI_无尽波数3.gameObject.SetActive(true);
				UI_无尽波数3.text = "第 " + PlayerPrefs.GetInt("无尽_当前波数3").ToString() + " 波";

				// The sunflower count is set by the saved wave, and only when the wave label
				// exists. Wave 8 gives 7. Wave 20 gives 6, reveals 种子新1 and adds one slot (default
				// 6 → 7). Above 30 neither branch runs and 向日葵数 keeps its inspector value.
				if(PlayerPrefs.GetInt("无尽_当前波数3") <= 10){
					向日葵数 = 7;
				}
				if(PlayerPrefs.GetInt("无尽_当前波数3") > 10 && PlayerPrefs.GetInt("无尽_当前波数3") <= 30){
					向日葵数 = 6;
					种子新1.gameObject.SetActive(true);
					卡牌框数 += 1;
				}
			}
		}		
		// Sliders are loaded with a default of 1 before Update starts writing their values back to
		// the same keys each frame.
		if(暂停菜单_音效 != null){
			暂停菜单_音效.value = PlayerPrefs.GetFloat("音效量",1f);
			暂停菜单_音乐.value = PlayerPrefs.GetFloat("音乐量",1f);
		}
		// Builds 卡牌框数 empty slots under UI_卡牌框, marked as selection frames, and records them in
		// UI_卡牌框集. Update keeps 开始战斗按钮 disabled until each slot holds a unit. The whole spawner
		// setup below is nested here, so it runs only when this frame exists.
		if(卡牌框数 > 0 && UI_卡牌框 != null){
			for(int i = 0; i < 卡牌框数; i++){
				GameObject OB = Instantiate(物体_卡牌框);
				OB.transform.SetParent(UI_卡牌框);
				OB.transform.localScale = new Vector3(1,1,1);
				OB.GetComponent<Data_卡槽>().模式_被选卡框 = true;
				UI_卡牌框集.Add(OB.GetComponent<Data_卡槽>());
			}
			if(模式_PVP == false){
				if(无尽模式 == true && 无尽_查看按钮 != null){
					无尽_查看按钮.gameObject.SetActive(true);
				}

				// An empty 关卡 pref skips both the preview and the label. In endless mode the label
				// becomes "无尽模式", which matches none of the three names below, so the preview key
				// still comes from the 关卡 pref.
				if(PlayerPrefs.GetString("关卡") != ""){
					if(UI_关卡名称 != null){
						if(无尽模式 == true){
							UI_关卡名称.text = "无尽模式";
						}else{
							UI_关卡名称.text = PlayerPrefs.GetString("关卡");
						}
					}

					if(UI_关卡名称.text != "我是僵尸" && UI_关卡名称.text != "冰天雪地" && UI_关卡名称.text != "种子关卡" && 无尽模式3 == false){
						// The preview prefab is found in Resources by "僵尸预览_" plus the level name.
						// The three named levels and the third endless variant use the shared
						// "僵尸预览_最终之战" prefab instead.
						GameObject OB = (GameObject)Instantiate(Resources.Load("僵尸预览_" + PlayerPrefs.GetString("关卡")));
						OB.transform.SetParent(UI_僵尸预览);
						OB.transform.localPosition = Vector3.zero;
						OB.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
					}
					// While 无尽模式2 is true, none of the four shared-preview branches load anything.
					if(无尽模式2 == false && UI_关卡名称.text == "我是僵尸"){

						GameObject OB = (GameObject)Instantiate(Resources.Load("僵尸预览_最终之战"));
						OB.transform.SetParent(UI_僵尸预览);
						OB.transform.localPosition = Vector3.zero;
						OB.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
					}
					if(无尽模式2 == false && UI_关卡名称.text == "冰天雪地"){

						GameObject OB = (GameObject)Instantiate(Resources.Load("僵尸预览_最终之战"));
						OB.transform.SetParent(UI_僵尸预览);
						OB.transform.localPosition = Vector3.zero;
						OB.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
					}
					if(无尽模式2 == false && UI_关卡名称.text == "种子关卡"){

						GameObject OB = (GameObject)Instantiate(Resources.Load("僵尸预览_最终之战"));
						OB.transform.SetParent(UI_僵尸预览);
						OB.transform.localPosition = Vector3.zero;
						OB.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
					}
					if(无尽模式2 == false && 无尽模式3 == true){
						GameObject OB = (GameObject)Instantiate(Resources.Load("僵尸预览_最终之战"));
						OB.transform.SetParent(UI_僵尸预览);
						OB.transform.localPosition = Vector3.zero;
						OB.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
					}
				}

				if(UI_刷怪器 != null){
					// The level's own spawner prefab "刷怪器_" + 关卡 supplies the enemy entries. Only
					// its data is read; the prefab is never instantiated.
					Data_刷怪器 刷 = (Resources.Load("刷怪器_" + PlayerPrefs.GetString("关卡")) as GameObject).GetComponent<Data_刷怪器>();

					UI_刷怪器.敌人1 = 刷.敌人1;
					UI_刷怪器.敌人2 = 刷.敌人2;
					UI_刷怪器.敌人3 = 刷.敌人3;
					UI_刷怪器.敌人4 = 刷.敌人4;
					UI_刷怪器.敌人5 = 刷.敌人5;
					UI_刷怪器.敌人6 = 刷.敌人6;
					UI_刷怪器.敌人7 = 刷.敌人7;
					UI_刷怪器.敌人8 = 刷.敌人8;
					UI_刷怪器.敌人9 = 刷.敌人9;
					UI_刷怪器.敌人10 = 刷.敌人10;
					UI_刷怪器.敌人11 = 刷.敌人11;
					UI_刷怪器.敌人12 = 刷.敌人12;
					UI_刷怪器.敌人13 = 刷.敌人13;
					UI_刷怪器.敌人14 = 刷.敌人14;
					UI_刷怪器.敌人15 = 刷.敌人15;
					UI_刷怪器.敌人16 = 刷.敌人16;
					UI_刷怪器.敌人17 = 刷.敌人17;
					UI_刷怪器.敌人18 = 刷.敌人18;

					UI_刷怪器.二路敌人1 = 刷.二路敌人1;
					UI_刷怪器.二路敌人2 = 刷.二路敌人2;
					UI_刷怪器.二路敌人3 = 刷.二路敌人3;
					UI_刷怪器.二路敌人4 = 刷.二路敌人4;
					UI_刷怪器.二路敌人5 = 刷.二路敌人5;
					UI_刷怪器.二路敌人6 = 刷.二路敌人6;
					UI_刷怪器.二路敌人7 = 刷.二路敌人7;
					UI_刷怪器.二路敌人8 = 刷.二路敌人8;
					UI_刷怪器.二路敌人9 = 刷.二路敌人9;

					UI_刷怪器.三路敌人1 = 刷.三路敌人1;
					UI_刷怪器.三路敌人2 = 刷.三路敌人2;
					UI_刷怪器.三路敌人3 = 刷.三路敌人3;
					UI_刷怪器.三路敌人4 = 刷.三路敌人4;
					UI_刷怪器.三路敌人5 = 刷.三路敌人5;
					UI_刷怪器.三路敌人6 = 刷.三路敌人6;
					UI_刷怪器.三路敌人7 = 刷.三路敌人7;
					UI_刷怪器.三路敌人8 = 刷.三路敌人8;
					UI_刷怪器.三路敌人9 = 刷.三路敌人9;

					// Count lists are appended rather than replaced, so any counts already on the
					// scene spawner stay in front of the level's counts.
					UI_刷怪器.数量1.AddRange(刷.数量1);
					UI_刷怪器.数量2.AddRange(刷.数量2);
					UI_刷怪器.数量3.AddRange(刷.数量3);
					UI_刷怪器.数量4.AddRange(刷.数量4);
					UI_刷怪器.数量5.AddRange(刷.数量5);
					UI_刷怪器.数量6.AddRange(刷.数量6);
					UI_刷怪器.数量7.AddRange(刷.数量7);
					UI_刷怪器.数量8.AddRange(刷.数量8);
					UI_刷怪器.数量9.AddRange(刷.数量9);
					UI_刷怪器.数量10.AddRange(刷.数量10);
					UI_刷怪器.数量11.AddRange(刷.数量11);
					UI_刷怪器.数量12.AddRange(刷.数量12);
					UI_刷怪器.数量13.AddRange(刷.数量13);
					UI_刷怪器.数量14.AddRange(刷.数量14);
					UI_刷怪器.数量15.AddRange(刷.数量15);
					UI_刷怪器.数量16.AddRange(刷.数量16);
					UI_刷怪器.数量17.AddRange(刷.数量17);
					UI_刷怪器.数量18.AddRange(刷.数量18);

					UI_刷怪器.二路数量1.AddRange(刷.二路数量1);
					UI_刷怪器.二路数量2.AddRange(刷.二路数量2);
					UI_刷怪器.二路数量3.AddRange(刷.二路数量3);
					UI_刷怪器.二路数量4.AddRange(刷.二路数量4);
					UI_刷怪器.二路数量5.AddRange(刷.二路数量5);
					UI_刷怪器.二路数量6.AddRange(刷.二路数量6);
					UI_刷怪器.二路数量7.AddRange(刷.二路数量7);
					UI_刷怪器.二路数量8.AddRange(刷.二路数量8);
					UI_刷怪器.二路数量9.AddRange(刷.二路数量9);

					UI_刷怪器.三路数量1.AddRange(刷.三路数量1);
					UI_刷怪器.三路数量2.AddRange(刷.三路数量2);
					UI_刷怪器.三路数量3.AddRange(刷.三路数量3);
					UI_刷怪器.三路数量4.AddRange(刷.三路数量4);
					UI_刷怪器.三路数量5.AddRange(刷.三路数量5);
					UI_刷怪器.三路数量6.AddRange(刷.三路数量6);
					UI_刷怪器.三路数量7.AddRange(刷.三路数量7);
					UI_刷怪器.三路数量8.AddRange(刷.三路数量8);
					UI_刷怪器.三路数量9.AddRange(刷.三路数量9);

					UI_刷怪器.最大波数 = 刷.最大波数;
					UI_刷怪器.每波时间 = 刷.每波时间;
					UI_刷怪器.一大波攻势 = 刷.一大波攻势;
					UI_刷怪器.最后一波 = 刷.最后一波;
					UI_刷怪器.初始出兵时间 = 刷.初始出兵时间;
					UI_刷怪器.时间 = 刷.时间;
					// The endless win panel is handed to the spawner, which receives it only
					// through this assignment.
					UI_刷怪器.UI_胜利面板_无尽 = UI_游戏胜利_无尽;

					// Spawn multiplier. The default is 1, a Seed1 value above 1 replaces it, and
					// in endless mode it becomes 1 + wave × 0.1, e.g. wave 5 → 1.5 and wave 20 →
					// 3. With the adjust switch on and the endless wave at 1000 or more, it is
					// pinned to 101. Later checks overwrite earlier ones.
					float 数量 = 1f;

					if(PlayerPrefs.GetInt("Seed1") > 1){
						数量 = PlayerPrefs.GetInt("Seed1");
					}
					
					if(无尽模式 == true && 无尽模式2 == false && 无尽模式3 == false){
						数量 = 1 + PlayerPrefs.GetInt("无尽_当前波数") * 0.1f;
					}
					if(无尽模式 == true && 无尽模式2 == true && 无尽模式3 == false){
						数量 = 1 + PlayerPrefs.GetInt("无尽_当前波数2") * 0.1f;
					}
					if(无尽模式 == true && 无尽模式2 == false && 无尽模式3 == true){
						数量 = 1 + PlayerPrefs.GetInt("无尽_当前波数3") * 0.1f;
					}				
					if(PlayerPrefs.GetInt("开关无尽调整") == 1 && PlayerPrefs.GetInt("无尽_当前波数") >= 1000 && 无尽模式 == true && 无尽模式2 == false && 无尽模式3 == false){
						数量 = 101;
					}
					if(PlayerPrefs.GetInt("开关无尽调整") == 1 && PlayerPrefs.GetInt("无尽_当前波数2") >= 1000 && 无尽模式2 == true && 无尽模式3 == false){
						数量 = 101;
					}
					if(PlayerPrefs.GetInt("开关无尽调整") == 1 && PlayerPrefs.GetInt("无尽_当前波数3") >= 1000 && 无尽模式2 == false && 无尽模式3 == true){
						数量 = 101;
					}				
					// Multiplies the count lists filled just above, so it must run after the
					// AddRange calls. A factor of 1 leaves them unchanged.
					无尽关卡数量(数量,UI_刷怪器);
				}
			}
		}		
		// Second and third slot frames are built the same way, independently of the spawner setup.
		// Update gates 开始战斗按钮2 and 开始战斗按钮3 on these lists.
		if(卡牌框数 > 0 && UI_卡牌框2 != null){
			for(int i = 0; i < 卡牌框数; i++){
				GameObject OB = Instantiate(物体_卡牌框);
				OB.transform.SetParent(UI_卡牌框2);
				OB.transform.localScale = new Vector3(1,1,1);
				OB.GetComponent<Data_卡槽>().模式_被选卡框 = true;
				UI_卡牌框集2.Add(OB.GetComponent<Data_卡槽>());
            }
		}		
		if(卡牌框数 > 0 && UI_卡牌框3 != null){
			for(int i = 0; i < 卡牌框数; i++){
				GameObject OB = Instantiate(物体_卡牌框);
				OB.transform.SetParent(UI_卡牌框3);
				OB.transform.localScale = new Vector3(1,1,1);
				OB.GetComponent<Data_卡槽>().模式_被选卡框 = true;
				UI_卡牌框集3.Add(OB.GetComponent<Data_卡槽>());
            }
		}
		// Replays saved endless picks. Every child of UI_选择卡牌框 whose index equals any of the nine
		// saved slot keys is clicked through Data_卡槽.点击. A -1 in slot 1 means no picks were saved.
		// A missing key among 2–9 reads as 0, which selects child 0. A child named by several keys
		// is still clicked once.
		if(无尽模式 == true && 无尽模式3 == false && UI_选择卡牌框 != null && PlayerPrefs.GetInt("无尽模式_卡槽1",-1) != -1){
			Transform 父 = UI_选择卡牌框;
			for(int i = 0; i < 父.childCount; i++){
				if(PlayerPrefs.GetInt("无尽模式_卡槽1") == i
				||PlayerPrefs.GetInt("无尽模式_卡槽2") == i
				||PlayerPrefs.GetInt("无尽模式_卡槽3") == i
				||PlayerPrefs.GetInt("无尽模式_卡槽4") == i
				||PlayerPrefs.GetInt("无尽模式_卡槽5") == i
				||PlayerPrefs.GetInt("无尽模式_卡槽6") == i
				||PlayerPrefs.GetInt("无尽模式_卡槽7") == i
				||PlayerPrefs.GetInt("无尽模式_卡槽8") == i
				||PlayerPrefs.GetInt("无尽模式_卡槽9") == i){ 
					Debug.Log(1);
					父.GetChild(i).GetComponent<Data_卡槽>().点击();
				}
			}
		}
		// Replays picks saved under the "模式_卡槽" keys when "卡槽存档" is positive. It follows the same
		// rules as the endless replay above, and both replays can run in the same Start.
		if(PlayerPrefs.GetInt("卡槽存档") > 0 && UI_选择卡牌框 != null && PlayerPrefs.GetInt("模式_卡槽1",-1) != -1){
			Transform 父 = UI_选择卡牌框;
			for(int i = 0; i < 父.childCount; i++){
				if(PlayerPrefs.GetInt("模式_卡槽1") == i
				||PlayerPrefs.GetInt("模式_卡槽2") == i
				||PlayerPrefs.GetInt("模式_卡槽3") == i
				||PlayerPrefs.GetInt("模式_卡槽4") == i
				||PlayerPrefs.GetInt("模式_卡槽5") == i
				||PlayerPrefs.GetInt("模式_卡槽6") == i
				||PlayerPrefs.GetInt("模式_卡槽7") == i
				||PlayerPrefs.GetInt("模式_卡槽8") == i
				||PlayerPrefs.GetInt("模式_卡槽9") == i){ 
					Debug.Log(1);
					父.GetChild(i).GetComponent<Data_卡槽>().点击();
				}
			}
		}
	}
	/// <summary>
	/// The Time.time at which the next unit scan may run.
	/// </summary>
	public float 状态判断间隔;
	/// <summary>
	/// True when the last scan found any unit tagged "冰花".
	/// </summary>
	public bool 状态_冰花;

	void Update(){
		if(作弊开启 && UI_作弊显示 != null){
			UI_作弊显示.gameObject.SetActive(true);
			UI_作弊显示.text = "已开启作弊  倍速：" + System.Convert.ToString(PlayerPrefs.GetInt("倍速"));
		}				
		// The scan uses Time.time rather than the game's own speed field, so it keeps running
		// every 2 seconds while 游戏属性_游戏速度 is 0. The flag is cleared before the scan, so it goes
		// false at the first scan after the last "冰花" is gone.
		if(Time.time >= 状态判断间隔){
			状态判断间隔 = Time.time + 2.0f;
			状态_冰花 = false;
			List<Data_单位主属性> S = new List<Data_单位主属性>();

            // Unit groups 1 to 6 are merged, and any group that 单位集_获取 returns as null is skipped.
            if(Mannger_游戏管理器.GetMannger.单位集_获取(1) != null){
				S.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(1));
			}
			if(Mannger_游戏管理器.GetMannger.单位集_获取(2) != null){
				S.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(2));
			}
            if(Mannger_游戏管理器.GetMannger.单位集_获取(3) != null){
				S.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(3));
			}
            if(Mannger_游戏管理器.GetMannger.单位集_获取(4) != null){
				S.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(4));
			}	
            if(Mannger_游戏管理器.GetMannger.单位集_获取(5) != null){
				S.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(5));
			}
			if(Mannger_游戏管理器.GetMannger.单位集_获取(6) != null){
				S.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(6));
			}

			for(int i = 0; i < S.Count; i++){
				if(S[i] != null && S[i].标签 == "冰花"){
					状态_冰花 = true;
				}
			}
		}

		// 分数 is the number of points side 1 has lost: 0–3 hides that many 分数 icons and shows that
		// many 失去分数 icons. Exactly 3 calls PVP僵尸胜利, which sets 游戏结束 and stops this block from the
		// next frame.
		if(分数1 != null && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0 && 游戏结束 == false){
			if(分数 == 0){
				分数1.gameObject.SetActive(true);
				分数2.gameObject.SetActive(true);
				分数3.gameObject.SetActive(true);
				失去分数1.gameObject.SetActive(false);
				失去分数2.gameObject.SetActive(false);
				失去分数3.gameObject.SetActive(false);
			}
			if(分数 == 1){
				分数1.gameObject.SetActive(false);
				分数2.gameObject.SetActive(true);
				分数3.gameObject.SetActive(true);
				失去分数1.gameObject.SetActive(true);
				失去分数2.gameObject.SetActive(false);
				失去分数3.gameObject.SetActive(false);
			}
			if(分数 == 2){
				分数1.gameObject.SetActive(false);
				分数2.gameObject.SetActive(false);
				分数3.gameObject.SetActive(true);
				失去分数1.gameObject.SetActive(true);
				失去分数2.gameObject.SetActive(true);
				失去分数3.gameObject.SetActive(false);
			}
			if(分数 == 3){
				分数1.gameObject.SetActive(false);
				分数2.gameObject.SetActive(false);
				分数3.gameObject.SetActive(false);
				失去分数1.gameObject.SetActive(true);
				失去分数2.gameObject.SetActive(true);
				失去分数3.gameObject.SetActive(true);
				PVP僵尸胜利();
			}
		}
		// Side 2 works the same way, except any value of 3 or more ends the match with PVP植物胜利.
		if(阵营2分数1 != null && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0 && 游戏结束 == false){
			if(阵营2分数 == 0){
				阵营2分数1.gameObject.SetActive(true);
				阵营2分数2.gameObject.SetActive(true);
				阵营2分数3.gameObject.SetActive(true);
				阵营2失去分数1.gameObject.SetActive(false);
				阵营2失去分数2.gameObject.SetActive(false);
				阵营2失去分数3.gameObject.SetActive(false);
			}
			if(阵营2分数 == 1){
				阵营2分数1.gameObject.SetActive(false);
				阵营2分数2.gameObject.SetActive(true);
				阵营2分数3.gameObject.SetActive(true);
				阵营2失去分数1.gameObject.SetActive(true);
				阵营2失去分数2.gameObject.SetActive(false);
				阵营2失去分数3.gameObject.SetActive(false);
			}
			if(阵营2分数 == 2){
				阵营2分数1.gameObject.SetActive(false);
				阵营2分数2.gameObject.SetActive(false);
				阵营2分数3.gameObject.SetActive(true);
				阵营2失去分数1.gameObject.SetActive(true);
				阵营2失去分数2.gameObject.SetActive(true);
				阵营2失去分数3.gameObject.SetActive(false);
			}
			if(阵营2分数 >= 3){
				阵营2分数1.gameObject.SetActive(false);
				阵营2分数2.gameObject.SetActive(false);
				阵营2分数3.gameObject.SetActive(false);
				阵营2失去分数1.gameObject.SetActive(true);
				阵营2失去分数2.gameObject.SetActive(true);
				阵营2失去分数3.gameObject.SetActive(true);
				PVP植物胜利();
			}
		}		
		if(无尽_跳波条 != null){
			// The jump slider is written to "无尽_跳波数" every frame. The endless save methods add
			// that value to the current wave.
			PlayerPrefs.SetInt("无尽_跳波数",(int)无尽_跳波条.value);
			无尽_跳波数.text = "打完跳波数 " + PlayerPrefs.GetInt("无尽_跳波数",0).ToString();
		}
		//视觉点击事件&&僵尸选中
		if(Input.GetMouseButtonDown(0) && 全局_当前选择卡槽 == null && Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0){
			Vector3 鼠标位置 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			鼠标位置.z = 0;
			Collider2D[] colliders = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
			if(colliders.Length != 0) {
				for(int i = 0;i < colliders.Length;i++){	
					if(colliders[i].gameObject.tag == "点击碰撞"){
						Data_单位主属性 资源 = colliders[i].transform.parent.GetComponent<Data_单位主属性>();
						if(资源 != null){
							// Each click toggles between "df" and "stand". Entering "df" spawns
							// the switch effect, plays a random switch sound, grants crush
							// immunity and sets the defence state to 1. Leaving it clears both.
							if(资源.标签 == "胡萝卜角龙"){
								AI_胡萝卜角龙ai ai = 资源.GetComponent<AI_胡萝卜角龙ai>();
								if(ai != null){
									if(资源.状态机_状态 != "df"){
										资源.状态机_状态 = "df";
										Object OB = Instantiate (ai.物体_状态切换,资源.transform.position,Quaternion.identity);
										输出.输出_音效(ai.音效_状态切换[Random.Range(0, ai.音效_状态切换.Count)]);
										资源.特性_免疫碾压秒杀 = true;
										资源.状态_胡萝卜角龙防御 = 1f;
									}else{
										资源.状态机_状态 = "stand";
										资源.特性_免疫碾压秒杀 = false;
										资源.状态_胡萝卜角龙防御 = 0;
									}
								}
							}
							// Only with the experimental switch on. A unit that is not attacking
							// starts only when it has a target and its attack interval has reached
							// its limit; a unit that is attacking returns to "stand".
							if(资源.标签 == "魔法闪耀根" && PlayerPrefs.GetInt("开关实验模式") == 1){
								AI_魔法闪耀根ai ai = 资源.GetComponent<AI_魔法闪耀根ai>();
								if(ai != null){
									if(资源.状态机_状态 != "attack"){
										if(资源.判断_当前目标 != null && 资源.攻击_间隔 >= 资源.攻击_间隔上限){
											资源.状态机_状态 = "attack";
										}
									}else{
										资源.状态机_状态 = "stand";
									}
								}
							}
							if(资源.标签 == "燃爆向日葵" && PlayerPrefs.GetInt("开关实验模式") == 1){
								AI_燃爆向日葵ai ai = 资源.GetComponent<AI_燃爆向日葵ai>();
								if(ai != null){
									// The first click starts storing. The second click pays 存储阳光
									// into the sun pool of the unit's side (1 or 2) and resets the
									// stored amount to 0.
									if(ai.存储 == false){
										资源.状态机_状态 = "stand";
										ai.存储 = true;
									}else{
										资源.状态机_状态 = "stand";
										ai.存储 = false;
										if(资源.判断_阵营 == 1){
											资源_阳光 += ai.存储阳光;
										}
										if(资源.判断_阵营 == 2){
											资源_阳光2 += ai.存储阳光;
										}
										ai.存储阳光 = 0;
									}
								}
							}
							if(资源.标签 == "野虎草" && PlayerPrefs.GetInt("开关实验模式") == 1){
								AI_野虎草ai ai = 资源.GetComponent<AI_野虎草ai>();
								if(ai != null){
									// Flipping direction costs 50 sun from the unit's side and
									// needs strictly more than 50: 75 becomes 25 and direction 1
									// becomes -1, while exactly 50 does nothing. In sandbox mode
									// the flip is free. Both branches apply the same rules, only
									// in a different order.
									if(资源.判断_当前方向 != -1){
										if(资源_阳光 > 50 && 资源.判断_阵营 == 1 && 沙盒模式 == false){
											资源.判断_当前方向 *= -1;
											资源.状态机_状态 = "stand";
											资源_阳光 -= 50;
										}
										if(资源_阳光2 > 50 && 资源.判断_阵营 == 2 && 沙盒模式 == false){
											资源.判断_当前方向 *= -1;
											资源.状态机_状态 = "stand";
											资源_阳光2 -= 50;
										}
										if(沙盒模式 == true){
											资源.判断_当前方向 *= -1;
											资源.状态机_状态 = "stand";
										}
									}else{
										if(沙盒模式 == true){
											资源.判断_当前方向 *= -1;
											资源.状态机_状态 = "stand";
										}
										if(资源_阳光 > 50 && 资源.判断_阵营 == 1 && 沙盒模式 == false){
											资源.判断_当前方向 *= -1;
											资源.状态机_状态 = "stand";
											资源_阳光 -= 50;
										}										
										if(资源_阳光2 > 50 && 资源.判断_阵营 == 2 && 沙盒模式 == false){
											资源.判断_当前方向 *= -1;
											资源.状态机_状态 = "stand";
											资源_阳光2 -= 50;
										}
									}
								}
							}
							// 霸王蕉 toggles 状态_无法移动 unless the experimental switch is on during PVP.
							if(资源.标签 == "霸王蕉" && PlayerPrefs.GetInt("开关实验模式") == 0){
								if(资源.状态_无法移动){
									资源.状态_无法移动 = false;
								}else{
									资源.状态_无法移动 = true;
								}
							}
							if(资源.标签 == "霸王蕉" && PlayerPrefs.GetInt("开关实验模式") == 1 && 模式_PVP == false){
								if(资源.状态_无法移动){
									资源.状态_无法移动 = false;
								}else{
									资源.状态_无法移动 = true;
								}
							}
							// Outside PVP, a click toggles between "attack" and "stand".
							if(资源.标签 == "风滚草" && 模式_PVP == false){
								if(资源.状态机_状态 == "attack"){
									资源.状态机_状态 = "stand";
								}else{
									资源.状态机_状态 = "attack";
								}
							}
							if(资源.标签 == "罐子"){
								// Setting health to 0 lets the unit's own logic treat it as
								// destroyed.
								资源.生命值_当前值 = 0;
							}
							if(资源.标签 == "鲜美萝卜"){
								// Range cycles 3.5 → 7 → 10.5 → 14, and the second check resets 14
								// to 3.5 in the same click, so a unit shows 3.5, 7 and 10.5 in
								// turn. A range of 13.5 first becomes 17 and then drops to 3.5.
								if(资源.攻击_范围 <= 13.5f){
									资源.攻击_范围 += 3.5f;
								}
								if(资源.攻击_范围 >= 13.5f){
									资源.攻击_范围 = 3.5f;
								}
							}
							if(资源.标签 == "美须藤"){
								AI_美须藤ai ai = 资源.GetComponent<AI_美须藤ai>();
								if(ai != null){
									// Toggles between "spell" and "stand" and calls 取消护盾 on every
									// click, whichever state it enters.
									if(资源.状态机_状态 == "spell"){
										资源.状态机_状态 = "stand";
									}else{
										资源.状态机_状态 = "spell";
									}
									ai.取消护盾();
								}
							}
							// Starts an attack only when energy is above 0. A click during an
							// attack does nothing.
							if(资源.标签 == "宇宙榛子炮" && 资源.状态机_状态 != "attack" && 资源.宇宙能量_当前值 > 0){
								资源.状态机_状态 = "attack";
							}
						}
					}
				}
			}
		}
		// Both sun pools are capped every frame, after the click handlers above have added to
		// them.
		if(资源_阳光 > 9975){
			资源_阳光 = 9975;
		}
		if(资源_阳光2 > 9975){
			资源_阳光2 = 9975;
		}
		if(无尽_UI_继续游戏 != null){
			// The continue button is disabled when any one of the three endless save flags is 0.
			// Nothing in this class enables it again.
			if(PlayerPrefs.GetInt("无尽存档",0) == 0){
				无尽_UI_继续游戏.interactable = false;
			}
			if(PlayerPrefs.GetInt("无尽存档2",0) == 0){
				无尽_UI_继续游戏.interactable = false;
			}
			if(PlayerPrefs.GetInt("无尽存档3",0) == 0){
				无尽_UI_继续游戏.interactable = false;
			}
		}
		// && binds tighter than ||, so Escape opens the menu in every mode and Space only outside
		// PVP.
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space) && 模式_PVP == false){
			打开暂停菜单();
		}
		if(UI_加速按钮图像 != null){
			// The speed button is greyed while the speed is 2 or more, matching 游戏加速's rule for
			// switching back to 1.
			if(Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 >= 2){
				UI_加速按钮图像.color = new Color(0.4f,0.4f,0.4f);
			}else{
				UI_加速按钮图像.color = new Color(1,1,1);
			}
		}
		// The "开关暂停优化" pref selects which slider pair is saved to the volume keys each frame.
		if(PlayerPrefs.GetInt("开关暂停优化") != 1){
			if(暂停菜单_音效 != null){
				PlayerPrefs.SetFloat("音效量",暂停菜单_音效.value);
			}
			if(暂停菜单_音乐 != null){
				PlayerPrefs.SetFloat("音乐量",暂停菜单_音乐.value);
			}
		}
		if(PlayerPrefs.GetInt("开关暂停优化") == 1){
			if(暂停菜单_音乐2 != null){
				PlayerPrefs.SetFloat("音乐量",暂停菜单_音乐2.value);
			}
			if(暂停菜单_音效2 != null){
				PlayerPrefs.SetFloat("音效量",暂停菜单_音效2.value);
			}			
		}
		// Sandbox values are re-read from the panel every frame. Fields that do not hold a number
		// yet, such as an empty one, keep the last value.
		if(沙盒模式 == true){
			float 数值;
			// Dropdown index 0 gives side 1 and direction 1; any other index gives side 2 and
			// direction -1.
			if(沙盒数据栏_阵营.value == 0){
				沙盒数据_阵营 = 1;
			}else{
				沙盒数据_阵营 = 2;
			}
			if(沙盒数据栏_方向.value == 0){
				沙盒数据_方向 = 1;
			}else{
				沙盒数据_方向 = -1;
			}
			if(float.TryParse(沙盒数据栏_生命值.text, out 数值)){
				沙盒数据_生命值 = 数值;
			}
			if(float.TryParse(沙盒数据栏_临界值.text, out 数值)){
				沙盒数据_临界值 = 数值;
			}
			if(float.TryParse(沙盒数据栏_防具值.text, out 数值)){
				沙盒数据_防具值 = 数值;
			}
			if(float.TryParse(沙盒数据栏_攻击力.text, out 数值)){
				沙盒数据_攻击力 = 数值;
			}
			if(float.TryParse(沙盒数据栏_移动速度.text, out 数值)){
				沙盒数据_移动速度 = 数值;
			}
			if(float.TryParse(沙盒数据栏_子弹速度.text, out 数值)){
				沙盒数据_子弹速度 = 数值;
			}
			if(float.TryParse(沙盒数据栏_子弹高度.text, out 数值)){
				沙盒数据_子弹高度 = 数值;
			}
			if(float.TryParse(沙盒数据栏_子弹方向.text, out 数值)){
				沙盒数据_子弹方向 = 数值;
			}
			if(float.TryParse(沙盒数据栏_子弹数量.text, out 数值)){
				沙盒数据_子弹数量 = 数值;
			}
			if(float.TryParse(沙盒数据栏_子弹偏转.text, out 数值)){
				沙盒数据_子弹偏转 = 数值;
			}
			if(float.TryParse(沙盒数据栏_移动动画.text, out 数值)){
				// Animation and size fields are entered as percentages: typing 150 stores 1.5.
				沙盒数据_移动动画 = 数值 / 100;
			}
			if(float.TryParse(沙盒数据栏_攻击动画.text, out 数值)){
				沙盒数据_攻击动画 = 数值 / 100;
			}
			if(float.TryParse(沙盒数据栏_攻击范围.text, out 数值)){
				沙盒数据_攻击范围 = 数值;
			}
			if(float.TryParse(沙盒数据栏_尺寸.text, out 数值)){
				沙盒数据_尺寸 = 数值 / 100;
			}	
			// An empty buff field keeps the previous buff name instead of clearing it.
			if(沙盒数据栏_给予buff.text != ""){
				沙盒给予buff = 沙盒数据栏_给予buff.text;
			}	
			沙盒数据_无法移动 = 沙盒数据栏_无法移动.isOn;
			沙盒数据_无法攻击 = 沙盒数据栏_无法攻击.isOn;
			沙盒数据_植物叠加 = 沙盒数据栏_植物叠加.isOn;
			沙盒数据_无敌 = 沙盒数据栏_无敌.isOn;
			// Speed is parsed as a float and then truncated: "2.7" gives 2, and Update later sets
			// the game speed to 3.
			if(float.TryParse(沙盒数据栏_游戏速度.text, out 数值)){
				沙盒数据_倍速 = (int)数值;
			}
			if(float.TryParse(沙盒数据栏_特效大小.text, out 数值)){
				沙盒数据_大小 = 数值;
			}
			
			// The day toggle is written straight into the game manager every frame.
			Mannger_游戏管理器.GetMannger.游戏属性_白天 = 沙盒数据栏_白天.isOn;
			if(Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0){
				沙盒数据栏_暂停.color = new Color(1,1,1);
			}else{
				沙盒数据栏_暂停.color = new Color(0.75f,0.75f,0.75f);
			}
			// While running, speed becomes 沙盒数据_倍速 + 1, so a field of 0 runs at speed 1. A speed
			// of 0 set by the sandbox pause button is left alone.
			if(Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 != 0){
				Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 沙盒数据_倍速 + 1;
			}
		}
		// The timer advances by deltaTime × game speed, so it stops while paused. With the default
		// limit of 15, a 25-value side-1 sun falls from y 14 at a random x between -10 and 8 and
		// lands at a random y between -5 and 4.
		if(阳光降落_冷却 < 阳光降落_冷却上限){
			阳光降落_冷却 += Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
		}
		if(阳光降落_冷却 >= 阳光降落_冷却上限){
			阳光降落_冷却 = 0;
			GameObject OB = Instantiate (物体_阳光,new Vector3(UnityEngine.Random.Range(-10f,8f),14f,0),Quaternion.identity);
			Data_阳光 资源 = OB.GetComponent<Data_阳光>();
			资源.Y落点 = UnityEngine.Random.Range(-5f,4f);
			资源.从天而降 = true;
			资源.阳光值 = 25;
			资源.阵营 = 1;
			资源.尺寸 = 1;
			资源.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		}
		// PVP timers also scale with game speed. The wave counter rises by one every 90 scaled
		// seconds by default, and each side gains 25 sun per its own income period.
		if(模式_PVP == true){
			if(PVP僵尸波数_冷却 < PVP僵尸波数_冷却上限){
				PVP僵尸波数_冷却 += Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			}
			if(PVP僵尸波数_冷却 >= PVP僵尸波数_冷却上限){
				PVP僵尸波数_冷却 = 0;
				PVP僵尸波数 += 1;
			}
			if(PVP植物收入 < PVP植物收入_上限){
				PVP植物收入 += Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			}
			if(PVP植物收入 >= PVP植物收入_上限){
				PVP植物收入 = 0;
				资源_阳光 += 25;
			}	
			if(PVP僵尸收入 < PVP僵尸收入_上限){
				PVP僵尸收入 += Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
			}
			if(PVP僵尸收入 >= PVP僵尸收入_上限){
				PVP僵尸收入 = 0;
				资源_阳光2 += 25;
			}					
		}
		// The button is enabled first and disabled at the first slot without a unit. An empty slot
		// list leaves it enabled.
		if(开始战斗按钮 != null){
			开始战斗按钮.interactable = true;
			for(int i = 0; i < UI_卡牌框集.Count; i++){
				if(UI_卡牌框集[i].资源_单位 == null){
					开始战斗按钮.interactable = false;
					break;
				}
			}
		}
		if(开始战斗按钮2 != null){
			开始战斗按钮2.interactable = true;
			for(int i = 0; i < UI_卡牌框集2.Count; i++){
				if(UI_卡牌框集2[i].资源_单位 == null){
					开始战斗按钮2.interactable = false;
					break;
				}
			}
		}
		if(开始战斗按钮3 != null){
			开始战斗按钮3.interactable = true;
			for(int i = 0; i < UI_卡牌框集3.Count; i++){
				if(UI_卡牌框集3[i].资源_单位 == null){
					开始战斗按钮3.interactable = false;
					break;
				}
			}
		}
		if(UI_阳光框 != null){
			UI_阳光框.text = 资源_阳光.ToString();
			// Sun is collected by hovering, with no click needed. Any collider tagged "阳光" under
			// the cursor is picked up through Data_阳光 or Data_脑子. This runs only when the side-1
			// sun label exists.
			Collider2D[] colliders = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
			for(int i = 0;i < colliders.Length;i++){	
				if(colliders[i].tag == "阳光"){
					if(colliders[i].GetComponent<Data_阳光>() != null){
						colliders[i].GetComponent<Data_阳光>().拾取阳光();
					}
					if(colliders[i].GetComponent<Data_脑子>() != null){
						colliders[i].GetComponent<Data_脑子>().拾取阳光();
					}
				}
			}
		}
		if(UI_阳光框2 != null){
			UI_阳光框2.text = 资源_阳光2.ToString();
		}		
	}
	/// <summary>
	/// Each sound event plays one element from its list, chosen with Random.Range.
	/// </summary>
	public List<AudioClip> 音效_种植植物 = new List<AudioClip>();
	public List<AudioClip> 音效_种植植物_水中 = new List<AudioClip>();
	public List<AudioClip> 音效_铲子 = new List<AudioClip>();
	public List<AudioClip> 音效_错误 = new List<AudioClip>();
	public List<AudioClip> 音效_选取卡槽 = new List<AudioClip>();
	public List<AudioClip> 音效_游戏胜利 = new List<AudioClip>();
	public List<AudioClip> 音效_游戏失败 = new List<AudioClip>();

	/// <summary>
	/// Toggles pause in three ways chosen by the "开关暂停优化" pref and PVP mode. Opening sets speed 0.
	/// Closing restores speed 1 only after battle has started, so a faster speed such as 2 is not
	/// restored and the pre-battle phase stays at 0. With the pref on outside PVP, 暂停优化按钮 is
	/// toggled instead, though UI_暂停菜单 must still be assigned.
	/// </summary>
	public void 打开暂停菜单(){
		if(游戏结束 == false && PlayerPrefs.GetInt("开关暂停优化") != 1){
			if(UI_暂停菜单 != null){
				if(UI_暂停菜单.gameObject.active == false){
					Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 0;
					UI_暂停菜单.gameObject.SetActive(true);
				}else{	
					if(开始战斗 == true){	
						Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 1;
					}
					UI_暂停菜单.gameObject.SetActive(false);
				}
			}
		}
		if(游戏结束 == false && PlayerPrefs.GetInt("开关暂停优化") == 1 && 模式_PVP == true){
			if(UI_暂停菜单 != null){
				if(UI_暂停菜单.gameObject.active == false){
					Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 0;
					UI_暂停菜单.gameObject.SetActive(true);
				}else{	
					if(开始战斗 == true){	
						Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 1;
					}
					UI_暂停菜单.gameObject.SetActive(false);
				}
			}
		}
		if(游戏结束 == false && PlayerPrefs.GetInt("开关暂停优化") == 1 && 模式_PVP == false){
			if(UI_暂停菜单 != null && 暂停优化按钮 != null){
				if(暂停优化按钮.gameObject.active == false){
					Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 0;
					暂停优化按钮.gameObject.SetActive(true);
				}else{	
					if(开始战斗 == true){	
						Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 1;
					}
					暂停优化按钮.gameObject.SetActive(false);
				}			
			}
		}
	}

	/// <summary>
	/// Toggles between 0 and 1. While running, Update then replaces the 1 with 沙盒数据_倍速 + 1.
	/// </summary>
	public void 沙盒按钮_暂停(){
		if(Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 == 0){
			Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 1;
		}else{
			Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 0;
		}
	}
	public void 沙盒按钮_初始化(){
		// Reloads the active scene by name, so every sandbox change is discarded.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Acts only while speed is above 0, so calls after the first do nothing. In endless mode it
	/// reports the waves survived as the stored wave minus 1 (wave 12 shows 11) and clears that
	/// variant's save flag, so the continue button is disabled.
	/// </summary>
	public void 游戏失败(){
		if(Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0){
			Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 0;
			if(无尽模式 == true){
				UI_游戏失败_无尽.gameObject.SetActive(true);
				if(PlayerPrefs.GetInt("无尽存档") > 0 && 无尽模式2 == false && 无尽模式3 == false){
					UI_游戏失败文字_无尽.text = "你坚持了 " + (PlayerPrefs.GetInt("无尽_当前波数") - 1).ToString() + " 波";
					PlayerPrefs.SetInt("无尽存档",0);
				}
				if(PlayerPrefs.GetInt("无尽存档2") > 0 && 无尽模式2 == true){
					UI_游戏失败文字_无尽.text = "你坚持了 " + (PlayerPrefs.GetInt("无尽_当前波数2") - 1).ToString() + " 波";
					PlayerPrefs.SetInt("无尽存档2",0);
				}
				if(PlayerPrefs.GetInt("无尽存档3") > 0 && 无尽模式3 == true){
					UI_游戏失败文字_无尽.text = "你坚持了 " + (PlayerPrefs.GetInt("无尽_当前波数3") - 1).ToString() + " 波";
					PlayerPrefs.SetInt("无尽存档3",0);
				}
			}else{
				UI_游戏失败.gameObject.SetActive(true);
			}
			输出.输出_音效(音效_游戏失败[Random.Range(0, 音效_游戏失败.Count)]);
		}
	}

	/// <summary>
	/// Switches between speeds 1 and 2 and does nothing while paused or after the game has ended.
	/// In the first two endless variants, a positive "倍速" pref replaces 2 with that value; any
	/// speed of 2 or more returns to 1.
	/// </summary>
	public void 游戏加速(){
		if(游戏结束 == false){
			if(Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0){
				if(Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 >= 2){
					Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 1;
				}else{
					Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 2;
					if(PlayerPrefs.GetInt("倍速") > 0){
						if(GetMannger.无尽模式 == true || GetMannger.无尽模式2 == true){
							Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = PlayerPrefs.GetInt("倍速");
						}
					}
				}
			}		
		}
	}
    public void SetTextureQuality()
    {
        // masterTextureLimit drops that many mipmap levels from every texture: 0 keeps full
        // resolution and 1 halves each dimension.
        QualitySettings.masterTextureLimit = 纹理测试;
        Debug.Log(string.Format("Texture quality set to level {0}", 纹理测试));
    }
    /// <summary>
    /// Seconds of game-speed-scaled time between sky sun drops.
    /// </summary>
    public float 阳光降落_冷却上限 = 15f;
	/// <summary>
	/// Scaled seconds between increments of PVP僵尸波数.
	/// </summary>
	public float PVP僵尸波数_冷却上限 = 90f;

	/// <summary>
	/// Number of empty slots Start builds per frame. The third endless variant can add one more.
	/// </summary>
	public int 卡牌框数 = 6;
	public List<Data_卡槽> UI_卡牌框集 = new List<Data_卡槽>();
	public List<Data_卡槽> UI_卡牌框集2 = new List<Data_卡槽>();
	public List<Data_卡槽> UI_卡牌框集3 = new List<Data_卡槽>();

	/// <summary>
	/// Stores every object tagged "单位" under index i. Objects without a unit component, or marked
	/// non-entity, get an empty type string so loaders skip them. The type key is "Obj_" + tag,
	/// which the loader passes to Resources. Entries from an older, larger save beyond the new
	/// count stay stored, but the loader never reaches them.
	/// </summary>
	public void 存档保存数据(){
		PlayerPrefs.SetInt("存档",1);
		PlayerPrefs.SetInt("存档_阳光",资源_阳光);
		GameObject[] OB = GameObject.FindGameObjectsWithTag("单位"); 
        int 显示 = 0;
        for(int i = 0;i < OB.Length;i++){
			PlayerPrefs.SetString("存档_单位种类" + i,"");
			Data_单位主属性 资源 = OB[i].GetComponent<Data_单位主属性>();
			if(资源 != null && 资源.特性_非实体单位 == false){
				int 临时 = 0;
				PlayerPrefs.SetString("存档_单位种类" + i,"Obj_" + 资源.标签);
				PlayerPrefs.SetInt("存档_单位阵营" + i,资源.判断_阵营);
				PlayerPrefs.SetFloat("存档_单位x" + i,资源.transform.position.x);
				PlayerPrefs.SetFloat("存档_单位y" + i,资源.transform.position.y);
				PlayerPrefs.SetFloat("存档_单位初始x" + i,资源.初始位置.x);
				PlayerPrefs.SetFloat("存档_单位初始y" + i,资源.初始位置.y);
				PlayerPrefs.SetFloat("存档_单位方向" + i,资源.判断_前进方向);
				PlayerPrefs.SetFloat("存档_单位生命值" + i,资源.生命值_当前值);
				PlayerPrefs.SetFloat("存档_单位防具值" + i,资源.防具_当前值);
				PlayerPrefs.SetInt("存档_单位宇宙能量" + i,资源.宇宙能量_当前值);
				
				PlayerPrefs.SetFloat("存档_状态_豌豆教父BUFF" + i,资源.状态_豌豆教父BUFF);
				PlayerPrefs.SetFloat("存档_状态_贪食茄贡品" + i,资源.状态_贪食茄贡品);

				PlayerPrefs.SetInt("存档_状态_蛇草头" + i,资源.状态_蛇草头);

				if(资源.特性_使用咖啡豆){
					临时 = 1;
				}else{
					临时 = 0;
				}				
				PlayerPrefs.SetInt("存档_特性_使用咖啡豆" + i,临时);

				if(资源.状态_无法移动){
					临时 = 1;
				}else{	
					临时 = 0;
				}	
				PlayerPrefs.SetInt("存档_状态_无法移动" + i,临时);				
				if(资源.标签 == "西瓜迫击炮"){
					AI_西瓜迫击炮ai ai = 资源.GetComponent<AI_西瓜迫击炮ai>();
					if(ai != null){
						PlayerPrefs.SetString("存档_西瓜迫击炮子弹" + i,ai.子弹名字);
					}
				}
			}
			// i is always below OB.Length inside the loop, so the stored count equals the number
			// of tagged objects, skipped ones included: 5 objects with 2 non-entity units store a
			// count of 5 with two empty entries.
			if(i < OB.Length){
				显示 += 1;
			}
        }
		PlayerPrefs.SetInt("存档_单位数",显示);
	}
    /// <summary>
    /// Instantiates each saved unit from its prefab and then copies the stored fields onto it. Buff
    /// bonuses are added to the prefab's base values before health is set. Maximum health is not
    /// stored in this save, so it comes only from the prefab plus those bonuses. A missing mortar
    /// bullet name falls back to "西瓜投手".
    /// </summary>
    public void 存档读取数据(){
		资源_阳光 = PlayerPrefs.GetInt("存档_阳光");
		int OB = PlayerPrefs.GetInt("存档_单位数");
		if(OB > 0){
			for(int i = 0;i < OB;i++){
				if(PlayerPrefs.GetString("存档_单位种类" + i,"") != ""){
					bool 临时 = false;
					float a = PlayerPrefs.GetFloat("存档_单位x" + i);
					float b = PlayerPrefs.GetFloat("存档_单位y" + i);
					Data_单位主属性 资源 = Instantiate(Resources.Load<GameObject>(PlayerPrefs.GetString("存档_单位种类" + i)),new Vector3(a,b,0),Quaternion.identity).GetComponent<Data_单位主属性>();
					资源.初始位置 = new Vector2(PlayerPrefs.GetFloat("存档_单位初始x" + i),PlayerPrefs.GetFloat("存档_单位初始y" + i));
					资源.判断_阵营 = PlayerPrefs.GetInt("存档_单位阵营" + i);
					资源.判断_前进方向 = PlayerPrefs.GetFloat("存档_单位方向" + i);
					资源.状态_豌豆教父BUFF = PlayerPrefs.GetFloat("存档_状态_豌豆教父BUFF" + i);
					if(资源.状态_豌豆教父BUFF > 0){
						资源.攻击_伤害值 += 20;
						资源.生命值_上限值 += 300;
						资源.属性修正_尺寸 *= 1.15f;
					}
					资源.状态_贪食茄贡品 = PlayerPrefs.GetFloat("存档_状态_贪食茄贡品" + i);
					if(资源.状态_贪食茄贡品 > 0){
						资源.生命值_上限值 += 500;
					}

					资源.生命值_当前值 = PlayerPrefs.GetFloat("存档_单位生命值" + i);
					资源.防具_当前值 = PlayerPrefs.GetFloat("存档_单位防具值" + i);
					资源.宇宙能量_当前值 = PlayerPrefs.GetInt("存档_单位宇宙能量" + i);
					资源.状态_蛇草头 = PlayerPrefs.GetInt("存档_状态_蛇草头" + i);
					
					if(PlayerPrefs.GetInt("存档_特性_使用咖啡豆" + i) == 1){
						临时 = true;
					}else{
						临时 = false;
					}
					资源.特性_使用咖啡豆 = 临时;
					
					if(PlayerPrefs.GetInt("存档_状态_无法移动" + i) == 1){
						临时 = true;
					}else{	
						临时 = false;
					}	
					资源.状态_无法移动 = 临时;					
					if(资源.标签 == "西瓜迫击炮"){
						AI_西瓜迫击炮ai ai = 资源.GetComponent<AI_西瓜迫击炮ai>();
						if(ai != null){
							Debug.Log(PlayerPrefs.GetString("存档_西瓜迫击炮子弹" + i,"西瓜投手"));
							string 名字 = PlayerPrefs.GetString("存档_西瓜迫击炮子弹" + i,"西瓜投手");
							ai.子弹名字 = 名字;
							// The mortar's bullet, icon and damage are all reloaded from Resources
							// by the stored name, so its damage matches the "Obj_" + name prefab
							// rather than the mortar prefab.
							ai.物体_子弹 = Resources.Load("BT_子弹_" + 名字) as GameObject;
							ai.图标.sprite = (Resources.Load("BT_子弹_" + 名字) as GameObject).GetComponent<Data_子弹主属性>().图标;
							资源.攻击_伤害值 = (Resources.Load("Obj_" + 名字) as GameObject).GetComponent<Data_单位主属性>().攻击_伤害值;
						}
					}
					// Marks the unit as recreated from a save. Other scripts can read this flag.
					资源.无尽创建 = true;
				}			
			}
		}
	}

	/// <summary>
	/// The wave is advanced by the jump count before it is saved: wave 7 with a jump of 3 stores
	/// 10. The best-wave record is raised if needed. Unit entries follow the same rules as 存档保存数据,
	/// with maximum health also stored.
	/// </summary>
	public void 无尽保存数据(){
		PlayerPrefs.SetInt("无尽存档",1);
		PlayerPrefs.SetInt("无尽存档_阳光",资源_阳光);
		PlayerPrefs.SetInt("无尽_当前波数",PlayerPrefs.GetInt("无尽_当前波数",1) + PlayerPrefs.GetInt("无尽_跳波数",0));
		PlayerPrefs.SetInt("无尽_存档波数",PlayerPrefs.GetInt("无尽_当前波数",1));
        if(PlayerPrefs.GetInt("无尽_当前波数",1) > PlayerPrefs.GetInt("无尽_最大波数",0)){
			PlayerPrefs.SetInt("无尽_最大波数",PlayerPrefs.GetInt("无尽_当前波数",1));
		}
		GameObject[] OB = GameObject.FindGameObjectsWithTag("单位"); 
        int 显示 = 0;
        for(int i = 0;i < OB.Length;i++){
			PlayerPrefs.SetString("无尽存档_单位种类" + i,"");
			Data_单位主属性 资源 = OB[i].GetComponent<Data_单位主属性>();
			if(资源 != null && 资源.特性_非实体单位 == false){
				int 临时 = 0;
				PlayerPrefs.SetString("无尽存档_单位种类" + i,"Obj_" + 资源.标签);
				PlayerPrefs.SetInt("无尽存档_单位阵营" + i,资源.判断_阵营);
				PlayerPrefs.SetFloat("无尽存档_单位x" + i,资源.transform.position.x);
				PlayerPrefs.SetFloat("无尽存档_单位y" + i,资源.transform.position.y);
				PlayerPrefs.SetFloat("无尽存档_单位初始x" + i,资源.初始位置.x);
				PlayerPrefs.SetFloat("无尽存档_单位初始y" + i,资源.初始位置.y);
				PlayerPrefs.SetFloat("无尽存档_单位方向" + i,资源.判断_前进方向);
				PlayerPrefs.SetFloat("无尽存档_单位生命值" + i,资源.生命值_当前值);
				PlayerPrefs.SetFloat("无尽存档_单位生命上限值" + i,资源.生命值_上限值);
				PlayerPrefs.SetFloat("无尽存档_单位防具值" + i,资源.防具_当前值);
				PlayerPrefs.SetInt("无尽存档_单位宇宙能量" + i,资源.宇宙能量_当前值);
				
				PlayerPrefs.SetFloat("无尽存档_状态_豌豆教父BUFF" + i,资源.状态_豌豆教父BUFF);
				PlayerPrefs.SetFloat("无尽存档_状态_贪食茄贡品" + i,资源.状态_贪食茄贡品);
				PlayerPrefs.SetInt("无尽存档_状态_蛇草头" + i,资源.状态_蛇草头);
				
				if(资源.特性_使用咖啡豆){
					临时 = 1;
				}else{
					临时 = 0;
				}				
				PlayerPrefs.SetInt("无尽存档_特性_使用咖啡豆" + i,临时);

				if(资源.状态_无法移动){
					临时 = 1;
				}else{	
					临时 = 0;
				}	
				PlayerPrefs.SetInt("无尽存档_状态_无法移动" + i,临时);			
				if(资源.标签 == "西瓜迫击炮"){
					AI_西瓜迫击炮ai ai = 资源.GetComponent<AI_西瓜迫击炮ai>();
					if(ai != null){
						PlayerPrefs.SetString("无尽存档_西瓜迫击炮子弹" + i,ai.子弹名字);
					}
				}
			}
			if(i < OB.Length){
				显示 += 1;
			}
        }
		PlayerPrefs.SetInt("无尽存档_单位数",显示);
	}

	/// <summary>
	/// Same as 无尽保存数据, using the "无尽存档2" keys and the second wave counters.
	/// </summary>
	public void 无尽保存数据2(){
		PlayerPrefs.SetInt("无尽存档2",1);
		PlayerPrefs.SetInt("无尽存档2_阳光",资源_阳光);
		PlayerPrefs.SetInt("无尽_当前波数2",PlayerPrefs.GetInt("无尽_当前波数2",1) + PlayerPrefs.GetInt("无尽_跳波数",0));
		PlayerPrefs.SetInt("无尽_存档波数2",PlayerPrefs.GetInt("无尽_当前波数2",1));
        if(PlayerPrefs.GetInt("无尽_当前波数2",1) > PlayerPrefs.GetInt("无尽_最大波数2",0)){
			PlayerPrefs.SetInt("无尽_最大波数2",PlayerPrefs.GetInt("无尽_当前波数2",1));
		}
		GameObject[] OB = GameObject.FindGameObjectsWithTag("单位"); 
        int 显示 = 0;
        for(int i = 0;i < OB.Length;i++){
			PlayerPrefs.SetString("无尽存档2_单位种类" + i,"");
			Data_单位主属性 资源 = OB[i].GetComponent<Data_单位主属性>();
			if(资源 != null && 资源.特性_非实体单位 == false){
				int 临时 = 0;
				PlayerPrefs.SetString("无尽存档2_单位种类" + i,"Obj_" + 资源.标签);
				PlayerPrefs.SetInt("无尽存档2_单位阵营" + i,资源.判断_阵营);
				PlayerPrefs.SetFloat("无尽存档2_单位x" + i,资源.transform.position.x);
				PlayerPrefs.SetFloat("无尽存档2_单位y" + i,资源.transform.position.y);
				PlayerPrefs.SetFloat("无尽存档2_单位初始x" + i,资源.初始位置.x);
				PlayerPrefs.SetFloat("无尽存档2_单位初始y" + i,资源.初始位置.y);
				PlayerPrefs.SetFloat("无尽存档2_单位方向" + i,资源.判断_前进方向);
				PlayerPrefs.SetFloat("无尽存档2_单位生命值" + i,资源.生命值_当前值);
				PlayerPrefs.SetFloat("无尽存档2_单位生命上限值" + i,资源.生命值_上限值);
				PlayerPrefs.SetFloat("无尽存档2_单位防具值" + i,资源.防具_当前值);
				PlayerPrefs.SetInt("无尽存档2_单位宇宙能量" + i,资源.宇宙能量_当前值);

				PlayerPrefs.SetFloat("无尽存档2_状态_豌豆教父BUFF" + i,资源.状态_豌豆教父BUFF);
				PlayerPrefs.SetFloat("无尽存档2_状态_贪食茄贡品" + i,资源.状态_贪食茄贡品);
				PlayerPrefs.SetInt("无尽存档2_状态_蛇草头" + i,资源.状态_蛇草头);
				
				if(资源.特性_使用咖啡豆){
					临时 = 1;
				}else{
					临时 = 0;
				}				
				PlayerPrefs.SetInt("无尽存档2_特性_使用咖啡豆" + i,临时);

				if(资源.状态_无法移动){
					临时 = 1;
				}else{	
					临时 = 0;
				}	
				PlayerPrefs.SetInt("无尽存档2_状态_无法移动" + i,临时);				
				if(资源.标签 == "西瓜迫击炮"){
					AI_西瓜迫击炮ai ai = 资源.GetComponent<AI_西瓜迫击炮ai>();
					if(ai != null){
						PlayerPrefs.SetString("无尽存档2_西瓜迫击炮子弹" + i,ai.子弹名字);
					}
				}
			}
			if(i < OB.Length){
				显示 += 1;
			}
        }
		PlayerPrefs.SetInt("无尽存档2_单位数",显示);
	}

	/// <summary>
	/// The third variant stores only the flag, sun and wave, with the same jump rule. No units are
	/// stored, which matches 无尽读取数据3.
	/// </summary>
	public void 无尽保存数据3(){
		PlayerPrefs.SetInt("无尽存档3",1);
		PlayerPrefs.SetInt("无尽存档3_阳光",资源_阳光);
		PlayerPrefs.SetInt("无尽_当前波数3",PlayerPrefs.GetInt("无尽_当前波数3",1) + PlayerPrefs.GetInt("无尽_跳波数",0));
		PlayerPrefs.SetInt("无尽_存档波数3",PlayerPrefs.GetInt("无尽_当前波数3",1));
        if(PlayerPrefs.GetInt("无尽_当前波数3",1) > PlayerPrefs.GetInt("无尽_最大波数3",0)){
			PlayerPrefs.SetInt("无尽_最大波数3",PlayerPrefs.GetInt("无尽_当前波数3",1));
		}
	}

    /// <summary>
    /// The same restore as 存档读取数据 with the "无尽存档" keys. The saved maximum health already holds
    /// the buff bonuses, so it is loaded after them.
    /// </summary>
    public void 无尽读取数据(){
		资源_阳光 = PlayerPrefs.GetInt("无尽存档_阳光");
		int OB = PlayerPrefs.GetInt("无尽存档_单位数");
		if(OB > 0){
			for(int i = 0;i < OB;i++){
				if(PlayerPrefs.GetString("无尽存档_单位种类" + i,"") != ""){
					bool 临时 = false;
					float a = PlayerPrefs.GetFloat("无尽存档_单位x" + i);
					float b = PlayerPrefs.GetFloat("无尽存档_单位y" + i);
					Data_单位主属性 资源 = Instantiate(Resources.Load<GameObject>(PlayerPrefs.GetString("无尽存档_单位种类" + i)),new Vector3(a,b,0),Quaternion.identity).GetComponent<Data_单位主属性>();
					资源.初始位置 = new Vector2(PlayerPrefs.GetFloat("无尽存档_单位初始x" + i),PlayerPrefs.GetFloat("无尽存档_单位初始y" + i));
					资源.判断_阵营 = PlayerPrefs.GetInt("无尽存档_单位阵营" + i);
					资源.判断_前进方向 = PlayerPrefs.GetFloat("无尽存档_单位方向" + i);

					资源.状态_豌豆教父BUFF = PlayerPrefs.GetFloat("无尽存档_状态_豌豆教父BUFF" + i);
					if(资源.状态_豌豆教父BUFF > 0){
						资源.攻击_伤害值 += 20;
						资源.生命值_上限值 += 300;
						资源.属性修正_尺寸 *= 1.15f;
					}
					资源.状态_贪食茄贡品 = PlayerPrefs.GetFloat("无尽存档_状态_贪食茄贡品" + i);
					if(资源.状态_贪食茄贡品 > 0){
						资源.生命值_上限值 += 500;
					}

					资源.生命值_上限值 = PlayerPrefs.GetFloat("无尽存档_单位生命上限值" + i);
					资源.生命值_当前值 = PlayerPrefs.GetFloat("无尽存档_单位生命值" + i);
					资源.防具_当前值 = PlayerPrefs.GetFloat("无尽存档_单位防具值" + i);
					资源.宇宙能量_当前值 = PlayerPrefs.GetInt("无尽存档_单位宇宙能量" + i);
					资源.状态_蛇草头 = PlayerPrefs.GetInt("无尽存档_状态_蛇草头" + i);
					
					if(PlayerPrefs.GetInt("无尽存档_特性_使用咖啡豆" + i) == 1){
						临时 = true;
					}else{
						临时 = false;
					}
					资源.特性_使用咖啡豆 = 临时;
					
					if(PlayerPrefs.GetInt("无尽存档_状态_无法移动" + i) == 1){
						临时 = true;
					}else{	
						临时 = false;
					}	
					资源.状态_无法移动 = 临时;					
					if(资源.标签 == "西瓜迫击炮"){
						AI_西瓜迫击炮ai ai = 资源.GetComponent<AI_西瓜迫击炮ai>();
						if(ai != null){
							Debug.Log(PlayerPrefs.GetString("无尽存档_西瓜迫击炮子弹" + i,"西瓜投手"));
							string 名字 = PlayerPrefs.GetString("无尽存档_西瓜迫击炮子弹" + i,"西瓜投手");
							ai.子弹名字 = 名字;
							ai.物体_子弹 = Resources.Load("BT_子弹_" + 名字) as GameObject;
							ai.图标.sprite = (Resources.Load("BT_子弹_" + 名字) as GameObject).GetComponent<Data_子弹主属性>().图标;
							资源.攻击_伤害值 = (Resources.Load("Obj_" + 名字) as GameObject).GetComponent<Data_单位主属性>().攻击_伤害值;
						}
					}
					资源.无尽创建 = true;
				}			
			}
		}
	}

    /// <summary>
    /// Same restore as 无尽读取数据, using the "无尽存档2" keys.
    /// </summary>
    public void 无尽读取数据2(){
		资源_阳光 = PlayerPrefs.GetInt("无尽存档2_阳光");
		int OB = PlayerPrefs.GetInt("无尽存档2_单位数");
		if(OB > 0){
			for(int i = 0;i < OB;i++){
				if(PlayerPrefs.GetString("无尽存档2_单位种类" + i,"") != ""){
					bool 临时 = false;
					float a = PlayerPrefs.GetFloat("无尽存档2_单位x" + i);
					float b = PlayerPrefs.GetFloat("无尽存档2_单位y" + i);
					Data_单位主属性 资源 = Instantiate(Resources.Load<GameObject>(PlayerPrefs.GetString("无尽存档2_单位种类" + i)),new Vector3(a,b,0),Quaternion.identity).GetComponent<Data_单位主属性>();
					资源.初始位置 = new Vector2(PlayerPrefs.GetFloat("无尽存档2_单位初始x" + i),PlayerPrefs.GetFloat("无尽存档2_单位初始y" + i));
					资源.判断_阵营 = PlayerPrefs.GetInt("无尽存档2_单位阵营" + i);
					资源.判断_前进方向 = PlayerPrefs.GetFloat("无尽存档2_单位方向" + i);

					资源.状态_豌豆教父BUFF = PlayerPrefs.GetFloat("无尽存档2_状态_豌豆教父BUFF" + i);
					if(资源.状态_豌豆教父BUFF > 0){
						资源.攻击_伤害值 += 20;
						资源.生命值_上限值 += 300;
						资源.属性修正_尺寸 *= 1.15f;
					}
					资源.状态_贪食茄贡品 = PlayerPrefs.GetFloat("无尽存档2_状态_贪食茄贡品" + i);
					if(资源.状态_贪食茄贡品 > 0){
						资源.生命值_上限值 += 500;
					}

					资源.生命值_上限值 = PlayerPrefs.GetFloat("无尽存档2_单位生命上限值" + i);
					资源.生命值_当前值 = PlayerPrefs.GetFloat("无尽存档2_单位生命值" + i);
					资源.防具_当前值 = PlayerPrefs.GetFloat("无尽存档2_单位防具值" + i);
					资源.宇宙能量_当前值 = PlayerPrefs.GetInt("无尽存档2_单位宇宙能量" + i);
					资源.状态_蛇草头 = PlayerPrefs.GetInt("无尽存档2_状态_蛇草头" + i);

					if(PlayerPrefs.GetInt("无尽存档2_特性_使用咖啡豆" + i) == 1){
						临时 = true;
					}else{
						临时 = false;
					}
					资源.特性_使用咖啡豆 = 临时;
					
					if(PlayerPrefs.GetInt("无尽存档2_状态_无法移动" + i) == 1){
						临时 = true;
					}else{	
						临时 = false;
					}	
					资源.状态_无法移动 = 临时;					
					if(资源.标签 == "西瓜迫击炮"){
						AI_西瓜迫击炮ai ai = 资源.GetComponent<AI_西瓜迫击炮ai>();
						if(ai != null){
							Debug.Log(PlayerPrefs.GetString("无尽存档2_西瓜迫击炮子弹" + i,"西瓜投手"));
							string 名字 = PlayerPrefs.GetString("无尽存档2_西瓜迫击炮子弹" + i,"西瓜投手");
							ai.子弹名字 = 名字;
							ai.物体_子弹 = Resources.Load("BT_子弹_" + 名字) as GameObject;
							ai.图标.sprite = (Resources.Load("BT_子弹_" + 名字) as GameObject).GetComponent<Data_子弹主属性>().图标;
							资源.攻击_伤害值 = (Resources.Load("Obj_" + 名字) as GameObject).GetComponent<Data_单位主属性>().攻击_伤害值;
						}
					}
					资源.无尽创建 = true;
				}			
			}
		}
	}

    /// <summary>
    /// Only the sun amount is restored for the third variant.
    /// </summary>
    public void 无尽读取数据3(){
		资源_阳光 = PlayerPrefs.GetInt("无尽存档3_阳光");


	}

	public void 无尽查看(){
		if(UI_总选卡框.gameObject.active){
			UI_总选卡框.gameObject.SetActive(false);
		}else{
			UI_总选卡框.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Multiplies each count in 数量1 to 数量18 by S and truncates: 3 × 1.5 = 4.5 becomes 4. The 二路 and
	/// 三路 count lists are not scaled. The lists are changed in place on the spawner passed in.
	/// </summary>
	public void 无尽关卡数量(float S,Data_刷怪器 D){
		for(int i = 0; i < D.数量1.Count; i++){
			D.数量1[i] = (int)(D.数量1[i] * S);
		}
		for(int i = 0; i < D.数量2.Count; i++){
			D.数量2[i] = (int)(D.数量2[i] * S);
		}
		for(int i = 0; i < D.数量3.Count; i++){
			D.数量3[i] = (int)(D.数量3[i] * S);
		}
		for(int i = 0; i < D.数量4.Count; i++){
			D.数量4[i] = (int)(D.数量4[i] * S);
		}
		for(int i = 0; i < D.数量5.Count; i++){
			D.数量5[i] = (int)(D.数量5[i] * S);
		}
		for(int i = 0; i < D.数量6.Count; i++){
			D.数量6[i] = (int)(D.数量6[i] * S);
		}
		for(int i = 0; i < D.数量7.Count; i++){
			D.数量7[i] = (int)(D.数量7[i] * S);
		}
		for(int i = 0; i < D.数量8.Count; i++){
			D.数量8[i] = (int)(D.数量8[i] * S);
		}
		for(int i = 0; i < D.数量9.Count; i++){
			D.数量9[i] = (int)(D.数量9[i] * S);
		}
		for(int i = 0; i < D.数量10.Count; i++){
			D.数量10[i] = (int)(D.数量10[i] * S);
		}
		for(int i = 0; i < D.数量11.Count; i++){
			D.数量11[i] = (int)(D.数量11[i] * S);
		}
		for(int i = 0; i < D.数量12.Count; i++){
			D.数量12[i] = (int)(D.数量12[i] * S);
		}
		for(int i = 0; i < D.数量13.Count; i++){
			D.数量13[i] = (int)(D.数量13[i] * S);
		}
		for(int i = 0; i < D.数量14.Count; i++){
			D.数量14[i] = (int)(D.数量14[i] * S);
		}
		for(int i = 0; i < D.数量15.Count; i++){
			D.数量15[i] = (int)(D.数量15[i] * S);
		}
		for(int i = 0; i < D.数量16.Count; i++){
			D.数量16[i] = (int)(D.数量16[i] * S);
		}
		for(int i = 0; i < D.数量17.Count; i++){
			D.数量17[i] = (int)(D.数量17[i] * S);
		}
		for(int i = 0; i < D.数量18.Count; i++){
			D.数量18[i] = (int)(D.数量18[i] * S);
		}
	}

	public UnityEngine.UI.Slider 暂停菜单_音效;
	public UnityEngine.UI.Slider 暂停菜单_音乐;
	public UnityEngine.UI.Slider 暂停菜单_音效2;
	public UnityEngine.UI.Slider 暂停菜单_音乐2;

	public UnityEngine.UI.Slider 无尽_跳波条;
	public UnityEngine.UI.Text 无尽_跳波数;

	public void 刷怪器保存执行(){
		// Only sets the "存档执行5" flag pref.
		PlayerPrefs.SetInt("存档执行5",1);
	}

	public UnityEngine.UI.InputField 兑换码;
	public UnityEngine.UI.Image 暂停优化按钮;

	/// <summary>
	/// Sets the save flag on the singleton and the two "读档执行" prefs in one step.
	/// </summary>
	public void 存档执行2(){
		GetMannger.存档执行 = true;
		PlayerPrefs.SetInt("读档执行3",1);
		PlayerPrefs.SetInt("读档执行4",1);
	}

	/// <summary>
	/// Toggles the label between "准 备" and "取 消 准 备", with 已准备 following it. PVP开始 runs only when
	/// the label reads "准 备" while 已准备 is already true.
	/// </summary>
	public void PVP准备(UnityEngine.UI.Text T){
		if(T.text == "准 备"){
			if(已准备 == true){
				PVP开始();
			}else{
				T.text = "取 消 准 备";
				已准备 = true;
			}
		}else{
			T.text = "准 备";
			已准备 = false;
		}
	}
	/// <summary>
	/// Ends the match: speed 0, the winner panel shown, and 游戏结束 set, which stops the score checks
	/// and the pause menu.
	/// </summary>
	public void PVP植物胜利(){
		Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 0;
		UI_阵营1胜利.gameObject.SetActive(true);
		GetMannger.游戏结束 = true;
	}
	public void PVP僵尸胜利(){
		Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 0;
		UI_阵营2胜利.gameObject.SetActive(true);
		GetMannger.游戏结束 = true;
	}
	/// <summary>
	/// Switches from card picking to battle. It hides the selection UI, shows the slots and scores,
	/// clears the selection-frame mark on every slot, and sets speed 1. Each slot is then switched
	/// to battle mode with its current price stored as its starting price. The per-side flags below
	/// record whether that side picked one of three specific cards.
	/// </summary>
	public void PVP开始(){
		阵营1已准备 = false;
		阵营2已准备 = false;

		GetMannger.UI_总选卡框.gameObject.SetActive(false);
		GetMannger.UI_总选卡框2.gameObject.SetActive(false);
		GetMannger.按钮_隐藏阵营1.gameObject.SetActive(false);
		GetMannger.按钮_隐藏阵营2.gameObject.SetActive(false);
		GetMannger.UI_PVP卡槽选择框1.gameObject.SetActive(true);
		GetMannger.UI_PVP卡槽选择框2.gameObject.SetActive(true);
		GetMannger.分数框.gameObject.SetActive(true);
		GetMannger.阵营2分数框.gameObject.SetActive(true);
		GetMannger.UI_卡牌框.gameObject.SetActive(true);
		GetMannger.UI_卡牌框2.gameObject.SetActive(true);

		Transform 父 = GetMannger.UI_卡牌框;
		for(int i = 0; i < 父.childCount; i++){
			// Selection mode is cleared on both sides before battle mode is set further down.
			父.GetChild(i).GetComponent<Data_卡槽>().模式_被选卡框 = false;
		}

		父 = GetMannger.UI_卡牌框2;
		for(int i = 0; i < 父.childCount; i++){
			父.GetChild(i).GetComponent<Data_卡槽>().模式_被选卡框 = false;
		}

		Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 = 1;
		GetMannger.开始战斗 = true;

		父 = GetMannger.UI_卡牌框;
		for(int i = 0; i < 父.childCount; i++){
			Data_卡槽 卡槽 = 父.GetChild(i).GetComponent<Data_卡槽>();
			Data_单位主属性 资源 = 卡槽.资源_单位.GetComponent<Data_单位主属性>();

			卡槽.模式_战斗框 = true;
			卡槽.资源_初始价格 = 卡槽.资源_价格;

			if(资源 != null){
				if(资源.标签 == "Z科技保险公司"){
					阵营1Z科技保险公司 = true;
				}
				if(资源.标签 == "准备充分"){
					阵营1准备充分 = true;
				}
				if(资源.标签 == "大锅"){
					阵营1大锅 = true;
				}
			}
		}

		父 = GetMannger.UI_卡牌框2;
		for(int i = 0; i < 父.childCount; i++){
			Data_卡槽 卡槽 = 父.GetChild(i).GetComponent<Data_卡槽>();
			Data_单位主属性 资源 = 卡槽.资源_单位.GetComponent<Data_单位主属性>();

			卡槽.模式_战斗框 = true;
			卡槽.资源_初始价格 = 卡槽.资源_价格;
			
			if(资源 != null){
				if(资源.标签 == "Z科技保险公司"){
					阵营2Z科技保险公司 = true;
				}
				if(资源.标签 == "准备充分"){
					阵营2准备充分 = true;
				}
				if(资源.标签 == "大锅"){
					阵营2大锅 = true;
				}
			}
		}
	}
	/// <summary>
	/// Ready flags for each side, set by the ready buttons and cleared when the match starts.
	/// </summary>
	public bool 阵营1已准备;
	public bool 阵营2已准备;

	/// <summary>
	/// Set by PVP开始 when the matching side picked the card with this tag. Other scripts can read
	/// them.
	/// </summary>
	public bool 阵营1准备充分;
	public bool 阵营2准备充分;

	public bool 阵营1大锅;
	public bool 阵营2大锅;

	public bool 阵营1Z科技保险公司;
	public bool 阵营2Z科技保险公司;

	public Transform 按钮_隐藏阵营1;
	public Transform 按钮_隐藏阵营2;
	public Transform UI_阵营1胜利;
	public Transform UI_阵营2胜利;

	public Transform 分数框;
	public Transform 分数1;
	public Transform 失去分数1;
	public Transform 分数2;
	public Transform 失去分数2;
	public Transform 分数3;
	public Transform 失去分数3;

	public Transform 阵营2分数框;
	public Transform 阵营2分数1;
	public Transform 阵营2失去分数1;
	public Transform 阵营2分数2;
	public Transform 阵营2失去分数2;
	public Transform 阵营2分数3;
	public Transform 阵营2失去分数3;	

	/// <summary>
	/// Points lost by side 1, drawn as icons by Update. A value of 3 ends the match.
	/// </summary>
	public int 分数;
	public int 阵营2分数;

	public bool 开始战斗;
    
	public bool 模式_PVP;
	public bool 已准备;

	public Transform UI_PVP卡槽选择框1;
	public Transform UI_PVP卡槽选择框2;
	/// <summary>
	/// Toggles the side-1 slot bar and card pool together.
	/// </summary>
	public void 隐藏阵营1(){
		if(UI_卡牌框.gameObject.activeSelf){
			UI_卡牌框.gameObject.SetActive(false);
		}else{
			UI_卡牌框.gameObject.SetActive(true);
		}
		if(UI_总选卡框.gameObject.activeSelf){
			UI_总选卡框.gameObject.SetActive(false);
		}else{
			UI_总选卡框.gameObject.SetActive(true);
		}
	}
	public void 隐藏阵营2(){
		if(UI_卡牌框2.gameObject.activeSelf){
			UI_卡牌框2.gameObject.SetActive(false);
		}else{
			UI_卡牌框2.gameObject.SetActive(true);
		}
		if(UI_总选卡框2.gameObject.activeSelf){
			UI_总选卡框2.gameObject.SetActive(false);
		}else{
			UI_总选卡框2.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Sets the flag from the label text: "准 备" means ready and anything else means not ready. The
	/// label itself is not changed here.
	/// </summary>
	public void 阵营1开始准备(Text T){
		if(T.text == "准 备"){
			阵营1已准备 = true;
		}else{	
			阵营1已准备 = false;
		}
	}
	public void 阵营2开始准备(Text T){
		if(T.text == "准 备"){
			阵营2已准备 = true;
		}else{	
			阵营2已准备 = false;
		}
	}
    public string 挑战关卡标签;
	public GameObject 物体_卡牌框;
	public GameObject 物体_字幕;
	public GameObject 物体_阳光;
	/// <summary>
	/// Scaled-time accumulators reset to 0 each time they reach their limits.
	/// </summary>
	public float 阳光降落_冷却;
	public float PVP僵尸波数_冷却;
	public int PVP僵尸波数;

	public GameObject PVP自动僵尸1;
	public GameObject PVP自动僵尸2;
	public GameObject PVP自动僵尸3;

	public Sprite 卡槽图像_绿卡;
	public Sprite 卡槽图像_紫卡;

	/// <summary>
	/// Set by the PVP win methods. While true, the score checks, pause menu and speed-up button do
	/// nothing.
	/// </summary>
	public bool 游戏结束;

	public float 暂停菜单速度;

	public Transform UI_总选卡框;
	public Transform UI_随机_总选卡框;
	public Transform UI_总选卡框2;
	public Transform UI_总选卡框3;

	public Transform UI_卡牌框;
	public Transform UI_卡牌框2;
	public Transform UI_卡牌框3;
	public Transform UI_选择卡牌框;
	public Transform UI_选择卡牌框2;
	public Transform UI_选择卡牌框3;
	public Transform UI_僵尸预览;
	public Transform UI_游戏失败;
	public Transform UI_游戏失败_无尽;
	public Text UI_游戏失败文字_无尽;
	public Transform UI_游戏胜利_无尽;
	public Transform UI_暂停菜单;
	public Data_刷怪器 UI_刷怪器;
	public Image UI_选卡信息图像;
	public Image UI_选卡信息图像2;
	public Image UI_加速按钮图像;
	public Text UI_选卡信息文字;
	public Text UI_选卡信息文字2;
	public Text UI_关卡名称;
	public Text UI_无尽波数;
	public Button 开始战斗按钮;
	public Button 开始战斗按钮2;
	public Button 开始战斗按钮3;

	public Button 无尽_查看按钮;
	public Button 无尽_UI_继续游戏;
	public Button 无尽_UI_新游戏;
	public bool 无尽模式;
	public bool 沙盒模式;
	public Dropdown 沙盒数据栏_阵营;
	public Dropdown 沙盒数据栏_方向;

	public Image 沙盒数据栏_暂停;

	public InputField 沙盒数据栏_生命值;
	public InputField 沙盒数据栏_临界值;
	public InputField 沙盒数据栏_防具值;
	public InputField 沙盒数据栏_攻击力;
	public InputField 沙盒数据栏_移动速度;
	public InputField 沙盒数据栏_子弹速度;
	public InputField 沙盒数据栏_子弹方向;
	public InputField 沙盒数据栏_子弹高度;
	public InputField 沙盒数据栏_子弹数量;
	public InputField 沙盒数据栏_子弹偏转;
	public InputField 沙盒数据栏_移动动画;
	public InputField 沙盒数据栏_攻击动画;
	public InputField 沙盒数据栏_攻击范围;
	public InputField 沙盒数据栏_尺寸;
	public InputField 沙盒数据栏_游戏速度;
	public InputField 沙盒数据栏_特效大小;
	public InputField 沙盒数据栏_给予buff;

	public Toggle 沙盒数据栏_无法移动;
	public Toggle 沙盒数据栏_无法攻击;
	public Toggle 沙盒数据栏_植物叠加;
	public Toggle 沙盒数据栏_无敌;
	public Toggle 沙盒数据栏_白天;
	public float PVP植物收入_上限;
	public float PVP植物收入;
	public float PVP僵尸收入_上限;
	public float PVP僵尸收入;
	public int 沙盒数据_阵营;
	public float 沙盒数据_方向;
	public float 沙盒数据_生命值;
	public float 沙盒数据_临界值;
	public float 沙盒数据_防具值;
	public float 沙盒数据_攻击力;
	public float 沙盒数据_移动速度;
	public float 沙盒数据_子弹速度;
	public float 沙盒数据_子弹高度;
	public float 沙盒数据_子弹方向;
	public float 沙盒数据_子弹数量;
	public float 沙盒数据_子弹偏转;
	public float 沙盒数据_移动动画;
	public float 沙盒数据_攻击动画;
	public float 沙盒数据_攻击范围;
	public float 沙盒数据_尺寸;
	public bool 沙盒数据_无法移动;
	public bool 沙盒数据_无法攻击;
	public bool 沙盒数据_植物叠加;
	public bool 沙盒数据_无敌;
	public int 沙盒数据_倍速;
	public float 沙盒数据_大小;
	public string 沙盒给予buff;
	public Text UI_阳光框;
	public Text UI_阳光框2;
	/// <summary>
	/// Side-1 sun, capped at 9975 each frame and shown in UI_阳光框. The second field is side 2's
	/// pool.
	/// </summary>
	public int 资源_阳光;
	public int 资源_阳光2;
	/// <summary>
	/// While a card is selected, clicks on units are ignored by Update.
	/// </summary>
	public Data_卡槽 全局_当前选择卡槽;
	public Data_卡槽 全局_当前选择卡槽2;
	public bool 存档执行;
	public bool 开始执行读档;
	public float 二次执行;
	public GameObject 设置存档;
	public Text UI_无尽波数2;
	public bool 无尽模式2;
	public bool 无尽模式3;
	public bool 我是僵尸无尽;
	public Text UI_无尽波数3;
	public int 无尽显示波数3;
	public int 无尽显示波数2;
	public int 无尽显示波数;
	/// <summary>
	/// Set by Start from the third endless variant's saved wave.
	/// </summary>
	public int 向日葵数;
	public int 每波向日葵数;
	public int 无尽3每波分数;
	public Transform UI_随机_总选卡框_一阶段;
	public Transform UI_随机_总选卡框_一阶段1;
	public Transform UI_随机_总选卡框_一阶段2;
	public Transform UI_随机_总选卡框_二阶段;
	public GameObject 种子新1;
    public Text UI_作弊显示;
	public bool 作弊开启;
	public bool 我是僵尸;
	/// <summary>
	/// Texture mip limit copied in Start and applied by SetTextureQuality.
	/// </summary>
	public int 纹理测试;
	
	public float 刷新判断间隔;
}
