/// <summary>
/// 物品品质
/// </summary>
public enum Quality
{
    Common,
    UnCommon,
    Rare,
    Epic,
    Legendary,
    Artifact
}
