/// <summary>
/// 武器类型. None comes first so that an equipment slot never takes a weapon.
/// </summary>
public enum WeaponType
{
    None,
    MainHand,
    OffHand
}
