using UnityEngine;

/// <summary>
/// Z-tech suppressor robot; the sandbox Z-tech gun fires its bullet prefab.
/// </summary>
public class AI_Z科技压制者机器人ai : MonoBehaviour
{
    public GameObject 物体_子弹;
}
