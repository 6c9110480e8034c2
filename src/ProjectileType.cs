/// <summary>
/// Projectile kinds, implicitly numbered 0 to 3 from Standard to NormalBomb.
/// </summary>
public enum ProjectileType
{
    Standard,
    Seeker,
    ClusterBomb,
    NormalBomb,
}
