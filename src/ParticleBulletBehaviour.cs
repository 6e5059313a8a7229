/// <summary>
/// Spawn sets Cartesian, the sole value here.
/// </summary>
public enum ParticleBulletBehaviour
{
	Cartesian
}
