// Stands in for iTween (tweening plug-in): position shakes and linear moves.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	private Vector3 _start;
	private Vector3 _end;
	private Vector3 _amount;
	private float _time;
	private float _elapsed;
	private bool _shake;
	private bool _unscaled;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		ShakePosition(target, Hash("amount", amount, "time", time));
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args);
		tween._shake = true;
		tween._amount = (Vector3)args["amount"];
		tween._unscaled = true.Equals(args["ignoretimescale"]);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args)._end = (Vector3)args["position"];
	}

	/// <summary>
	/// Other keys, such as easetype, delay or callbacks, are ignored, so moves are always linear,
	/// unlike iTween.
	/// </summary>
	private static iTween Launch(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._start = target.transform.position;
		tween._time = (float)args["time"];
		return tween;
	}

	void Update()
	{
		_elapsed += _unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (_elapsed >= _time)
		{
			transform.position = _shake ? _start : _end;
			Destroy(this);
		}
		else if (_shake)
			transform.position = _start + new Vector3(Random.Range(-_amount.x, _amount.x), Random.Range(-_amount.y, _amount.y), Random.Range(-_amount.z, _amount.z));
		else
			transform.position = _start + (_end - _start) * (_elapsed / _time);
	}
}
