/*
 * Controls an object with no attack. On spawn it rolls 种类 as 1, 2 or 3 and sets display index 1 on
 * that many 灯 slots. It swaps its body display by remaining health, and at zero health it spawns a
 * prefab chosen by 种类 and destroys itself. Update runs the health and display check before the
 * animation update. A 啃食近战 hit, recorded by 事件响应_伤害 in 受伤, then overrides the animation speed and
 * freezes it.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;

public class AI_罐子ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;

    public string 状态机_当前动画;

    public List<AudioClip> 音效_破碎 = new List<AudioClip>();

    public float 受伤;

    public int 种类;

    void Start()
    {

        Data_主属性.状态机_状态 = "stand";
        // Integer Random.Range excludes its upper bound, so this gives 1, 2 or 3.
        种类 = Random.Range(1, 4);
        
        Update();
    }

    void Update()
    {
        行动_生命值检测();
        行动_动画更新();
        行动_层更新();
    }

    void 行动_生命值检测()
    {
        if (受伤 > 0)
        {
            受伤 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }

        // 种类 n sets display index 1 on n of the 灯 slots, in the order 灯1, 灯3, 灯2; the slots are
        // rewritten every frame.
        if (种类 == 1)
        {
            Data_主属性.Data_Arm.armature.GetSlot("灯1").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("灯3").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("灯2").displayIndex = 0; 
        }
        if (种类 == 2)
        {
            Data_主属性.Data_Arm.armature.GetSlot("灯1").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("灯3").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("灯2").displayIndex = 0;
        }
        if (种类 >= 3)
        {
            Data_主属性.Data_Arm.armature.GetSlot("灯1").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("灯3").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("灯2").displayIndex = 1;
        }

        if (Data_主属性.生命值_临界状态 != 0)
        {
            // The body display follows thirds of the health above 生命值_临界值: with 上限 100 and 临界值 10
            // the bounds are 69.4 and 39.7, so health 50 shows index 1. 生命值_临界状态 limits the slot
            // writes to actual changes.
            if (Data_主属性.生命值_当前值 > (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.66f + Data_主属性.生命值_临界值)
            {
                Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 0;
                Data_主属性.生命值_临界状态 = 0;
            }
        }

        if (Data_主属性.生命值_临界状态 != 1)
        {
            if (Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.66f + Data_主属性.生命值_临界值 && Data_主属性.生命值_当前值 > (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.33f + Data_主属性.生命值_临界值)
            {
                Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 1;
                Data_主属性.生命值_临界状态 = 1;
            }
        }

        if (Data_主属性.生命值_临界状态 != 2)
        {
            if (Data_主属性.生命值_当前值 <= (Data_主属性.生命值_上限值 - Data_主属性.生命值_临界值) * 0.33f + Data_主属性.生命值_临界值)
            {
                Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 2;
                Data_主属性.生命值_临界状态 = 2;
            }
        }

        if (Data_主属性.生命值_当前值 <= 0)
        {
            if (种类 == 1)
            {
                // Spawned with faction 2, the jar's 前进方向 and health 0.
                Data_单位主属性 Data = Instantiate((GameObject)Resources.Load("Obj_随机_魔术师僵尸"), new Vector3(this.transform.position.x, this.transform.position.y, 0), Quaternion.identity).GetComponent<Data_单位主属性>();
                Data.判断_阵营 = 2;
                Data.判断_前进方向 = Data_主属性.判断_前进方向;
                Data.生命值_当前值 = 0;
            }
            if (种类 == 2)
            {
                GameObject 阳光 = Instantiate((GameObject)Resources.Load("Bt_阳光"), new Vector3(this.transform.position.x, this.transform.position.y, 0), Quaternion.identity);
                Data_阳光 阳光Data = 阳光.GetComponent<Data_阳光>();
                // Spawns a 150-value 阳光 for faction 1 that lands at the jar's own height, scaled
                // to 1.75× the jar's size.
                阳光Data.阳光值 = 150;
                阳光Data.阵营 = 1;
                阳光Data.Y落点 = this.transform.position.y;
                阳光Data.尺寸 = Data_主属性.属性修正_尺寸;
                阳光.transform.localScale = new Vector3(Data_主属性.属性修正_尺寸 * 1.75f, Data_主属性.属性修正_尺寸 * 1.75f, Data_主属性.属性修正_尺寸 * 1.75f);
            }
            if (种类 == 3)
            {
                Data_单位主属性 Data = Instantiate((GameObject)Resources.Load("Obj_樱桃炸弹"), new Vector3(this.transform.position.x, this.transform.position.y, 0), Quaternion.identity).GetComponent<Data_单位主属性>();
                Data.判断_阵营 = 4;
                Data.判断_前进方向 = Data_主属性.判断_前进方向;
                // Integer Random.Range gives a damage value from -10 to 1.
                Data.攻击_伤害值 = Random.Range(-10, 2);
            }
            输出.输出_音效(音效_破碎[Random.Range(0, 音效_破碎.Count)]);
            Destroy(gameObject);
        }
    }
    void 行动_层更新()
    {
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
        
    }

    void 行动_动画更新()
    {
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;

        Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        if (Data_主属性.状态机_状态 != 状态机_当前动画)
        {
            状态机_当前动画 = Data_主属性.状态机_状态;
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 0.ToString(), -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        if (Data_主属性.状态机_状态 == "stand")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_移动速度 * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }
        // Comes after the stand speed, so a pending 受伤 overrides that speed and holds the
        // animation still.
        if (受伤 > 0)
        {
            Data_主属性.Data_Arm.animation.timeScale = 0;
        }

    }

    /// <summary>
    /// Reads the fourth argument as 伤害_弹药类型. Only 啃食近战 hits start the 0.5 second 受伤 freeze, which
    /// counts down in scaled time.
    /// </summary>
    void 事件响应_伤害(object[] A)
    {
        if ((伤害_弹药类型)A[3] == 伤害_弹药类型.啃食近战)
        {
            受伤 = 0.5f;
        }
    }
}
