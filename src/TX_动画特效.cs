/*
 * Plays the named DragonBones animation and destroys the effect when a DEATH frame event fires, or
 * right after setup when the saved 开关特效 setting equals 1.
 */
using DragonBones;
using UnityEngine;

public class TX_动画特效 : MonoBehaviour
{
    //获取DB骨骼
    public UnityArmatureComponent Data_Arm;
    //动画名称
    public string 动画;
    private void Start()
    {
        Data_Arm.animation.Play(动画, -1);
        Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        Update();

        if (PlayerPrefs.GetInt("开关特效") == 1)
        {
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Sorting order is 1000 - 100*y, so y = 2 gives 800 and effects lower on screen draw in front.
    /// </summary>
    private void Update()
    {
        //实时更新层级
        Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 1000;
    }
    //监听到事件回调
    private void 响应_事件响应(string type, EventObject obj)
    {
        //如果名字为DEATH
        if (obj.name == "DEATH")
        {
            Destroy(this.gameObject);
        }
    }
}
