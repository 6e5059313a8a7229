/*
 * Places this object at the target's position from FrameDelay frames earlier, plus Offset. Start
 * fills the queue with the starting position so the delay holds from the first frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Follow : MonoBehaviour
{
    public Transform Target;
    public int FrameDelay;
    public Vector3 Offset;

    private Queue<Vector3> _targetPositionHistory = new Queue<Vector3>();

    private void Start()
    {
        for (var i = 0; i < FrameDelay; i++)
        {
            _targetPositionHistory.Enqueue(Target.position);
        }
    }

    private void LateUpdate()
    {
        _targetPositionHistory.Enqueue(Target.position);
        // One entry in and one out keeps FrameDelay entries between frames; FrameDelay 0 follows
        // the current position.
        transform.position = _targetPositionHistory.Dequeue() + Offset;
    }
}
