using UnityEngine;

/// <summary>
/// Melon mortar. Planting it over a thrower takes that thrower's bullet, named by 子弹名字, and shows
/// the bullet's icon; saves keep the name.
/// </summary>
public class AI_西瓜迫击炮ai : MonoBehaviour
{
    public string 子弹名字;
    public GameObject 物体_子弹;
    public SpriteRenderer 图标;
}
