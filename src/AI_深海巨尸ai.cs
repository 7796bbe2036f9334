using UnityEngine;

/// <summary>
/// Deep-sea giant; the sandbox wave gun fires its bullet prefab.
/// </summary>
public class AI_深海巨尸ai : MonoBehaviour
{
    public GameObject 物体_子弹;
}
