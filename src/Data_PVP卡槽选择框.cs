using UnityEngine;

/// <summary>
/// PVP selection frame; 位置 is the index of the card slot it marks.
/// </summary>
public class Data_PVP卡槽选择框 : MonoBehaviour
{
	public int 位置;
}
