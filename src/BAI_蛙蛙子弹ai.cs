/*
 * Drives a homing bullet. While it has hits left and the game speed is above zero, OnArea picks
 * the nearest enemy unit within distance. It then turns the bullet by angle_fix degrees per step
 * toward that unit. The bullet moves forward along its local x at speed, so turning changes its
 * path. Contacts deal element sound damage through 判断_目标判断. When the hits run out, zd_death plays
 * and the DEATH frame event destroys the object.
 */
using DragonBones;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_蛙蛙子弹ai : MonoBehaviour
{
    public Data_子弹主属性 Data_主属性;
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public bool 命中;

    [Range(0f, 100f)]
    [SerializeField]
    int hurt;

    [Range(0f, 100f)]
    [SerializeField]
    float speed;
    /// <summary>
    /// Holds the current target. Each OnArea call sets it again, and it becomes null when no enemy
    /// is in range.
    /// </summary>
    GameObject enemy;
    [Range(0f, 10f)]
    [SerializeField]
    float angle_differ;
    [Range(0f, 2f)]
    [SerializeField]
    float angle_fix;
    [Range(0f, 100f)]
    [SerializeField]
    float dis_time;
    [Range(0f, 100f)]
    [SerializeField]
    float distance;

    private void Start()
    {
         Data_主属性.Data_Arm.animation.Play("zd_stand", -1);
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    private void FixedUpdate()
    {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0,Data_主属性.判断_高度);
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100) + 100;
        if (Data_主属性.生命值_当前值 > 0)
        {
            // Steering is skipped while the game speed is zero, so the bullet neither turns nor
            // moves.
            if (Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 > 0) OnArea();
            // Translate uses local space by default, so the bullet moves along its rotated x axis.
            this.transform.Translate(speed * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度, 0, 0);
        }
        float 碰撞编移量 = Mathf.Abs(this.transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(碰撞编移量 + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(- 碰撞编移量 / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = this.transform.position.x;
        if (Data_主属性.生命值_当前值 <= 0 && !命中) 
        {
            命中 = true;
            Data_主属性.Data_Arm.animation.Play("zd_death", -1);
            Data_主属性.Data_Arm.animation.timeScale = 1.0f;
        }
    }

    void OnArea()
    {
        // Scans every object tagged 单位 on each step. Each one must carry Data_单位主属性.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("单位");
        // This local copy starts at the search radius and shrinks to the nearest distance found.
        // Dead or undetectable units are not filtered out here.
        float distance = this.distance;
        foreach (GameObject go in enemies)
        {
            if (go.GetComponent<Data_单位主属性>().判断_阵营 != Data_主属性.判断_阵营)
            {
                float current_dis = Vector2.Distance(new Vector2(go.transform.position.x, go.transform.position.y), new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y));
                if (distance > current_dis)
                {
                    distance = current_dis;
                    enemy = go;
                }
            }
        }
        // If the distance never shrank, nothing was in range, so the target is cleared. A unit
        // exactly at the radius is not picked.
        if (distance == this.distance)
        {
            enemy = null;
        }
        if (enemy != null)
        {
            Vector2 dis = (enemy.transform.position - this.transform.position).normalized;
            // angle_i is the target's direction, where straight right gives -90 + 270 = 180 and
            // straight up gives 0 + 270 = 270. angle is the gap from the heading plus 180, so 180
            // means on course. Facing right (z = 0) with the target up gives angle 270.
            float angle_i = (Vector3.SignedAngle(Vector3.up, dis, Vector3.forward) + 270) % 360;
            float angle_t = this.transform.eulerAngles.z % 360;
            float angle = (angle_i - angle_t + 360) % 360;
            // Below the dead band, z decreases and the bullet turns clockwise. Above it, z
            // increases and the bullet turns counter-clockwise. For angle 270, z goes up by
            // angle_fix, which turns the bullet toward up.
            if (angle < 180 - angle_differ)
            {
                Quaternion rotation = Quaternion.Euler(0f, 0f, this.transform.eulerAngles.z - angle_fix);
                this.transform.rotation = rotation;
            }
            else if (angle > 180 + angle_differ)
            {
                Quaternion rotation = Quaternion.Euler(0f, 0f, this.transform.eulerAngles.z + angle_fix);
                this.transform.rotation = rotation;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data_主属性.生命值_当前值 <= 0) return;
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data == null) return;
        if (!判断_目标判断(data)) return;
        // Each valid contact uses one point of 生命值_当前值.
        Data_主属性.生命值_当前值--;
        输出.输出_伤害(this.gameObject, data.gameObject, Data_主属性.攻击_伤害值, 伤害_攻击类型.元素, 伤害_属性类型.音波, 伤害_弹药类型.直线弹药, false);
        输出.输出_状态(data.gameObject, "受伤", 0.1f);
        输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.生命值_当前值 <= 0) return false;//穿过死者
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;//穿过同阵营
        if (data.特性_无法被子弹检测) return false;//穿过
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空) return false;//跳过碰撞类型为空中的单位
        return true;
    }

    private void 响应_事件响应(string type, EventObject eventObject)  //接受动画事件触发回调
    {
        // The object is removed only by the DEATH frame event of the death animation.
        if (eventObject.name == "DEATH")
        {
            Destroy(gameObject);
        }
    }
}
