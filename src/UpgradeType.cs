public enum UpgradeType
{
	Health,
	Bombs,
	Weapons
}
