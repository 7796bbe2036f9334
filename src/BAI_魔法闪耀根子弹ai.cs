/*
 * Follows the same per-step flow as a straight bullet: place and sort the armature, move while
 * alive, stretch the trigger box over the path, play the death animation once and destroy the
 * object on the DEATH frame event. Its hit rules differ. A hit costs the bullet life only when the
 * target's life is still above 生命值_临界值 after the damage call, so it passes through units left at
 * or below that value. With the PlayerPrefs key 开关实验模式 set to 1, it starts slower with 8 life,
 * loses extra life and damage per hit, and is removed by shielded targets.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_魔法闪耀根子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;

    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    // 命中
    public bool 命中;

    // 初始化
    private void Start()
    {
        // 动画
        Data_主属性.Data_Arm.animation.Play("zd_stand");

        // 更新
        FixedUpdate();

        // 游戏事件响应
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);

        // Runs after the FixedUpdate call above, so that first step still moves at the unmodified
        // speed. Later steps use 40% of it.
        if (PlayerPrefs.GetInt("开关实验模式") == 1)
        {
            Data_主属性.移动_移动速度 *= 0.4f;
            Data_主属性.生命值_上限值 = 8;
            Data_主属性.生命值_当前值 = 8;
        }
    }

    // 游戏固定循环
    private void FixedUpdate()
    {
        // 画面位置
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // 画面排序
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;

        // 本体移动
        if (Data_主属性.生命值_当前值 > 0) transform.Translate(Data_主属性.移动_方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, Space.World);

        // 伸长碰撞箱
        float 补救x = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(补救x + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-补救x / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;

        // 命中判断
        if (Data_主属性.生命值_当前值 <= 0)
        {
            if (!命中)
            {
                命中 = true;
                Data_主属性.Data_Arm.animation.Play("zd_death");
                Data_主属性.Data_Arm.animation.timeScale = 1;
            }
        }
    }

    // 碰撞开始
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // 子弹存活
        if (Data_主属性.生命值_当前值 > 0)
        {
            Data_单位主属性 触发目标 = collision.GetComponent<Data_单位主属性>();
            if (触发目标 != null)
            {
                if (判断_目标判断(触发目标))
                {
                    输出.输出_伤害(gameObject, 触发目标.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.元素, 伤害_属性类型.魔法, 伤害_弹药类型.直线弹药);
                    输出.输出_状态(触发目标.gameObject, "受伤", 0.1f);
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);

                    // Checked after 输出_伤害, so the comparison sees the target's life as it stands
                    // when that call returns.
                    if (触发目标.生命值_当前值 > 触发目标.生命值_临界值)
                    {
                        Data_主属性.生命值_当前值 -= 1;
                    }

                    // In 开关实验模式, a target that survives costs one more life point, so such a
                    // bullet can lose 2 per hit.
                    if (触发目标.生命值_当前值 > 0 && PlayerPrefs.GetInt("开关实验模式") == 1)
                    {
                        Data_主属性.生命值_当前值 -= 1;
                        // The int form of Random.Range excludes 101, so each such hit removes 75
                        // to 100 damage. A bullet dealing 300 drops to 200–225 after one hit.
                        Data_主属性.攻击_伤害值 -= Random.Range(75, 101);
                    }
                    if (PlayerPrefs.GetInt("开关实验模式") == 1)
                    {
                        if (触发目标.标签 == "Z科技堡垒机器人护盾" || 触发目标.状态_Z护盾 > 0)
                        {
                            // Shielded targets end the bullet at once, skipping the death
                            // animation.
                            Destroy(gameObject);
                        }
                    }
                }
            }
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0) return false;
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;
        if (data.特性_无法被子弹检测) return false;
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空) return false;
        return true;
    }

    // 事件响应
    private void 响应_事件响应(string type, EventObject obj)
    {
        if (obj.name == "DEATH") Destroy(gameObject);
    }

}
