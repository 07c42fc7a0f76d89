/// <summary>
/// 消耗品类型
/// </summary>
public enum ConsumableType
{
    HealthPotion,
    ManaPotion
}
