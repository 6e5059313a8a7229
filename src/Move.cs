/*
 * Moves by Direction and rotates by Rotation each frame, both per second in local space.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
	[SerializeField] 
	private Vector3 Direction;
	
	[SerializeField] 
	private Vector3 Rotation;
	
	
	private void Update()
	{
		transform.Translate(Direction*Time.deltaTime);
		transform.Rotate(Rotation*Time.deltaTime);
	}
	
}
