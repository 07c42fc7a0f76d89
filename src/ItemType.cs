/// <summary>
/// 物品类型
/// </summary>
public enum ItemType
{
    Material,
    Consumable,
    Weapon,
    Equipment
}
