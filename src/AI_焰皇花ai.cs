/*
 * Lets the player aim this unit's attack with the mouse, while the unit also burns nearby units on
 * its own timer. When the main interval is full and no card slot is selected, a click within one
 * world unit enters "redy" and shows the 标记 marker, which follows the cursor while the button is
 * held. Releasing over a 场景范围 collider while the game is running spawns the projectile at the
 * marker and enters "attack". That state lasts until the projectile object is gone. Releasing
 * anywhere else cancels back to "stand". A second timer, 攻击间隔2, separately deals 20 fire damage to
 * qualifying units in the same row.
 */
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_焰皇花ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;

    public GameObject 物体_子弹;
    /// <summary>
    /// Holds the last spawned projectile; the "attack" state ends once Unity reports it destroyed
    /// (== null).
    /// </summary>
    public GameObject 子弹;
    public GameObject 标记;

    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    /// <summary>
    /// True between the click that arms the attack and the release that fires or cancels it.
    /// </summary>
    public bool 攻击状态;
    public Vector3 攻击位置;
    public float 攻击间隔2;
    public float 攻击间隔_上限2;
    public string 状态机_当前动画;

    private void Start()
    {
        Data_主属性.状态机_状态 = "stand";
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);
        Update();
    }

    private void Update()
    {
        行动_生命值检测();
        行动_状态机();
        行动_动画更新();
        行动_层更新();
    }

    private void 行动_生命值检测()
    {
        if (Data_主属性.生命值_当前值 <= 0f) Destroy(gameObject);
    }

    private void 行动_层更新()
    {
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }

    private void 行动_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(
            Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸,
            Data_主属性.属性修正_尺寸,
            Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度);

        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            int 动画次序 = 0;
            Data_主属性.Data_Arm.animation
                .FadeIn(状态机_当前动画 + 动画次序,
                    -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }

        // The idle, cooldown and aiming states animate at movement speed; "attack" uses attack
        // speed instead.
        if (Data_主属性.状态机_状态 == "stand" || Data_主属性.状态机_状态 == "cd" || Data_主属性.状态机_状态 == "redy")
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 *
                                                       Data_主属性.属性修正_移动速度 *
                                                       Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 *
                                                       Random.Range(0.8f, 1.2f);
        if (Data_主属性.状态机_状态 == "attack")
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 *
                                                       Data_主属性.属性修正_攻击速度 *
                                                       Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 *
                                                       Random.Range(0.8f, 1.2f);
    }

    private void 行动_状态机()
    {
        // Burn targets must be living, not 种族_火属性 and detectable. They must have a collision type
        // of 地面, 低矮, 伏地 or 低空, and be within 1 unit times size after subtracting their 判断_厚度. Camp
        // is not tested here.
        bool 判断_目标判断_范围伤害(Data_单位主属性 data)
        {
            if (!(data.生命值_当前值 > 0f)) return false;
            if (data.种族_火属性) return false;
            if (data.特性_无法被单位检测) return false;
            if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 &&
                data.判断_碰撞类型 != 单位_碰撞类型.伏地 && data.判断_碰撞类型 != 单位_碰撞类型.低空) return false;

            if (!(Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 <=
                  1f * Data_主属性.属性修正_尺寸)) return false;

            return true;
        }

        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.状态机_状态 != "attack" &&
            Mannger_UI管理器.GetMannger.全局_当前选择卡槽 == null)
        {
            // The click must land within 1 unit of the unit; the z of 10 sets the depth that
            // ScreenToWorldPoint projects to. A zero speed product, such as a global speed of 0,
            // blocks arming.
            if (Input.GetMouseButtonDown(0)
                && Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 > 0f
                && Vector3.Distance(transform.position,
                    Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,
                        Input.mousePosition.y, 10f))) < 1f)
            {
                攻击状态 = true;
                Data_主属性.状态机_状态 = "redy";
                标记.SetActive(true);
            }

            if (攻击状态)
            {
                if (Input.GetMouseButton(0))
                    标记.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,
                        Input.mousePosition.y, 10f));

                if (Input.GetMouseButtonUp(0) && Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 > 0f)
                {
                    // The hit test uses the raw mouse position against the "场景范围" layer, so
                    // releasing outside that area cancels the shot.
                    var vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    vector.z = 0f;
                    var collider = Physics2D.OverlapPoint(
                        Camera.main.ScreenToWorldPoint(Input.mousePosition),
                        LayerMask.GetMask("场景范围"));

                    if (Mannger_UI管理器.GetMannger.全局_当前选择卡槽 == null &&
                        Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0f && collider != null)
                    {
                        攻击位置 = 标记.transform.position;
                        标记.SetActive(false);
                        攻击状态 = false;
                        Data_主属性.状态机_状态 = "attack";
                        // Resetting the interval here keeps the outer condition false, so no new
                        // aim can start until it refills.
                        Data_主属性.攻击_间隔 = 0f;
                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                        var 子弹物体 = Instantiate(物体_子弹, 攻击位置, Quaternion.identity);
                        var 子弹主属性 = 子弹物体.GetComponent<Data_子弹主属性>();
                        子弹 = 子弹物体;
                        子弹主属性.判断_阵营 = Data_主属性.判断_阵营;
                        // The projectile lives 10 seconds, moves slowly in the facing direction
                        // and carries damage already multiplied by the damage modifier.
                        子弹主属性.生命周期 = 10f;
                        子弹主属性.攻击_伤害值 = Data_主属性.攻击_伤害值 * Data_主属性.属性修正_伤害值;
                        子弹主属性.生命值_上限值 = 1f;
                        子弹主属性.生命值_当前值 = 1f;
                        子弹主属性.移动_方向 = new Vector2(Data_主属性.判断_当前方向, 0f);
                        子弹主属性.移动_移动速度 = 0.75f;
                        子弹主属性.碰撞_碰撞箱上位置 = 子弹主属性.transform.position.x;
                        子弹主属性.transform.localScale = new Vector3(
                            Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸,
                            Data_主属性.属性修正_尺寸,
                            Data_主属性.属性修正_尺寸);
                    }
                    else
                    {
                        标记.SetActive(false);
                        攻击状态 = false;
                        Data_主属性.状态机_状态 = "stand";
                    }
                }
            }
        }

        _ = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;

        // Both timers scale with global, attack and game speed. At a product of 1, an interval
        // limit of 2 refills in 2 seconds.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.属性修正_全局速度 *
                                     Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;

        if (攻击间隔2 < 攻击间隔_上限2)
            攻击间隔2 += Time.deltaTime * Data_主属性.属性修正_全局速度 * 
                        Data_主属性.属性修正_攻击速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;

        if (攻击间隔2 >= 攻击间隔_上限2)
        {
            // The burn fires once per full 攻击间隔2 cycle in any state, including while aiming.
            攻击间隔2 = 0f;
            var 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);
            for (var i = 0; i < 单位集.Count; i++)
                if (单位集[i] != null && 判断_目标判断_范围伤害(单位集[i]))
                {
                    输出.输出_伤害(gameObject, 单位集[i].gameObject, 20f, 伤害_攻击类型.元素, 伤害_属性类型.火焰, 伤害_弹药类型.范围伤害,
                        true);
                    输出.输出_状态(单位集[i].gameObject, "受伤", 0.1f);
                }
        }

        switch (Data_主属性.状态机_状态)
        {
            // stand and cd only track whether the interval is full. redy is not handled here, so
            // aiming lasts until the mouse is released.
            case "stand":
            {
                if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限) break;
                Data_主属性.状态机_状态 = "cd";
                break;
            }
            case "cd":
            {
                if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限) Data_主属性.状态机_状态 = "stand";

                break;
            }
            case "attack":
            {
                if (Data_主属性.特征_无法攻击)
                {
                    // Clearing 状态机_当前动画 forces the stand clip to fade in again on the next
                    // animation update.
                    状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "stand";
                }

                if (子弹 == null)
                {
                    状态机_当前动画 = "";
                    Data_主属性.状态机_状态 = "stand";
                }

                break;
            }
            case "death":
                break;
        }
    }

    private void 响应_事件响应(string type, EventObject obj)
    {
        var name = obj.name;
        // Only the "DEATH" frame event has an effect: it destroys the object.
        if (name != "ATTACK" && name == "DEATH") Destroy(gameObject);
    }
}
