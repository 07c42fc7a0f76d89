/// <summary>
/// 装备类型. None comes first so that a weapon slot never takes equipment.
/// </summary>
public enum EquipType
{
    None,
    Head,
    Chest,
    Boots
}
