using UnityEngine;

public class OrientToMoveDirection : MonoBehaviour
{

	Vector2 _previousPosition;
	
	// Use this for initialization
	void Start ()
	{
		_previousPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Faces opposite the frame's displacement, so the sprite art is expected to point
		// backwards.
		float angle = H.VectorAngle(_previousPosition - (Vector2)transform.position);
		transform.rotation = Quaternion.Euler(0, 0, angle);
		_previousPosition = transform.position;
	}
}
