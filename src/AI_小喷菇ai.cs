using UnityEngine;

/// <summary>
/// Small puff mushroom; the sandbox puff gun fires its bullet prefab.
/// </summary>
public class AI_小喷菇ai : MonoBehaviour
{
    public GameObject 物体_子弹;
}
