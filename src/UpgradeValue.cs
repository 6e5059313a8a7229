/*
 * Wraps an UpgradeInfo with its saved level, stored in PlayerPrefs under "<Type>.Level", and buys
 * the next level with MoneyManager funds, then dispatches a LevelUpEvent.
 */
using UnityEngine;

public class UpgradeValue
{

    private UpgradeInfo _info;

    public UpgradeValue(UpgradeInfo info)
    {
        _info = info;
    }

    public int Level
    {
        get { return PlayerPrefs.GetInt(_info.Type + ".Level", 0); }
        private set { PlayerPrefs.SetInt(_info.Type + ".Level", value); }
    }

    public int UpgradeCost
    {
        get
        {

            // At max level returns int.MaxValue rather than indexing past the table; Costs needs
            // at least as many entries as Values.
            if (Level >= MaxLevel)
            {
                return int.MaxValue;
            }

            return _info.Costs[Level + 1];
        }
    }

    public int MaxLevel
    {
        // Values sets the level count: 4 values give levels 0 to 3.
        get { return _info.Values.Length - 1; }
    }

    public float Value
    {
        get { return _info.Values[Level]; }
    }
    public bool IsMaxLevel
    {
        get { return Level == MaxLevel; }
    }

    public UpgradeType Type
    {
        get { return _info.Type; }
    }

    public string Name
    {
        get { return _info.Name; }
    }

    public void LevelUp()
    {
        if (Game.Money.Current >= UpgradeCost)
        {
            Game.Money.Spend(UpgradeCost);
            Level++;

            NEvent.Dispatch(Game.GameObject, new LevelUpEvent(Type));
        }
    }

}
