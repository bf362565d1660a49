/*
 * One reel: object, ordered slots, spinning flag, hidden target position.
 */
using System;
using UnityEngine;

[Serializable]
public class ReelInfo 
{
	public GameObject reel;
	public SlotInfo[] slotOrder;
	public bool spinning;
	[HideInInspector]
	public float targetPosition;
}
