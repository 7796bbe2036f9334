/*
 * On start, deletes the stored 关卡 key from PlayerPrefs; Update does nothing.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class Data_关卡界面初始化 : MonoBehaviour
{
    private void Start()
    {
        PlayerPrefs.DeleteKey("关卡");
    }
    private void Update()
    {

    }
}
