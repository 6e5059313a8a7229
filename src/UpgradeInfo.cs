/*
 * Serializable per-upgrade data: a type, a name, per-level costs and values.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradeInfo
{
    public UpgradeType Type;
    public string Name;
    public int[] Costs;
    public float[] Values;
}
