using UnityEngine;

/// <summary>
/// The shop: its slots are stocked from m_ItemIdArray, a bought item goes to the knapsack, and a
/// held stack pressed on a shop slot is sold.
/// </summary>
public class ShopPanel : Inventory {
    private static ShopPanel _instance;
    public int[] m_ItemIdArray;//商店出售的物品id
    private CanvasGroup m_CanvasGroup;

    /// <summary>
    /// Found by the path "Canvas/ShopPanel".
    /// </summary>
    public static ShopPanel Instance {
        get {
            if (_instance == null) {
                _instance = GameObject.Find("Canvas/ShopPanel").GetComponent<ShopPanel>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The panel is visible at alpha 1.
    /// </summary>
    public CanvasGroup CanvasGroup {
        get {
            if (m_CanvasGroup == null) {
                m_CanvasGroup = GetComponent<CanvasGroup>();
            }
            return m_CanvasGroup;
        }
    }

    public override void Start() {
        base.Start();
        foreach (int id in m_ItemIdArray) {
            StoreItem(id);
        }
        foreach (ShopSlot slot in m_SlotArray) {
            slot.SellItemEvent += SellItem;
        }
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    public void SelfBuyItem(Item item) {
        Knapsack.Instance.StoreItem(item);
    }

    /// <summary>
    /// 出售手上的物品
    /// </summary>
    private void SellItem() {
        InventoryManager.Instance.RemovePickedupItem(InventoryManager.Instance.PickedItem.Count);
    }
}
