/*
 * One reel slot: icon ID, sprite, size, and animation and collision flags.
 */
using System;
using UnityEngine;

[Serializable]
public class SlotInfo
{
	public int ID;
	public GameObject sprite;
	public Vector2 size;
	public bool canAnimate;
	public bool animating;
	public bool collided;
}
