/*
 * Moves a projectile that keeps a fixed height while sliding sideways, and resolves its hit once
 * its health reaches zero. FixedUpdate moves it, stretches its box collider over the distance
 * covered since the last step, and checks the stored target. OnTriggerEnter2D picks a target and
 * zeroes health, and the next FixedUpdate deals full damage to that target and 40% splash to
 * nearby units. The death animation's DEATH frame event calls 响应_事件响应, which spawns five splash
 * bullets from 溅射子弹1 and destroys the object.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BAI_星瓜投手子弹溅射ai : MonoBehaviour
{
    public bool 重判定;
    public Data_子弹主属性 Data_主属性;
    /// <summary>
    /// Guards the hit resolution so damage, sound and the death animation happen once, even though
    /// health stays at zero afterwards.
    /// </summary>
    public bool 命中;
    /// <summary>
    /// When true, the row splash is skipped; it is set by a target with 特性_投掷阻挡 on trigger entry or
    /// at hit time.
    /// </summary>
    public bool 投掷阻挡;
    public GameObject 溅射子弹1;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    // Start is called before the first frame update
    void Start()
    {
        Data_主属性.Data_Arm.animation.Play("zd1_stand");
        // Runs one step at once so the armature height, draw order and collider match the data
        // before the first physics step.
        FixedUpdate();
        // The DEATH frame event of zd1_death, started on a hit, calls 响应_事件响应.
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    void FixedUpdate()
    {

        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Lower world y gives a higher sorting order; y = 2 gives -100 and y = -1 gives 200.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;



        // Height is never changed here, so within this class the flight ends only through contact
        // with a target.
        if (Data_主属性.生命值_当前值 > 0)
        {

            if (Data_主属性.判断_当前目标 != null)
            {
                // A stored target still in range ends the flight. One that is no longer alive,
                // hostile or hittable is dropped, so a trigger contact can pick a new one.
                if (判断_目标判断_碰撞(Data_主属性.判断_当前目标))
                {
                    Data_主属性.生命值_当前值 = 0;
                }
                else if (!判断_目标判断_存活(Data_主属性.判断_当前目标))
                {
                    Data_主属性.判断_当前目标 = null;
                }
            }

            // Spins the armature 600 degrees per second, with the sign of 判断_当前方向 choosing the
            // spin direction.
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * -Data_主属性.判断_当前方向 * 600.0f * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);
            transform.Translate(Data_主属性.移动_方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度);

        }

        // Stretches the box over the x distance moved since the last step so a fast bullet cannot
        // skip a unit. For example, moving 0.4 with thickness 0.2 gives width 0.6 and offset -0.2.
        float 补救x = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(补救x + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-补救x / 2f, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;


        if (Data_主属性.生命值_当前值 <= 0 && 命中 == false)
        {
            命中 = true;
            Data_主属性.Data_Arm.animation.Play("zd1_death");
            // 音效_攻击 must hold at least one clip; the index runs from 0 to Count - 1.
            输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);

            // Re-checks the target so that only one still in height and x range takes the full
            // hit.
            if (Data_主属性.判断_当前目标 != null && 判断_目标判断_碰撞(Data_主属性.判断_当前目标))
            {

                //投掷阻挡
                if (Data_主属性.判断_当前目标.特性_投掷阻挡)
                {
                    投掷阻挡 = true;
                }


                bool prot = false;
                // Front-only armour takes its own damage call, and prot passes that fact to 输出_伤害.
                if (Data_主属性.判断_当前目标.防具_特性_仅前端保护)
                {
                    prot = true;
                    输出.输出_防具伤害(gameObject, Data_主属性.判断_当前目标.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.刺穿, 伤害_属性类型.魔法, 伤害_弹药类型.投掷弹药);
                }
                输出.输出_伤害(gameObject, Data_主属性.判断_当前目标.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.刺穿, 伤害_属性类型.魔法, 伤害_弹药类型.投掷弹药, prot);

                输出.输出_状态(Data_主属性.判断_当前目标.gameObject, "受伤", 0.1f);


            }

            // Splash gathers the bullet's row, the row above and the row below, in that order.
            // Each accepted unit takes 40% of the base damage, so 100 becomes 40.
            if (!投掷阻挡)
            {
                List<Data_单位主属性> data = new List<Data_单位主属性>();
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行) != null)
                {
                    data.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1) != null)
                {
                    data.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 + 1));
                }
                if (Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1) != null)
                {
                    data.AddRange(Mannger_游戏管理器.GetMannger.单位集_获取(Data_主属性.判断_行 - 1));
                }
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i] != null && 判断_目标判断(data[i]))
                    {

                        bool prot = false;
                        if (data[i].防具_特性_仅前端保护)
                        {
                            prot = true;
                            输出.输出_防具伤害(gameObject, data[i].gameObject, Data_主属性.攻击_伤害值 * 0.4f, 伤害_攻击类型.刺穿, 伤害_属性类型.魔法, 伤害_弹药类型.范围伤害);
                        }
                        输出.输出_伤害(gameObject, data[i].gameObject, Data_主属性.攻击_伤害值 * 0.4f, 伤害_攻击类型.刺穿, 伤害_属性类型.魔法, 伤害_弹药类型.范围伤害, prot);
                        输出.输出_状态(data[i].gameObject, "受伤", 0.1f);
                        // A unit with 特性_投掷阻挡 takes its splash and then ends the loop.
                        if (data[i].特性_投掷阻挡)
                        {
                            break;
                        }

                    }
                }

            }
        }
    }
    /// <summary>
    /// Keeps a stored target only while it is alive, hostile, detectable and of one of five
    /// collision types; position is not tested.
    /// </summary>
    bool 判断_目标判断_存活(Data_单位主属性 data)
    {
        if (!(data.生命值_当前值 > 0))
        {
            return false;
        }

        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }

        if (data.特性_无法被子弹检测)
        {
            return false;
        }

        if (data.判断_碰撞类型 != 单位_碰撞类型.全部碰撞 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空 &&
            data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.低矮
            && data.判断_碰撞类型 != 单位_碰撞类型.伏地)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Adds position to those tests: bullet height within the unit's band and x gap at most 1.5
    /// beyond thickness. A unit at height 0 with 身高 2 and 尺寸 1 is hit from heights 0 through 3.
    /// </summary>
    bool 判断_目标判断_碰撞(Data_单位主属性 data)
    {
        if (!(data.生命值_当前值 > 0))
        {
            return false;
        }

        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }

        if (!(Data_主属性.判断_高度 >= data.判断_高度 &&
Data_主属性.判断_高度 <= data.判断_高度 + data.判断_身高 * data.属性修正_尺寸 + 1))
        {
            return false;
        }

        if (data.特性_无法被子弹检测)
        {
            return false;
        }

        if (data.判断_碰撞类型 != 单位_碰撞类型.全部碰撞 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空 &&
            data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.低矮
            && data.判断_碰撞类型 != 单位_碰撞类型.伏地)
        {
            return false;
        }

        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 > 1.5f)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Allows rows up to five away, but the splash list only holds rows 判断_行 - 1 to 判断_行 + 1, so in
    /// practice the limit is one row. It also excludes the direct target and checks no height.
    /// </summary>
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (!(data.生命值_当前值 > 0) || !(data != Data_主属性.判断_当前目标))
        {
            return false;
        }

        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }

        if (data.特性_无法被子弹检测)
        {
            return false;
        }

        if (data.判断_碰撞类型 != 单位_碰撞类型.全部碰撞 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空 &&
            data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.低矮
            && data.判断_碰撞类型 != 单位_碰撞类型.伏地)
        {
            return false;
        }

        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_厚度 > 2.5f ||
    Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 5)
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// A contact counts only while alive, and replaces the stored target only when there is none or
    /// the unit has 特性_投掷阻挡.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data_主属性.生命值_当前值 > 0)
        {
            Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
            ;
            if (data != null)
            {
                if (Data_主属性.判断_当前目标 == null
                    || data.特性_投掷阻挡)
                {
                    if (判断_目标判断_碰撞(data))
                    {
                        Data_主属性.判断_当前目标 = data;

                        //新增 投掷阻挡
                        if (data.特性_投掷阻挡)
                        {
                            投掷阻挡 = true;
                        }

                        // Zeroing health hands the hit to the next FixedUpdate.
                        Data_主属性.生命值_当前值 = 0;
                        
                    }
                }
            }
        }
    }
    /// <summary>
    /// On DEATH, five splash bullets spawn with no check on the target. Each gets 40 damage, one
    /// health, speed magnitude 11, height 1.2, lifetime 3, this bullet's camp, row and facing, and
    /// unmirrored scale.
    /// </summary>
    void 响应_事件响应(string type, EventObject obj)
    {
        if (obj.name == "DEATH")
        {
            

            Data_子弹主属性 p = GameObject.Instantiate(溅射子弹1, transform.position + new Vector3(0, 0, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();

            p.判断_阵营 = Data_主属性.判断_阵营;
            p.攻击_伤害值 = 40;
            p.判断_行 = Data_主属性.判断_行;
            p.生命值_上限值 = 1;
            p.生命值_当前值 = 1;
            p.判断_当前方向 = Data_主属性.判断_当前方向;
            p.移动_方向 = new Vector2(-1, 0);
            p.移动_移动速度 = 11;
            p.判断_高度 = 1.2f;
            // Starting 碰撞_碰撞箱上位置 at the bullet's own x gives its first swept box no extra width.
            p.碰撞_碰撞箱上位置 = p.transform.position.x;
            p.生命周期 = 3;

            p.transform.localScale = new Vector3(1, 1, 1);


            Data_子弹主属性 p2 = GameObject.Instantiate(溅射子弹1, transform.position + new Vector3(0, 0, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();

            p2.判断_阵营 = Data_主属性.判断_阵营;
            p2.攻击_伤害值 = 40;
            p2.判断_行 = Data_主属性.判断_行;
            p2.生命值_上限值 = 1;
            p2.生命值_当前值 = 1;
            p2.判断_当前方向 = Data_主属性.判断_当前方向;
            p2.移动_方向 = new Vector2(1, 0);
            p2.移动_移动速度 = 11;
            p2.判断_高度 = 1.2f;
            p2.碰撞_碰撞箱上位置 = p2.transform.position.x;
            p2.生命周期 = 3;

            p2.transform.localScale = new Vector3(1, 1, 1);



            Data_子弹主属性 p3 = GameObject.Instantiate(溅射子弹1, transform.position + new Vector3(1, -1, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();

            p3.判断_阵营 = Data_主属性.判断_阵营;
            p3.攻击_伤害值 = 40;
            p3.判断_行 = Data_主属性.判断_行;
            p3.生命值_上限值 = 1;
            p3.生命值_当前值 = 1;
            p3.判断_当前方向 = Data_主属性.判断_当前方向;
            // (-1, -1) × -11 moves p3 at (11, 11), p4's (1, 1) × -11 gives (-11, -11), and p5's
            // (-1, 1) × -11 gives (11, -11). With p and p2 moving left and right, the spread
            // covers both sides and three diagonals.
            p3.移动_方向 = new Vector2(-1, -1);
            p3.移动_移动速度 = -11;
            p3.判断_高度 = 1.2f;
            p3.碰撞_碰撞箱上位置 = p3.transform.position.x;
            p3.生命周期 = 3;

            p3.transform.localScale = new Vector3(1, 1, 1);

            Data_子弹主属性 p4 = GameObject.Instantiate(溅射子弹1, transform.position + new Vector3(-1, -1, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();

            p4.判断_阵营 = Data_主属性.判断_阵营;
            p4.攻击_伤害值 = 40;
            p4.判断_行 = Data_主属性.判断_行;
            p4.生命值_上限值 = 1;
            p4.生命值_当前值 = 1;
            p4.判断_当前方向 = Data_主属性.判断_当前方向;
            p4.移动_方向 = new Vector2(1, 1);
            p4.移动_移动速度 = -11;
            p4.判断_高度 = 1.2f;
            p4.碰撞_碰撞箱上位置 = p4.transform.position.x;
            p4.生命周期 = 3;

            p4.transform.localScale = new Vector3(1, 1, 1);



            // Destroy takes effect only after the current frame, so p5 below is still created.
            Destroy(gameObject);



            Data_子弹主属性 p5 = GameObject.Instantiate(溅射子弹1, transform.position + new Vector3(-1, -1, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();

            p5.判断_阵营 = Data_主属性.判断_阵营;
            p5.攻击_伤害值 = 40;
            p5.判断_行 = Data_主属性.判断_行;
            p5.生命值_上限值 = 1;
            p5.生命值_当前值 = 1;
            p5.判断_当前方向 = Data_主属性.判断_当前方向;
            p5.移动_方向 = new Vector2(-1, 1);
            p5.移动_移动速度 = -11;
            p5.判断_高度 = 1.2f;
            p5.碰撞_碰撞箱上位置 = p5.transform.position.x;
            p5.生命周期 = 3;

            p5.transform.localScale = new Vector3(1, 1, 1);


            Destroy(gameObject);
        }


    }

}
