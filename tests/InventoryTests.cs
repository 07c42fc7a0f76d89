/*
 * Tests the item system of scene 2: configured items and their tooltip texts, buying into the
 * knapsack, selling, stack handling, and equipping. The helpers read state back as compact
 * strings: a slot is "ID x Count" or "-", the knapsack is its six slots joined by spaces, and the
 * held item is what is picked up. Buy double-taps a shop slot once per item, so each tap buys one
 * unit and stacks it by the knapsack's rules. The shop slot numbers in the tests map to item ids
 * through the list above, for example slot 1 is id 2 and slot 3 is id 4.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// Items, tooltip, knapsack, shop and equipment panel in scene 2. The shop sells ids 1 to 9 from
/// ShopSlot0 to ShopSlot8: 1 ore (20 a stack), 2 and 3 potions (10), 4 sword, 5 dagger, 6 and 9
/// helmets, 7 chest, 8 boots (1 each).
public class InventoryTests
{
    const string Bag = "Canvas/KnapsackPanel(Clone)/Slot", Shop = "Canvas/ShopPanel/ShopSlot", Info = "Canvas/PlayerInfoPanel(Clone)/";

    public InventoryTests() => Play.Login();

    static string Content(string slot)
    {
        Transform t = GameObject.Find(slot).transform;
        // Only the first child of a slot is read, as each slot holds at most one ItemUI.
        return t.childCount == 0 ? "-" : t.GetChild(0).GetComponent<ItemUI>().Item.ID + "x" + t.GetChild(0).GetComponent<ItemUI>().Count;
    }

    static string Knapsack() => string.Join(" ", Enumerable.Range(0, 6).Select(i => Content(Bag + i)));

    /// <summary>
    /// IsPickedupItem has to be checked first, as PickedItem may still exist while nothing is held.
    /// </summary>
    static string Held() => InventoryManager.Instance.IsPickedupItem ? InventoryManager.Instance.PickedItem.Item.ID + "x" + InventoryManager.Instance.PickedItem.Count : "-";

    static string Properties() => Play.Get<Text>(Info + "PropertyPanel/Text").text;

    /// <summary>
    /// Each repeat is a separate double tap, so Buy(1, 3) buys three single potions of id 2.
    /// </summary>
    static string Buy(int shopSlot, int times) => Play.Run(Enumerable.Repeat("tap2 " + Shop + shopSlot, times).ToArray());

    [Fact]
    public void EachConfigEntryBecomesItsClassAndAnUnknownIdIsRefused()
    {
        InventoryManager items = InventoryManager.Instance;
        Assert.IsType<ItemMaterial>(items.GetItemById(1));
        Consumable potion = Assert.IsType<Consumable>(items.GetItemById(3));
        Assert.Equal((ConsumableType.ManaPotion, 0, 50, 10, 20, 10), (potion.ConsumableType, potion.HP, potion.MP, potion.Capacity, potion.BuyPrice, potion.SellPrice));
        Weapon sword = Assert.IsType<Weapon>(items.GetItemById(4));
        Assert.Equal((WeaponType.MainHand, 50, 10, 1, Quality.Rare), (sword.WeaponType, sword.Damage, sword.CriticalRating, sword.Capacity, sword.Quality));
        Equipment chest = Assert.IsType<Equipment>(items.GetItemById(7));
        Assert.Equal((EquipType.Chest, 30, 5, 20, 10, "Sprites/Items/chest"), (chest.EquipType, chest.Stamina, chest.Agility, chest.FireResistance, chest.IceResistance, chest.SpritePath));

        // An unknown id gives no item, StoreItem refuses it, and the knapsack stays empty.
        Assert.Null(items.GetItemById(99));
        Assert.False(global::Knapsack.Instance.StoreItem(99));
        Assert.Equal("- - - - - -", Knapsack());
    }

    [Fact]
    public void TooltipTextsFollowQualityAndKind()
    {
        InventoryManager items = InventoryManager.Instance;
        Assert.Equal("<color=white>铁矿石</color>\n购买价格:10,出售价格:5\n\n\n打造装备的材料", items.GetItemById(1).GetToolTipText());
        Assert.Equal("<color=gray>蓝药水</color>\n购买价格:20,出售价格:10\n回复50魔法值", items.GetItemById(3).GetToolTipText());
        Assert.Equal("<color=#4B0082>匕首</color>\n购买价格:400,出售价格:200\n武器\n20物理伤害\n+<color=#68FF2CFF>15暴击等级</color>\n\n\n副手匕首", items.GetItemById(5).GetToolTipText());
        Assert.Equal("<color=red>疾风靴</color>\n购买价格:5000,出售价格:2500\n装备\n+25敏捷\n10耐力\n<color=#68FF2CFF>+5火焰抗性\n+5冰霜抗性</color>\n\n\n神器之靴", items.GetItemById(8).GetToolTipText());
        Assert.StartsWith("<color=orange>龙鳞甲</color>", items.GetItemById(7).GetToolTipText());
        Assert.StartsWith("<color=blue>长剑</color>", items.GetItemById(4).GetToolTipText());
    }

    [Fact]
    public void EnteringAFilledSlotShowsItsTooltipFollowingThePointerAndLeavingHidesIt()
    {
        Buy(1, 1);
        GameObject tip = GameObject.Find("Canvas/ToolTip");
        Play.Run("mouse 100 200", "enter " + Bag + "5");
        // Entering an empty slot leaves the tooltip hidden at alpha 0.
        Assert.Equal(0, tip.GetComponent<CanvasGroup>().alpha);

        Play.Run("enter " + Bag + "0");
        Assert.Equal(1, tip.GetComponent<CanvasGroup>().alpha);
        Assert.Equal("<color=gray>红药水</color>\n购买价格:20,出售价格:10\n回复100生命值", tip.GetComponent<Text>().text);
        Assert.Equal("Sprites/Items/hp", tip.GetComponentInChildren<Image>().sprite.name);
        // The tooltip sits 20 right and 10 up from the pointer and follows it on the next frame.
        Assert.Equal(new Vector3(120, 210, 0), tip.transform.position);
        Play.Run("mouse 300 400", "frames 1");
        Assert.Equal(new Vector3(320, 410, 0), tip.transform.position);

        Play.Run("exit " + Bag + "0");
        Assert.Equal(0, tip.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void BuyingStacksIntoTheFirstSlotNotFullElseTakesAnEmptyOneUntilTheKnapsackIsFull()
    {
        Buy(1, 3);
        Buy(3, 2);
        // Three potions stack in one slot, while two swords of capacity 1 take two slots.
        Assert.Equal("2x3 4x1 4x1 - - -", Knapsack());
        Buy(1, 8);
        // Eight more potions fill the first stack from 3 to 10, and the eleventh goes to the first
        // empty slot.
        Assert.Equal("2x10 4x1 4x1 2x1 - -", Knapsack());
        Buy(0, 1);
        Buy(7, 1);
        // With all six slots filled, an item needing an empty slot is refused, and the message
        // differs for a kind that has no stack at all.
        Assert.Contains("EmptySlot is not exist\n", Buy(4, 1));
        Assert.Contains("EmptySlot is not exist either", Buy(2, 1));
        Buy(1, 1);
        // Id 2 still fits, as its second stack has room: 1 becomes 2.
        Assert.Equal("2x10 4x1 4x1 2x2 1x1 8x1", Knapsack());
    }

    [Fact]
    public void PressingAShopSlotWhileHoldingSellsTheHeldStackOnlyWhileTheShopIsVisible()
    {
        Buy(1, 3);
        Buy(0, 1);
        // Clicking a full slot lifts the whole stack; clicking a shop slot while holding sells it
        // and hides the picked item.
        Play.Run("click " + Bag + "0", "click " + Shop + "5");
        Assert.Equal("-", Held());
        Assert.False(InventoryManager.Instance.PickedItem.gameObject.activeSelf);
        Assert.Equal("- 1x1 - - - -", Knapsack());

        // With the shop at alpha 0, the same clicks leave the stack held, so nothing is sold.
        Play.Get<CanvasGroup>("Canvas/ShopPanel").alpha = 0;
        Play.Run("click " + Bag + "1", "click " + Shop + "5");
        Assert.Equal("1x1", Held());
    }

    [Fact]
    public void KnapsackSlotsLiftSplitPutMergeAndSwapStacks()
    {
        Buy(1, 5);
        // Shift-clicking a stack of 5 lifts 3 and leaves 2: the held part gets the larger half.
        Play.Run("click " + Bag + "0 shift");
        Assert.Equal(("2x2 - - - - -", "2x3"), (Knapsack(), Held()));
        // Shift-clicking an empty slot puts down one unit, and a plain click puts down the rest.
        Play.Run("click " + Bag + "1 shift");
        Assert.Equal(("2x2 2x1 - - - -", "2x2"), (Knapsack(), Held()));
        Play.Run("click " + Bag + "2");
        Assert.Equal(("2x2 2x1 2x2 - - -", "-"), (Knapsack(), Held()));

        Buy(1, 7);
        // Nine more potions (2 and 7) stand in slot 0; dropping the held 2 on it fills it to 10
        // and keeps 1 held.
        Play.Run("click " + Bag + "2", "click " + Bag + "0");
        Assert.Equal(("2x10 2x1 - - - -", "2x1"), (Knapsack(), Held()));
        Play.Run("click " + Bag + "1");
        Assert.Equal(("2x10 2x2 - - - -", "-"), (Knapsack(), Held()));

        Buy(3, 1);
        Play.Run("click " + Bag + "2", "click " + Bag + "1");
        // Dropping onto a different item swaps them: the sword goes into slot 1 and the held
        // potions move to the hand.
        Assert.Equal(("2x10 4x1 - - - -", "2x2"), (Knapsack(), Held()));
    }

    [Fact]
    public void DoubleTapEquipsIntoTheMatchingSlotAndSendsTheOldItemBack()
    {
        Buy(5, 1);
        Buy(8, 1);
        Buy(3, 1);
        Buy(1, 1);
        // The helmet and the sword go to their equipment slots, but the potion cannot be equipped
        // and ends up held.
        Play.Run("tap2 " + Bag + "0", "tap2 " + Bag + "2", "tap2 " + Bag + "3", "frames 1");
        Assert.Equal(("6x1", "4x1", "- 9x1 - - - -", "2x1"), (Content(Info + "HeadSlot"), Content(Info + "MainHandSlot"), Knapsack(), Held()));
        // The panel's stat lines take in both equipped items, for example the third and fourth
        // read 12 and 15.
        Assert.Equal("力量：10\n智力：10\n敏捷：12\n耐力：15\n伤害：60\n\n\n命中等级：5\n暴击等级：15\n火焰抗性：3\n冰霜抗性：3\n", Properties());

        // The held potion is dropped back first; equipping helmet 9 then sends helmet 6 to the
        // first empty slot.
        Play.Run("click " + Bag + "3", "tap2 " + Bag + "1", "frames 1");
        Assert.Equal(("9x1", "6x1 - - 2x1 - -"), (Content(Info + "HeadSlot"), Knapsack()));
        Assert.Contains("敏捷：18\n耐力：25\n伤害：60", Properties());
    }

    [Fact]
    public void EquipmentSlotsLiftPutOnAndSwapOnlyMatchingItems()
    {
        Buy(5, 1);
        Buy(8, 1);
        Play.Run("tap2 " + Bag + "0", "click " + Info + "HeadSlot", "frames 1");
        Assert.Equal(("-", "6x1"), (Content(Info + "HeadSlot"), Held()));
        // Lifting the helmet returns the third and fourth stat lines to 10 and 10, so helmet 6
        // adds 2 and 5.
        Assert.Contains("敏捷：10\n耐力：10", Properties());

        // Slots of another kind refuse the helmet: both stay empty and it is still held.
        Play.Run("click " + Info + "ChestSlot", "click " + Info + "MainHandSlot");
        Assert.Equal(("-", "-", "6x1"), (Content(Info + "ChestSlot"), Content(Info + "MainHandSlot"), Held()));

        Play.Run("click " + Info + "HeadSlot", "frames 1");
        Assert.Equal(("6x1", "-"), (Content(Info + "HeadSlot"), Held()));
        Assert.Contains("敏捷：12\n耐力：15", Properties());

        // Putting helmet 9 onto the occupied head slot swaps them, and 6 goes back into the hand.
        Play.Run("click " + Bag + "1", "click " + Info + "HeadSlot", "frames 1");
        Assert.Equal(("9x1", "6x1"), (Content(Info + "HeadSlot"), Held()));
        Assert.Contains("敏捷：18\n耐力：25", Properties());
    }
}
