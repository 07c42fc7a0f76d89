/*
 * Abstract base for catalogue items that holds the shared fields read from JSON, plus a tooltip
 * text that subclasses extend. Every field except ID is set only through the constructor.
 */
using UnityEngine;

public abstract class Item {
    public Item(int id, string name, string des, int capacity, int buyPrice, int sellPrice, string spritePath, Quality quality, ItemType itemType) {
        this.ID = id;
        this.Name = name;
        this.Description = des;
        this.Capacity = capacity;
        this.BuyPrice = buyPrice;
        this.SellPrice = sellPrice;
        this.SpritePath = spritePath;
        this.Quality = quality;
        this.ItemType = itemType;
    }

    public int ID { set; get; }
    public string Name { private set; get; }
    public string Description { private set; get; }
    public int Capacity { private set; get; }
    public int BuyPrice { private set; get; }
    public int SellPrice { private set; get; }
    public string SpritePath { private set; get; }
    public Quality Quality { private set; get; }
    public ItemType ItemType { private set; get; }

    public virtual string GetToolTipText() {
        // The quality picks a rich-text color for the name; a quality outside these cases leaves
        // the color empty.
        string colorStr = string.Empty;
        switch(this.Quality) {
            case Quality.Common:
                colorStr = "white";
                break;
            case Quality.UnCommon:
                colorStr = "gray";
                break;
            case Quality.Rare:
                colorStr = "blue";
                break;
            case Quality.Epic:
                colorStr = "#4B0082";
                break;
            case Quality.Legendary:
                colorStr = "orange";
                break;
            case Quality.Artifact:
                colorStr = "red";
                break;
        }
        // Shows the name in its color, then the buy and sell prices on the next line.
        string returnStr = string.Format ("<color={0}>{1}</color>\n购买价格:{2},出售价格:{3}", colorStr, this.Name, this.BuyPrice, this.SellPrice);
        return returnStr;
    }
    public override string ToString ()
    {
        // Yields the id, name and quality joined by plus signs, for example 3+Sword+Rare.
        return string.Format ("{0}+{1}+{2}", ID, Name, Quality);
    }
}
