/*
 * Built from a speed, a color and a time; it exposes no members beyond its constructor.
 */
using UnityEngine;

public class StarSpeedEvent
{
	public StarSpeedEvent(float speed, Color color, float time)
	{
	}
}
