/*
 * Central item service and cursor state: on Awake it builds the item catalogue from a JSON text
 * resource, and afterwards it serves lookups by id, shows the tooltip and tracks the item held
 * under the pointer. The held item is one shared ItemUI found by name in Start. PickUpItem fills
 * and shows it, and RemovePickedupItem decrements it and clears the held flag at zero. Slots read
 * IsPickedupItem and PickedItem to decide what a click does. Update keeps the tooltip and the held
 * item following the mouse in canvas space.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryManager : MonoBehaviour {
    private static InventoryManager _instance;
    private List<Item> m_ItemList;
    private ToolTip m_ToolTip;
    private Canvas m_Canvas;
    private bool m_IsShowToolTip;
    private bool m_IsPickedupItem;
    private ItemUI m_PickedItem;

    private InventoryManager() {
    }

    public static InventoryManager Instance {
        get {
            // Looked up lazily by GameObject name and then cached, so a scene object named
            // InventoryManager that carries this component must exist.
            if (_instance == null) {
                _instance = GameObject.Find("InventoryManager").GetComponent<InventoryManager>();
            }
            return _instance;
        }
    }

    private void Awake() {
        // Parsing in Awake makes the catalogue available before any Start that stores items by id.
        ParseItemJson();
    }

    public bool IsPickedupItem {
        get { return m_IsPickedupItem; }
    }

    public ItemUI PickedItem {
        get { return m_PickedItem; }
    }

    private void Start() {
        m_ToolTip = FindObjectOfType<ToolTip>();
        m_Canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        m_PickedItem = GameObject.Find("PickedItem").GetComponent<ItemUI>();
        PickedItem.HideItemUI();
    }

    private void Update() {
        if (m_IsShowToolTip) {
            Vector2 localPos;
            // A null camera converts the mouse point for a Screen Space Overlay canvas. The
            // tooltip is then placed 20 units right of and 10 units above the cursor and moved to
            // the last sibling, so it draws above the other UI.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Canvas.transform as RectTransform, Input.mousePosition, null, out  localPos);
            m_ToolTip.SetToolTipPos(localPos + new Vector2(20f, 10f));
            m_ToolTip.transform.SetAsLastSibling();
        }
        // This runs whenever the held-item object exists, even while it is hidden, so it is
        // already at the cursor when shown.
        if (m_PickedItem) {
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Canvas.transform as RectTransform, Input.mousePosition, null, out  localPos);
            m_PickedItem.SetPickItemPos(localPos);
        }
    }

    private void ParseItemJson() {
        m_ItemList = new List<Item>();
        // Expects a JSON array at Resources/Config/Item. Each entry's type, quality and subtype
        // strings must match enum names exactly, because Enum.Parse throws otherwise.
        TextAsset itemAsset = Resources.Load<TextAsset>("Config/Item");
        JSONObject itemJson = new JSONObject(itemAsset.text);
        foreach (JSONObject itemJsonObject in itemJson.list) {
            Item newItem = null;
            int id = (int)itemJsonObject["id"].n;
            string name = itemJsonObject["name"].str;
            Quality quality = (Quality)System.Enum.Parse(typeof(Quality), itemJsonObject["quality"].str);
            string description = itemJsonObject["description"].str;
            int capacity = (int)itemJsonObject["capacity"].n;
            int buyPrice = (int)itemJsonObject["buyPrice"].n;
            int sellPrice = (int)itemJsonObject["sellPrice"].n;
            string spritePath = itemJsonObject["spritePath"].str;
            ItemType itemType = (ItemType)System.Enum.Parse(typeof(ItemType), itemJsonObject["type"].str);
            switch (itemType) {
                case ItemType.Material:
                    newItem = new ItemMaterial(id, name, description, capacity, buyPrice, sellPrice, spritePath, quality, itemType);
                    break;
                case ItemType.Consumable:
                    int hp = (int)itemJsonObject["hp"].n;
                    int mp = (int)itemJsonObject["mp"].n;
                    ConsumableType consumableType = (ConsumableType)System.Enum.Parse(typeof(ConsumableType), itemJsonObject["consumableType"].str);
                    newItem = new Consumable(consumableType, hp, mp, id, name, description, capacity, buyPrice, sellPrice, spritePath, quality, itemType);
                    break;
                case ItemType.Weapon:
                    int damage = (int)itemJsonObject["damage"].n;
                    int criticalRating = (int)itemJsonObject["criticalRating"].n;   //暴击等级
                    WeaponType weaponType = (WeaponType)System.Enum.Parse(typeof(WeaponType), itemJsonObject["weaponType"].str);
                    newItem = new Weapon(criticalRating, damage, weaponType, id, name, description, capacity, buyPrice, sellPrice, spritePath, quality, itemType);
                    break;
                case ItemType.Equipment:
                    int stamina = (int)itemJsonObject["stamina"].n;
                    int agility = (int)itemJsonObject["agility"].n;
                    int fireResistance = (int)itemJsonObject["fireResistance"].n;
                    int iceResistance = (int)itemJsonObject["iceResistance"].n;
                    // This entry's key is EquipType, capitalised unlike the other keys.
                    EquipType equipType = (EquipType)System.Enum.Parse(typeof(EquipType), itemJsonObject["EquipType"].str);
                    newItem = new Equipment(agility, stamina, fireResistance, iceResistance, equipType, id, name, description, capacity, buyPrice, sellPrice, spritePath, quality, itemType);
                    break;
            }
            m_ItemList.Add(newItem);
        }
    }

    /// <summary>
    /// A linear search that returns the first item with that id, or null when none matches.
    /// </summary>
    public Item GetItemById(int id) {
        foreach (Item item in m_ItemList) {
            if (item.ID == id) {
                return item;
            }
        }
        return null;
    }

    public void ShowToolTip(string text, string spritePath) {
        m_IsShowToolTip = true;
        m_ToolTip.Show(text, spritePath);
        // Uses a fixed sibling index here; Update then moves the tooltip to the last sibling each
        // frame while it is shown.
        m_ToolTip.transform.SetSiblingIndex(20);
    }

    public void HideToolTip() {
        m_IsShowToolTip = false;
        m_ToolTip.Hide();
    }

    public void PickUpItem(ItemUI itemUI, int count = 1) {
        // Copies only the item reference and count into the shared held view; the caller must
        // remove or shrink the source itself.
        m_PickedItem.SetItemUI(itemUI.Item, count);
        m_PickedItem.ShowItemUI();
        m_IsPickedupItem = true;
    }

    public void RemovePickedupItem(int count = 1) {
        m_PickedItem.ReduceCount(count);
        // At zero or below the hold ends, with the flag cleared and the view hidden; for example,
        // holding 3 and removing 3 ends it.
        if (m_PickedItem.Count <= 0) {
            m_IsPickedupItem = false;
            m_PickedItem.HideItemUI();
        }
    }
}
