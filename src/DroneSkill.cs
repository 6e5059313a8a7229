/*
 * Drags this object behind Parent on a tether. Each frame it moves toward the parent's
 * previous-frame position only as far as needed to stay within DistanceToParent, and it never
 * pushes away.
 */
using UnityEngine;

public class DroneSkill : MonoBehaviour
{
    public Transform Parent;
    public float DistanceToParent;
    private Vector3 ParentPrevPosition;
    private Vector3 SelfPrevPosition;

    void Awake()
    {
        ParentPrevPosition = Parent.transform.position;
        SelfPrevPosition = transform.position;
    }

    void Update()
    {
        var parentMotion = (Vector2)(ParentPrevPosition - SelfPrevPosition);
        var parentDistance = parentMotion.magnitude;
        parentMotion.Normalize();

        transform.position = SelfPrevPosition + 
            (Vector3)parentMotion * Mathf.Clamp(parentDistance - DistanceToParent, 0, float.MaxValue);
        ParentPrevPosition = Parent.transform.position;
        SelfPrevPosition = transform.position;
    }
}
