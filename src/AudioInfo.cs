/*
 * Serializable clip entry pairing a name and clip with a 0–100 volume.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioInfo 
{
	public string clipName;
	[Range(0, 100)]
	public float audioVolume;
	public AudioClip audioClip;
}
