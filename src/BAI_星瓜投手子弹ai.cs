/*
 * Drives a lobbed projectile. Each physics step moves its height under a fixed gravity, spins and
 * moves its sprite, and stretches its trigger box across the distance just travelled. A target is
 * claimed in OnTriggerEnter2D and kept only while it still passes the checks. The bullet dies by
 * zeroing its own health, either on a hit or on reaching the ground. The step after death deals
 * full damage to the target and 40% to nearby units in adjacent rows, unless a throw-blocking unit
 * stopped it, then plays the death animation. That animation's DEATH frame event spawns five
 * splash bullets and destroys this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

//弹道ai，决定弹道的移动逻辑，也存储了伤害值和范围等信息
public class BAI_星瓜投手子弹ai : MonoBehaviour
{
    /// <summary>
    /// Set once the descent reaches 0.3 height, so the collider reset below happens only one time.
    /// </summary>
    public bool 重判定;
    //属性
    public Data_子弹主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    /// <summary>
    /// Latches the death handling so that damage, sound and the death animation run in only one
    /// step.
    /// </summary>
    public bool 命中;
    /// <summary>
    /// Set when the claimed target carries the throw-block trait; it cancels the row splash.
    /// </summary>
    public bool 投掷阻挡;
    /// <summary>
    /// Prefab spawned five times by the DEATH frame event; it must carry a Data_子弹主属性 component.
    /// </summary>
    public GameObject 溅射子弹;
    // Start is called before the first frame update
    void Start()
    {
        Data_主属性.Data_Arm.animation.Play("zd_stand");
        // Runs one step straight away so sprite height, draw order and trigger box are set before
        // the first rendered frame; this also advances the motion once.
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);
    }

    private void FixedUpdate()
    {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Units lower on screen draw in front: y = 2 gives order -100, and y = 0 gives 100.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;
        if (Data_主属性.生命值_当前值 > 0)
        {
            // Ballistic step: height rises by the vertical speed. Gravity of 60 per second, scaled
            // by game speed and the speed multiplier, then lowers that speed until it turns
            // negative and the bullet falls.
            Data_主属性.判断_高度 += Data_主属性.移动_高度速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Data_主属性.判断_速度倍率;
            Data_主属性.移动_高度速度 -= 60 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 * Data_主属性.判断_速度倍率;
            if (Data_主属性.判断_当前目标 != null)
            {
                // A claimed target is re-checked every step, since height and position change.
                // Once it overlaps, the bullet is killed here and damage is dealt further down in
                // this same call.
                if (判断_目标判断_碰撞(Data_主属性.判断_当前目标))
                {
                    Data_主属性.生命值_当前值 = 0;
                }
                else if (!判断_目标判断_存活(Data_主属性.判断_当前目标))
                {
                    // Releases a target that died, changed side or became undetectable, so
                    // OnTriggerEnter2D can claim another one.
                    Data_主属性.判断_当前目标 = null;
                }
            }
            if (!重判定 && Data_主属性.判断_高度 <= 0.3f)//此弹道为先上抛再下落，上抛时没有碰撞体积，所以先关闭重启再触发碰撞体积
            {
                重判定 = true;
                // Toggling the collider makes the physics engine report enter events again for
                // units already inside it, which could not pass the height check while the bullet
                // was high. Because of the else, the ground check waits one more step.
                Data_主属性.Data_Col.enabled = false;
                Data_主属性.Data_Col.enabled = true;
            }
            else if (Data_主属性.判断_高度 <= 0)//检测到高度为0，直接进入死亡状态
            {
                Data_主属性.判断_高度 = 0f;
                Data_主属性.生命值_当前值 = 0;

            }
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, -1) * Data_主属性.判断_当前方向 * 600 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);//子弹旋转
            transform.Translate(Data_主属性.移动_方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);//子弹移动
        }
        // Swept box: the trigger spans from last step's x to the current x, plus its thickness, so
        // a fast bullet cannot skip a thin unit. Example: last x 2.0, now 2.4, thickness 0.2 gives
        // width 0.6 and offset -0.2.
        float 尺寸 = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(尺寸 + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);//子弹碰撞箱移动和尺寸修改
        Data_主属性.Data_Col.offset = new Vector2(-尺寸 / 2f, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;
        // Here health is only zeroed and the object is not destroyed; destruction waits for the
        // death animation event.
        if (Data_主属性.生命值_当前值 <= 0 && !命中)
        {
            命中 = true;
            Data_主属性.Data_Arm.animation.Play("zd_death");
            输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);

            // Full damage applies only if the target still passes the hit check at this moment.
            if (Data_主属性.判断_当前目标 != null && 判断_目标判断_碰撞(Data_主属性.判断_当前目标))
            {
                if(Data_主属性.判断_当前目标.特性_投掷阻挡)
                {
                    投掷阻挡 = true;
                }
                bool 穿透 = false;
                // For front-only armour the hit is marked as penetrating, and the armour receives
                // its own damage call before the unit damage.
                if (Data_主属性.判断_当前目标.防具_特性_仅前端保护)//只前置防御
                {
                    穿透 = true;
                    输出.输出_防具伤害(gameObject, Data_主属性.判断_当前目标.gameObject,
                    Data_主属性.攻击_伤害值, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.投掷弹药);//穿透伤害
                }
                输出.输出_伤害(gameObject, Data_主属性.判断_当前目标.gameObject,
                    Data_主属性.攻击_伤害值, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.投掷弹药, 穿透);//未穿透伤害
                输出.输出_状态(Data_主属性.判断_当前目标.gameObject, "受伤", 0.1f);//受击动画
            }         

            if(!投掷阻挡)//若存在对目标成功执行的投掷阻挡，那么这个子弹被阻挡，基本上穿不过去了
            {
                //溅射
                List<Data_单位主属性> 范围受击 = new List<Data_单位主属性>();
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)//为了逻辑清晰，不直接循环范围集，而是按特定范围组件重新构建数组，初始为附近三行构成的集
                {
                    范围受击.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null)
                {
                    范围受击.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
                {
                    范围受击.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
                }
                // Units are visited in the order the rows were added (行, 行+1, 行-1); a row that
                // returns null is skipped.
                for (int i = 0; i < 范围受击.Count; i++)//循环1：从单位集转换数组
                {
                    if (范围受击[i] != null && 判断_目标判断(范围受击[i]))//判断是否为溅射受害者，不含溅射尝试的目标
                    {
                        bool 穿透 = false;
                        if (范围受击[i].防具_特性_仅前端保护)//只前置防御
                        {
                            穿透 = true;
                            // Splash damage is 0.4 of 攻击_伤害值, so a value of 50 gives 20 to the
                            // armour and to the unit alike.
                            输出.输出_防具伤害(gameObject, 范围受击[i].gameObject,
                            Data_主属性.攻击_伤害值 * 0.4f, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害);//穿透伤害
                        }
                        输出.输出_伤害(gameObject, 范围受击[i].gameObject,
                            Data_主属性.攻击_伤害值 * 0.4f, 伤害_攻击类型.钝伤, 伤害_属性类型.物理, 伤害_弹药类型.范围伤害, 穿透);//目标未穿透伤害，伤害修改为40%
                        输出.输出_状态(范围受击[i].gameObject, "受伤", 0.1f);//受击动画

                        // A throw-blocking unit absorbs the rest of the splash: units later in the
                        // list are not hit, though earlier ones already were.
                        if(范围受击[i].特性_投掷阻挡)
                        {
                            break;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Looser than 判断_目标判断_碰撞, with no height or distance test; it only decides whether a claimed
    /// target is still worth keeping.
    /// </summary>
    private bool 判断_目标判断_存活(Data_单位主属性 data)//判断单位是否符合限制地形条件（可以攻击地面、可以攻击飞行）
    {
        if (!(data.生命值_当前值 > 0))
        { 
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)//非敌阵营
        {
            return false;
        }
        if (data.特性_无法被子弹检测)
        {
            return false;
        }
        if (!(data.判断_碰撞类型 == 单位_碰撞类型.常规地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空||
            data.判断_碰撞类型 == 单位_碰撞类型.飞行 || data.判断_碰撞类型 == 单位_碰撞类型.低矮 || data.判断_碰撞类型 == 单位_碰撞类型.伏地))
        {
            return false;
        }
        return true;
    }
    private bool 判断_目标判断_碰撞(Data_单位主属性 data)//判断单位是否符合限制地形条件（可以攻击地面、可以攻击飞行）
    {
        if (!(data.生命值_当前值 > 0))
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)//非敌阵营
        {
            return false;
        }
        // The height window runs from the unit's base to its scaled body top plus 1. A unit at 0
        // with height 2 and size factor 1 accepts bullet heights from 0 to 3.
        if (!(Data_主属性.判断_高度 >= data.判断_高度 && Data_主属性.判断_高度 <= data.判断_高度 + data.判断_身高 * data.属性修正_尺寸 + 1f))//高度比对
        {
            return false;
        }
        if (data.特性_无法被子弹检测)
        {
            return false;
        }
        if (!(data.判断_碰撞类型 == 单位_碰撞类型.常规地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空 ||
            data.判断_碰撞类型 == 单位_碰撞类型.飞行 || data.判断_碰撞类型 == 单位_碰撞类型.低矮 || data.判断_碰撞类型 == 单位_碰撞类型.伏地))
        {
            return false;
        }
        // Horizontal gap minus the unit's thickness must be at most 1.5: a gap of 2 with thickness
        // 0.6 gives 1.4 and passes.
        if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <= 1.5f))//距离符合伤害距离条件，防止判断框厚度超出范围
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Splash test: same side, detection and collision-type rules, but no height test, a wider 2.5
    /// reach and at most one row away.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)//判断单位在溅射范围内
    {
        if (!(data.生命值_当前值 > 0 && data != Data_主属性.判断_当前目标))//当前目标会单独计算不重复计算，这里影响范围只有0.4
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)//非敌阵营
        {
            return false;
        }
        if (data.特性_无法被子弹检测)
        {
            return false;
        }
        if (!(data.判断_碰撞类型 == 单位_碰撞类型.常规地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空 ||
            data.判断_碰撞类型 == 单位_碰撞类型.飞行 || data.判断_碰撞类型 == 单位_碰撞类型.低矮 || data.判断_碰撞类型 == 单位_碰撞类型.伏地))
        {
            return false;
        }
        // A gap of 3 with thickness 0.4 gives 2.6 and fails the reach test.
        if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 <= 2.5f) ||
            Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1)//距离符合伤害距离条件，判断行在范围内
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Only a living bullet claims a target; setting health to 0 hands the damage to the next
    /// FixedUpdate.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data_主属性.生命值_当前值 > 0)
        {
            Data_单位主属性 单位属性值 = collision.GetComponent<Data_单位主属性>();
            if (单位属性值 != null)
            {
                if (Data_主属性.判断_当前目标 == null || 单位属性值.特性_投掷阻挡)//若已经存在碰撞则不能被切换至更下一个目标，除非切换者携带投掷阻挡
                {
                    if (判断_目标判断_碰撞(单位属性值))
                    {
                        Data_主属性.判断_当前目标 = 单位属性值;
                        if(单位属性值.特性_投掷阻挡)
                        {
                            投掷阻挡 = true;
                        }
                        // With health at 0, the first check fails for any later enter event, so
                        // the claimed target can no longer be replaced.
                        Data_主属性.生命值_当前值 = 0;
                    }
                }
            }
        }
    }
    private void 响应_事件响应(string type, DragonBones.EventObject obj)//龙骨动画事件相应
    {
        if (obj.name == "DEATH")//死亡动画帧事件
        {
            //造成溅射的五条子弹
            Data_子弹主属性 新子弹4 = Instantiate(溅射子弹, transform.position + new Vector3(0, 0, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();
            // Each splash bullet copies side, row and facing, and gets fixed damage 40, speed 11,
            // height 1.2, health 10 and lifetime 3. The five differ only in spawn offset and
            // direction.
            新子弹4.判断_阵营 = Data_主属性.判断_阵营;
            新子弹4.攻击_伤害值 = 40;
            新子弹4.判断_行 = Data_主属性.判断_行;
            新子弹4.生命值_上限值 = 10;
            新子弹4.生命值_当前值 = 10;
            新子弹4.移动_方向 = new Vector2(-1, 0);
            新子弹4.移动_移动速度 = 11;
            新子弹4.判断_高度 = 1.2f;
            新子弹4.判断_当前方向 = Data_主属性.判断_当前方向;
            新子弹4.生命周期 = 3;
            // The swept box starts from the spawn x, so its first step spans only the distance
            // moved.
            新子弹4.碰撞_碰撞箱上位置 = 新子弹4.transform.position.x;
            // Mirrors the sprite by this bullet's facing.
            新子弹4.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * 1, 1, 1);


            Data_子弹主属性 新子弹5 = Instantiate(溅射子弹, transform.position + new Vector3(0, 0, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();
            新子弹5.判断_阵营 = Data_主属性.判断_阵营;
            新子弹5.攻击_伤害值 = 40;
            新子弹5.判断_行 = Data_主属性.判断_行;
            新子弹5.生命值_上限值 = 10;
            新子弹5.生命值_当前值 = 10;
            新子弹5.移动_方向 = new Vector2(1, 0);
            新子弹5.移动_移动速度 = 11;
            新子弹5.判断_高度 = 1.2f;
            新子弹5.判断_当前方向 = Data_主属性.判断_当前方向;
            新子弹5.生命周期 = 3;
            新子弹5.碰撞_碰撞箱上位置 = 新子弹5.transform.position.x;
            新子弹5.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * 1, 1, 1);

            Data_子弹主属性 新子弹6 = Instantiate(溅射子弹, transform.position + new Vector3(1, -1, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();
            新子弹6.判断_阵营 = Data_主属性.判断_阵营;
            新子弹6.攻击_伤害值 = 40;
            新子弹6.判断_行 = Data_主属性.判断_行;
            新子弹6.生命值_上限值 = 10;
            新子弹6.生命值_当前值 = 10;
            新子弹6.移动_方向 = new Vector2(-1, -1);
            新子弹6.移动_移动速度 = 11;
            新子弹6.判断_高度 = 1.2f;
            新子弹6.判断_当前方向 = Data_主属性.判断_当前方向;
            新子弹6.生命周期 = 3;
            新子弹6.碰撞_碰撞箱上位置 = 新子弹6.transform.position.x;
            新子弹6.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * 1, 1, 1);

            Data_子弹主属性 新子弹7 = Instantiate(溅射子弹, transform.position + new Vector3(-1, -1, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();
            新子弹7.判断_阵营 = Data_主属性.判断_阵营;
            新子弹7.攻击_伤害值 = 40;
            新子弹7.判断_行 = Data_主属性.判断_行;
            新子弹7.生命值_上限值 = 10;
            新子弹7.生命值_当前值 = 10;
            新子弹7.移动_方向 = new Vector2(1, 1);
            新子弹7.移动_移动速度 = 11;
            新子弹7.判断_高度 = 1.2f;
            新子弹7.判断_当前方向 = Data_主属性.判断_当前方向;
            新子弹7.生命周期 = 3;
            新子弹7.碰撞_碰撞箱上位置 = 新子弹7.transform.position.x;
            新子弹7.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * 1, 1, 1);
            // Destroy is deferred to the end of the frame, so the spawn below still runs at this
            // object's position.
            Destroy(gameObject);

            Data_子弹主属性 新子弹8 = Instantiate(溅射子弹, transform.position + new Vector3(-1, -1, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();
            新子弹8.判断_阵营 = Data_主属性.判断_阵营;
            新子弹8.攻击_伤害值 = 40;
            新子弹8.判断_行 = Data_主属性.判断_行;
            新子弹8.生命值_上限值 = 10;
            新子弹8.生命值_当前值 = 10;
            新子弹8.移动_方向 = new Vector2(-1, 1);
            新子弹8.移动_移动速度 = 11;
            新子弹8.判断_高度 = 1.2f;
            新子弹8.判断_当前方向 = Data_主属性.判断_当前方向;
            新子弹8.生命周期 = 3;
            新子弹8.碰撞_碰撞箱上位置 = 新子弹8.transform.position.x;
            新子弹8.transform.localScale = new Vector3(Data_主属性.判断_当前方向 * 1, 1, 1);
            Destroy(gameObject);
        }
    }
}
