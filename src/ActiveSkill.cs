/*
 * Tracks an energy meter that refills by one unit per second of game time while the level runs and
 * the skill is idle. Subclasses override OnActivate, which Activate calls only once energy has
 * reached MaxEnergy.
 */
using UnityEngine;
using System.Collections;

public class ActiveSkill : MonoBehaviour
{
    public float Energy { get; set; }
    public float MaxEnergy;
    public string ButtonImageName;
    public bool IsActivated { get; set; }
    public bool CanBeActivated { get; set; }
    public bool RegenerationDisabled { get; set; }

    void Awake()
    {
        CanBeActivated = true;
    }

    public void Activate()
    {
        if (CanBeActivated)
            if (!IsActivated && Energy >= MaxEnergy)
            {
                // Update does not cap Energy, so it can run past MaxEnergy while idle; it is
                // trimmed back here before the skill starts.
                Energy = MaxEnergy;

                OnActivate();
            }
    }

    public virtual void OnActivate()
    {

    }

    void Update()
    {
        if (!IsActivated && !RegenerationDisabled && LevelParserV3.LevelPlayer.Main.LevelLaunched)
            Energy += Time.deltaTime;
    }

    protected IEnumerator DepleteEnergy(float depleteTime)
    {
        while (Energy > 0)
        {
            // Drains MaxEnergy over depleteTime seconds: with MaxEnergy 10 and depleteTime 5, each
            // second removes 2.
            Energy -= Time.deltaTime / depleteTime * MaxEnergy;
            yield return null;
        }
    }
}
