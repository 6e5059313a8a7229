using System.Collections;
using UnityEngine;

/// <summary>
/// A skill that switches SkillObject on while its energy drains over Duration seconds.
/// </summary>
public class ObjectSkill : ActiveSkill
{
	public GameObject SkillObject;
	public float Duration;

	public override void OnActivate()
	{
		StartCoroutine(Run());
	}

	private IEnumerator Run()
	{
		IsActivated = true;
		SkillObject.SetActive(true);
		yield return StartCoroutine(DepleteEnergy(Duration));
		SkillObject.SetActive(false);
		IsActivated = false;
	}
}
