/*
 * Serializable pair of an integer amount and ID.
 */
using UnityEngine;
using System;

[Serializable]
public class PayoutInfo
{
	public int amount; 
	public int ID;
}
