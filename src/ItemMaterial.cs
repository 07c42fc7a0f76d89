/*
 * Material item whose tooltip is the base name and price text, followed by three line breaks and
 * the description.
 */
using UnityEngine;

public class ItemMaterial : Item {
    public ItemMaterial (int id, string name, string des, int capacity, int buyPrice, int sellPrice, string spritePath, Quality quality, ItemType itemType) : base (id, name, des, capacity, buyPrice, sellPrice, spritePath, quality, itemType) {
    }

    public override string GetToolTipText() {
        string result = base.GetToolTipText ();
        string returnStr = string.Format ("{0}\n\n\n{1}", result, this.Description);
        return returnStr;
    }
}
