// Stands in for HUDFPS (a frame-rate counter prefab): counts frames and keeps the rate.
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	public float Fps;
	private int _frames;
	private float _time;

	void Update()
	{
		_frames++;
		_time += Time.unscaledDeltaTime;
		if (_time >= 0.5f)
		{
			Fps = _frames / _time;
			_frames = 0;
			_time = 0;
		}
	}
}
