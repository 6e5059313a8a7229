/*
 * Sets the camera's transparency sorting to perspective on Awake, including in edit mode.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class Perspective2DSortMode : MonoBehaviour 
{
	void Awake () 
	{
		GetComponent<Camera>().transparencySortMode = TransparencySortMode.Perspective;
	}
}
