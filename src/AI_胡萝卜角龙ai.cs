using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carrot horn dragon; a click toggles its defence, spawning 物体_状态切换 with one of its sounds.
/// </summary>
public class AI_胡萝卜角龙ai : MonoBehaviour
{
    public GameObject 物体_状态切换;
    public List<AudioClip> 音效_状态切换 = new List<AudioClip>();
}
