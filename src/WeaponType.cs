/// <summary>
/// Values are implicit from Projectile 0 to Thunder 3.
/// </summary>
public enum WeaponType
{
    Projectile, //canh dan
    Raycast, //canh dong
    Beam, //dang tia
    Thunder
}
