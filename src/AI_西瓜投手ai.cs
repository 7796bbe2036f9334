using UnityEngine;

/// <summary>
/// Melon thrower; the sandbox melon guns fire its bullet prefab.
/// </summary>
public class AI_西瓜投手ai : MonoBehaviour
{
    public GameObject 物体_子弹;
}
