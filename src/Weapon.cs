/*
 * Weapon item carrying damage, critical rating and a weapon type that EquipmentSlot matches
 * against. Its tooltip appends a weapon label, the damage, a colored critical rating and the
 * description to the base text.
 */
using UnityEngine;

internal class Weapon : Item {
    public Weapon(int criticalRating, int damage, WeaponType weaponType, int id, string name, string des, int capacity, int buyPrice, int sellPrice, string spritePath, Quality quality, ItemType itemType) : base(id, name, des, capacity, buyPrice, sellPrice, spritePath, quality, itemType) {
        CriticalRating = criticalRating;
        Damage = damage;
        WeaponType = weaponType;
    }

    public int Damage {
        get;
        private set;
    }

    public WeaponType WeaponType {
        get;
        private set;
    }

    public int CriticalRating {
        get;
        private set;
    }

    public override string GetToolTipText() {
        string result = base.GetToolTipText();
        string returnStr = string.Format("{0}\n{1}\n{2}物理伤害\n+<color={3}>{4}暴击等级</color>\n\n\n{5}", result, "武器", Damage, "#68FF2CFF", CriticalRating, Description);
        return returnStr;
    }
}
