using UnityEngine;

public class StarSpeedEvent
{
	public float Speed;
	public Color Color;
	public float Time;

	public StarSpeedEvent(float speed, Color color, float time)
	{
		Speed = speed;
		Color = color;
		Time = time;
	}
}
