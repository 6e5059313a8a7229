/// <summary>
/// Order indexes HitRadius: Smallest 3, Small 5, Medium 8, Big 12 units.
/// </summary>
public enum ParticleBulletType
{
	Smallest,
	Small,
	Medium,
	Big
}
