using UnityEngine;

/// <summary>
/// The boss's health; Bar is scaled across by Current / Max and shown only during a boss.
/// </summary>
public class BossHealthBar : MonoBehaviour
{
	public static BossHealthBar Main;

	public Transform Bar;

	public float Max { get; private set; }
	public float Current { get; private set; }

	private void Awake()
	{
		Main = this;
		Show(false);
	}

	public void SetMax(float value)
	{
		Max = value;
		Current = value;
		Bar.localScale = Vector3.one;
	}

	public void Show(bool show)
	{
		Bar.gameObject.SetActive(show);
	}

	public void Hit(float damage)
	{
		Current = Mathf.Max(0, Current - damage);
		Bar.localScale = new Vector3(Current / Max, 1, 1);
	}
}
