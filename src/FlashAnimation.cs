using UnityEngine;

/// <summary>
/// One exported flash animation; its name is the asset's name.
/// </summary>
public class FlashAnimation : ScriptableObject
{
	public int FrameCount;
}
