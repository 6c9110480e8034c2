/// <summary>
/// Enemy categories with implicit values: Ground 0, Air 1, Traffic 2.
/// </summary>
public enum EnemyType
{
    Ground,
    Air,
    Traffic
}
