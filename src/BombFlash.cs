using System.Collections;
using UnityEngine;
using MiratraTweenEngine;

/// <summary>
/// On a BombEvent fades its sprite out from full white over FlashTime and sets off a Bomb, which
/// clears the bullets.
/// </summary>
[RequireComponent(typeof(tk2dSprite))]
public class BombFlash : MonoBehaviour
{
	public static BombFlash Main;

	public Bomb BombPrefab;
	public float FlashTime;

	public bool IsActive { get; private set; }

	private void Awake()
	{
		Main = this;
	}

	private void OnEnable()
	{
		NEvent.AddListener<BombEvent>(Game.GameObject, OnBomb);
	}

	private void OnDisable()
	{
		NEvent.RemoveListener<BombEvent>(Game.GameObject, OnBomb);
	}

	private void OnBomb(BombEvent bombEvent)
	{
		StartCoroutine(Flash());
	}

	private IEnumerator Flash()
	{
		IsActive = true;
		Instantiate(BombPrefab);
		MiratraTween.TweenAlpha(GetComponent<tk2dSprite>(), new TweenSettings<float> { StartValue = 1f, Duration = FlashTime });
		yield return new WaitForSeconds(FlashTime);
		IsActive = false;
	}
}
