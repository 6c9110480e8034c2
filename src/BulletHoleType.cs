/// <summary>
/// Surface kinds for bullet holes, numbered implicitly from None 0 to wood 5.
/// </summary>
public enum BulletHoleType {
    None,
    Concrete,
    BigConcrete,
    Metan,
    Rock,
    wood,
}
