/*
 * Drives one unit each frame. It destroys the object once health reaches zero, mirrors facing and
 * size onto the shared 单位主属性 data, restarts the DragonBones clip when the state string changes,
 * and sets draw order from screen height. Healing happens only on the armature's "ATTACK" frame
 * event. That event restores 1000 health, capped at the maximum, and adds 3 to 状态_灵魂充盈 for each
 * qualifying unit in the row. A "DEATH" frame event removes the object.
 */
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_灵魂豆ai : MonoBehaviour
{
    public Data_单位主属性 Data_主属性;
    public string 状态机_当前动画;

    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    private void Start()
    {
        Data_主属性.状态机_状态 = "stand";
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);
        // Runs one frame of logic immediately so scale, animation and sorting are set before the
        // first render.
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
        // Lower units draw in front: y = 1.5 gives -150 + 10 = -140, and y = -2 gives 210. The +10
        // puts this unit above a unit at the same y whose order has no offset.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100f) + 10;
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
            // The clip name is the state plus "0", so "stand" plays "stand0". FadeIn runs only on
            // a change, so the clip is not restarted every frame.
            int 动画次序 = 0;
            Data_主属性.Data_Arm.animation
                .FadeIn(状态机_当前动画 + 动画次序,
                    -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }

        if (Data_主属性.状态机_状态 == "stand")
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 *
                                                       Data_主属性.属性修正_移动速度 *
                                                       Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 *
                                                       Random.Range(0.8f, 1.2f);
    }

    private void 行动_状态机()
    {
        _ = Data_主属性.状态机_状态;
        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
        var 状态机_状态 = Data_主属性.状态机_状态;
        if (状态机_状态 != "stand")
        {
            _ = 状态机_状态 == "death";
        }
    }

    public bool 判断_目标判断(Data_单位主属性 data)
    {
        if (!(data.生命值_当前值 > 0f)) return false;
        // Targets are living units of the same camp that are flagged 种族_幽灵 and share this row.
        // Their distance minus 判断_厚度 must be within 攻击_范围 times size.
        if (Data_主属性.判断_阵营 != data.判断_阵营) return false;
        if (!data.种族_幽灵) return false;
        if (!(Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度 <=
              Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸) || data.判断_行 != Data_主属性.判断_行) return false;

        return true;
    }

    private void 响应_事件响应(string type, EventObject obj)
    {
        var name = obj.name;
        if (name != "ATTACK")
        {
            if (!(name == "DEATH")) return;
        }
        else
        {
            输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
            var 临时目标集 = new List<Data_单位主属性>();
            if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                临时目标集.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));

            for (var i = 0; i < 临时目标集.Count; i++)
                if (临时目标集[i] != null && 判断_目标判断(临时目标集[i]))
                {
                    临时目标集[i].生命值_当前值 += 1000f;
                    if (临时目标集[i].生命值_当前值 > 临时目标集[i].生命值_上限值)
                        临时目标集[i].生命值_当前值 = 临时目标集[i].生命值_上限值;

                    临时目标集[i].状态_灵魂充盈 += 3f;
                }

            return;
        }

        Destroy(gameObject);
    }
}
