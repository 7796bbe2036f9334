using UnityEngine;

/// <summary>
/// Pea shooter; the sandbox pea and ice-pea guns fire its bullet prefab.
/// </summary>
public class AI_豌豆射手ai : MonoBehaviour
{
    public GameObject 物体_子弹;
}
