/*
 * Links a TextMesh to one figure: line count, bet, total bet or total win.
 */
using UnityEngine;
using System;

[Serializable]
public class DisplayInfo 
{
	public TextMesh textObject;
	public FunctionType functionType;
	
	[Serializable]
	public enum FunctionType
	{ LineCount, BetAmount, TotalBet, TotalWin }
}
