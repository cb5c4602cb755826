/*
 * Mask entry set in the inspector; CPageView.Init creates _MaskPrefab at _MaskRelativePosition.
 */
using System;
using UnityEngine;

[Serializable]
public class Maskdata
{
	public  GameObject _MaskPrefab;
	public Vector3  _MaskScale;
	public Vector3 _MaskRelativePosition;
}
