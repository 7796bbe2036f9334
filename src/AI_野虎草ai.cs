using UnityEngine;

/// <summary>
/// Wild tiger grass; a click turns it around.
/// </summary>
public class AI_野虎草ai : MonoBehaviour
{
}
