/*
 * Drives one enemy unit. Each frame, Update checks health, runs a string-keyed state machine over
 * "stand", "walk", "attack" and "death", and then syncs the DragonBones armature's animation,
 * facing, height and draw order. Target selection runs on a repeating timer started in Start. It
 * writes the nearest valid opponent into Data_主属性.判断_当前目标, which the state machine reads and
 * clears once it stops qualifying. Armature frame events feed back in: attack frames play sounds
 * and push the unit back, walk frames set 移动速率, and the death frame destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

public class AI_害羞鬼ai : MonoBehaviour
{
    
    #region 单位
    /// <summary>
    /// Holds every value this AI reads and writes, including health, state, target and modifiers;
    /// Start and each Update dereference it, so it must be assigned.
    /// </summary>
    public Data_单位主属性 Data_主属性;

    #endregion

    #region 掉落
    public GameObject 掉落物_胳膊;
    public GameObject 掉落物_头部;
    #endregion

    #region 音效

    /// <summary>
    /// Each list is indexed with Random.Range(0, Count), so a list that is empty when its sound
    /// plays throws an index error.
    /// </summary>
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_攻击障碍 = new List<AudioClip>();
    public List<AudioClip> 音效_吞噬 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();

    #endregion

    #region 动画

    /// <summary>
    /// Last state whose animation was faded in; comparing it to the current state makes the FadeIn
    /// run once per state change instead of every frame.
    /// </summary>
    public string 状态机_当前动画 = default;

    /// <summary>
    /// Set to 1 or 0.2 by the WALK1 and WALK2 frame events and reset to 0 outside walk, so walking
    /// speed pulses with the animation.
    /// </summary>
    public float 移动速率 = 0f;

    #endregion

    #region 系统

    private void Start()
    {
        //单位自检初始化
        var mannger = Mannger_游戏管理器.GetMannger;

        // The first scan is delayed by the manager's shared 检测_时间点, which is then advanced by one
        // frame's deltaTime and wrapped to 0 past 检测_时间上限, so units started in sequence scan at
        // staggered offsets.
        InvokeRepeating("行动_目标集判断",mannger.检测_时间点,mannger.检测_时间间隔);
        mannger.检测_时间点 += Time.deltaTime;
        if (mannger.检测_时间点 > mannger.检测_时间上限)
        {
            mannger.检测_时间点 = 0;
        }

        
        //单位基础初始化
        Data_主属性.状态机_状态 = "stand";

        //事件初始化
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);

        // Called directly so state, animation and sort order are set before the first rendered
        // frame.
        Update();

    }

    private void Update()
    {
        // Health runs first so a death state wins this frame; the state machine runs before the
        // animation step so the animation matches the new state.
        行动_生命值检测();

        行动_状态机();

        行动_动画更新();

        行动_层更新();

    }

    #endregion

    private void 行动_生命值检测()
    {
        if (Data_主属性.生命值_当前值 <= 0)
        {
            Data_主属性.状态机_状态 = "death";
            // A value of 3 blocks both per-frame damage and ATTACK-event effects, which require it
            // to be below 2.
            Data_主属性.生命值_临界状态 = 3;
        }

    }

    private void 行动_层更新()
    {
        // Sort order falls as y rises. For example, y=1.5 gives -150 and y=-2 gives 200, so units
        // lower on screen draw on top.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y *-100);
    }

    private void 行动_动画更新()
    {

        Data_主属性.判断_当前方向 = Data_主属性.判断_前进方向;
            // The sign of the x scale follows facing, so a direction of -1 mirrors the armature.
            Data_主属性.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * Data_主属性.属性修正_尺寸, Data_主属性.属性修正_尺寸,
            Data_主属性.属性修正_尺寸);


        Data_主属性.Data_Arm.transform.localPosition = new Vector3(0,Data_主属性.判断_高度);

        if (Data_主属性.状态机_状态 != 状态机_当前动画) //一次性
        {
            状态机_当前动画 = Data_主属性.状态机_状态;

            // The animation name is the state plus "0", e.g. "walk0"; SameLayerAndGroup fades out
            // the previous clip.
            Data_主属性.Data_Arm.animation.FadeIn(状态机_当前动画 + 0, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);

        }

        if (Data_主属性.状态机_状态 == "stand")
        {
            // The random 0.8–1.2 factor is rolled again every frame, so playback speed jitters
            // around the scaled rate.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 *
                                                           Data_主属性.属性修正_移动速度 *
                                                           Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);


        }

        if (Data_主属性.状态机_状态 == "attack")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 *
                                                       Data_主属性.属性修正_攻击速度 *
                                                       Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);

        }

        if (Data_主属性.状态机_状态 == "death")
        {
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.属性修正_全局速度 *
                                                       Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
        }

        Vector3 mousePos = Input.mousePosition;
        mousePos.z = 0;
        Camera.main.ScreenToWorldPoint(mousePos);
        // Only while 移动_移动速度 is not positive, and the cursor's world x is past -9. The unit then
        // sits 3 units right of the cursor and loses one health per second of game time; its row
        // is set by the row it enters.
        if (Camera.main.ScreenToWorldPoint(mousePos).x > -9 && Data_主属性.移动_移动速度 <= 0)
        {
            transform.position = new Vector3(Camera.main.ScreenToWorldPoint(mousePos).x + 3,
                Camera.main.ScreenToWorldPoint(mousePos).y, 0);
            Data_主属性.生命值_当前值 -= Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;
        }


    }

    private void 行动_状态机()
    {

        
        // A dead or no-longer-valid target is dropped before transitions, letting the unit return
        // to walking.
        if (Data_主属性.判断_当前目标 != null)
        {
            //失效
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }


        }

        // Transitions test this captured state. A stand unit that switches to attack is still seen
        // as "stand" by the movement check, but 状态改变_移动 needs a null target, so both never fire.
        string 当前状态 = Data_主属性.状态机_状态;

        if( Data_主属性.特征_无法攻击== false)
        {
            if (当前状态 == "stand" || 当前状态 == "walk")
            {
                状态改变_攻击();
            }

        }


        if (Data_主属性.特征_无法移动 == false)
        {

            if (当前状态  == "stand" )
            {
                状态改变_移动();
            }

        }





        if (当前状态 != "walk")
        {
            // Zeroing here means re-entering walk stays still until the next WALK frame event.
            移动速率 = 0;
        }





        switch (Data_主属性.状态机_状态)
        {

            case "stand":

                break;

            case "walk":

                    if (Data_主属性.特征_无法移动)
                    {
                        Data_主属性.状态机_状态 = "stand";
                        break;
                    }

                    if (Data_主属性.特征_无法攻击 && Data_主属性.判断_当前目标 != null)
                    {
                        Data_主属性.状态机_状态 = "stand";
                        break;
                    }

                // World-space move along facing; while 移动速率 is 0 the product is 0 and the unit
                // does not move.
                transform.Translate(new Vector2(Data_主属性.判断_当前方向, 0) * Data_主属性.移动_移动速度 *
                                                    移动速率 * Data_主属性.属性修正_移动速度 *
                                                    Data_主属性.属性修正_全局速度 * Time.deltaTime *
                                                    Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, Space.World);

                break;

            case "attack":

                if (Data_主属性.特征_无法攻击)
                {
                    Data_主属性.状态机_状态 = "stand";
                    break;
                }

                if (Data_主属性.判断_当前目标 != null)
                {

                    if (Data_主属性.生命值_临界状态 < 2)
                    {
                        // Damage is a per-second rate scaled by deltaTime and applied every
                        // attacking frame, not only on ATTACK events.
                        输出.输出_伤害(gameObject, Data_主属性.判断_当前目标.gameObject,
                            (Data_主属性.攻击_伤害值) * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 *
                            Data_主属性.属性修正_全局速度 * Data_主属性.属性修正_攻击速度 * Data_主属性.属性修正_伤害值,
                            伤害_攻击类型.切割, 伤害_属性类型.物理, 伤害_弹药类型.啃食近战);
                        if (Data_主属性.判断_当前目标.生命值_当前值 <= 0)
                        {
                           // Can repeat on following frames until the next state-machine pass
                           // clears the dead target.
                           输出.输出_音效(音效_吞噬[Random.Range(0, 音效_吞噬.Count)]); 
                        }
                        
                    }

                }
                else
                {

                    Data_主属性.状态机_状态 = "stand";
                }




                break;

            case "death":



                break;
        }


    }

    /// <summary>
    /// Invoked on the repeating timer; row 0 skips scanning. A later candidate replaces the target
    /// only if strictly nearer, so the loop ends holding the nearest one.
    /// </summary>
    private void 行动_目标集判断()
    {

            if (Data_主属性.判断_行 != 0)
            {

                List<Data_单位主属性> 单位集 = Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行);

                for (int i = 0; i < 单位集.Count; i++)
                {



                    if (单位集[i] != null)
                    {
                        if (判断_目标判断(单位集[i]))
                        {
                            Data_主属性.判断_当前目标 = 单位集[i];
                        }

                    }




                }

            }


            
        

    }

    private void 状态改变_攻击()
    {

        
        if (Data_主属性.判断_当前目标 != null)
        {
            Data_主属性.状态机_状态 = "attack";
        }

    }

    private void 状态改变_移动()
    {


        if ( Data_主属性.判断_当前目标 == null)
        {
            Data_主属性.状态机_状态 = "walk";
        }


    }

    /// <summary>
    /// A candidate must be alive, in another camp, detectable, of ground, low or low-air type, in
    /// front, in the same row, within range scaled by size, and nearer than the current target. For
    /// example, facing right at x=5, a target at 4.8 with thickness 0.3 passes the front test,
    /// since 4.8 ≥ 4.7.
    /// </summary>
    private bool 判断_目标判断( Data_单位主属性 data)
    {

        if (data.生命值_当前值 <= 0)
        {
            return false;
        }

        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }

        if (data.特性_无法被单位检测)
        {
            return false;
        }

        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && 
            data.判断_碰撞类型 != 单位_碰撞类型.低矮 && 
            data.判断_碰撞类型 != 单位_碰撞类型.低空 
        )
        {
            return false;
        }

        if (Data_主属性.判断_当前方向 > 0)
        {
            if (data.transform.position.x < transform.position.x - data.判断_厚度)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x > transform.position.x + data.判断_厚度)
            {
                return false;

            }

        }

        if ((Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度) >
                Data_主属性.攻击_范围 * Data_主属性.属性修正_尺寸 || 
                 data.判断_行 != Data_主属性.判断_行 
                )
        {
            return false;
        }
        
        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标)
            {

                // Both sides use edge distance (centre distance minus thickness); a tie keeps the
                // current target.
                if ((Vector2.Distance(transform.position, data.transform.position) - data.判断_厚度) >=
                    (Vector2.Distance(transform.position, Data_主属性.判断_当前目标.transform.position)) - Data_主属性.判断_当前目标.判断_厚度)
                {
                    return false;

                }

            }


        }



        return true;
    }

    /// <summary>
    /// Handles DragonBones frame events by name.
    /// </summary>
    private void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {

            case "ATTACK":

                if (Data_主属性.判断_当前目标 != null && Data_主属性.生命值_临界状态 < 2)
                {

                    if (Data_主属性.判断_当前目标.判断_障碍物)
                    {
                        输出.输出_音效(音效_攻击障碍[Random.Range(0, 音效_攻击障碍.Count)]); 

                    }
                    else
                    {
                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    }
                   

                    输出.输出_状态(Data_主属性.判断_当前目标.gameObject, "受伤", 0.1f);

                    // Each hit raises 移动_移动速度 by deltaTime × game speed / 3 and shifts the unit
                    // left by the whole accumulated value, so pushback grows with every hit. Once
                    // the value is positive, the cursor-following block stops applying.
                    Data_主属性.移动_移动速度 += Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度/3;
                    transform.position -= new Vector3(Data_主属性.移动_移动速度,0,0);
                }

                break;

            case "DEATH_SOUND":

                输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);

                break;

            case "DEATH":

                // Destroying the object also stops the repeating target scan.
                Destroy(this.gameObject);

                break;

            case "WALK1":

                移动速率 = 1;

                break;

            case "WALK2":

                移动速率 = 0.2f;

                break;
        }
    }

}
