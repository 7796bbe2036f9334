using UnityEngine;

/// <summary>
/// Eradicator mech; the sandbox rocket gun fires its missile prefab.
/// </summary>
public class AI_根除者僵尸机甲ai : MonoBehaviour
{
    public GameObject 子弹_导弹;
}
