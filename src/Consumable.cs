/*
 * A consumable item that adds hp and mp restore amounts and a potion type to the base Item data,
 * and extends the base tooltip with a restore line.
 */
using Debug = UnityEngine.Debug;

public class Consumable : Item
{
    public int HP { get; private set; }
    public int MP { get; private set; }
    public ConsumableType ConsumableType { get; private set; }

    public Consumable(ConsumableType consumableType, int hp, int mp, int id, string name, string des, int capacity, int buyPrice,
        int sellPrice, string spritePath, Quality quality, ItemType itemType)
        : base(id, name, des, capacity, buyPrice, sellPrice, spritePath, quality, itemType)
    {
        ConsumableType = consumableType;
        HP = hp;
        MP = mp;
    }
    public override string GetToolTipText()
    {
        string result = base.GetToolTipText();
        string info = string.Empty;
        // Only HealthPotion and ManaPotion produce text: HealthPotion shows HP and ManaPotion
        // shows MP. Any other type returns an empty string rather than the base tooltip.
        switch (ConsumableType)
         {
            case ConsumableType.HealthPotion:
                info = string.Format("{0}\n回复{1}生命值", result, HP);
                break;
            case ConsumableType.ManaPotion:
                info = string.Format("{0}\n回复{1}魔法值", result, MP);
                break;
        }
        return info;
    }

}
