/*
 * Base inventory slot. It holds at most one ItemUI child that represents the stack, shows the
 * tooltip on hover, and on click moves items between itself and the held item managed by
 * InventoryManager. PutInSlot creates that child from m_ItemPrefab or adds one unit to it, and the
 * other methods read the first child. Inventory uses GetItemID and isFulled to find stackable
 * slots, and a double tap on equipment hands the item to PlayerInfo.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler {
    public GameObject m_ItemPrefab;

    public virtual void Update() {
    }

    /// <summary>
    /// 向格子中放入物品
    /// </summary>
    public void PutInSlot(Item item) {
        if (transform.childCount == 0) {
            // An empty slot gets a new item view parented to it, centered, at unit scale and with
            // count 1.
            GameObject newItemGo = Instantiate(m_ItemPrefab);
            newItemGo.transform.SetParent(this.gameObject.transform);
            newItemGo.transform.localPosition = Vector3.zero;
            newItemGo.transform.localScale = Vector3.one;
            newItemGo.GetComponent<ItemUI>().SetItemUI(item);
        } else {
            // An occupied slot only gains one unit, and the argument is not checked, so callers
            // must pass only the item already stored here.
            transform.GetChild(0).GetComponent<ItemUI>().AddCount();
        }
    }

    /// <summary>
    /// 获得格子中的物品ID
    /// </summary>
    public int GetItemID() {
        // Assumes a child exists, so callers check childCount first.
        return transform.GetChild(0).GetComponent<ItemUI>().Item.ID;
    }

    /// <summary>
    /// 是否装满
    /// </summary>
    public bool isFulled() {
        ItemUI itemUi = transform.GetChild(0).GetComponent<ItemUI>();
        // The slot is full when the count reaches the item's capacity.
        return itemUi.Count >= itemUi.Item.Capacity ? true : false;
    }
    public void OnPointerEnter(PointerEventData eventData) {
        if (transform.childCount > 0) {
            Item currentItem = transform.GetChild(0).GetComponent<ItemUI>().Item;
            string toolTipText = currentItem.GetToolTipText();
            string spritePath = currentItem.SpritePath;
            InventoryManager.Instance.ShowToolTip(toolTipText, spritePath);
        }
    }

    public void OnPointerExit(PointerEventData eventData) {
        InventoryManager.Instance.HideToolTip();
    }

    public virtual void OnPointerDown(PointerEventData eventData) {
        // A single-touch double tap on an equipment or weapon item, while nothing is held, removes
        // its view and equips the item. Because DestroyImmediate detaches the child at once, the
        // click handling below sees an empty slot.
        if (transform.childCount > 0) {
            if (!InventoryManager.Instance.IsPickedupItem) {
                if (Input.touchCount == 1) {
                    if (Input.GetTouch(0).tapCount == 2) {
                        ItemUI temp = transform.GetChild(0).GetComponent<ItemUI>();
                        if (temp.Item is Equipment || temp.Item is Weapon) {
                            GameObject.DestroyImmediate(temp.gameObject);
                            PlayerInfo.Instance.PutOn(temp);
                            InventoryManager.Instance.HideToolTip();
                            PlayerInfo.Instance.StartCoroutine(PlayerInfo.Instance.UpdatePropertyText());
                        }
                    }
                }
            }
        }
        if (eventData.button != PointerEventData.InputButton.Left) {
            return;
        }
        if (transform.childCount > 0) {
            ItemUI currentItemUI = transform.GetChild(0).GetComponent<ItemUI>();
            if (InventoryManager.Instance.IsPickedupItem) {
                ItemUI pickedItemUI = InventoryManager.Instance.PickedItem;
                // With the same item id, the held stack merges into this one. Shift adds one unit
                // if there is room. Otherwise the free room decides: for example, capacity 10,
                // count 7 and 5 held gives room 3, so 3 move and 2 stay held.
                if (currentItemUI.Item.ID == pickedItemUI.Item.ID) {
                    if (Input.GetKey(KeyCode.LeftShift)) {
                        if (currentItemUI.Item.Capacity > currentItemUI.Count) {
                            currentItemUI.AddCount();
                            InventoryManager.Instance.RemovePickedupItem();
                        }
                    } else {
                        int restCap = currentItemUI.Item.Capacity - currentItemUI.Count;
                        if (restCap >= pickedItemUI.Count) {
                            currentItemUI.AddCount(pickedItemUI.Count);
                            InventoryManager.Instance.RemovePickedupItem(pickedItemUI.Count);
                        } else {
                            currentItemUI.AddCount(restCap);
                            InventoryManager.Instance.RemovePickedupItem(restCap);
                        }
                    }
                } else {
                    // Different items swap between the slot and the cursor.
                    currentItemUI.ExchangeItemUI(pickedItemUI, pickedItemUI.Count);
                }
            } else {
                if (Input.GetKey(KeyCode.LeftShift)) {
                    // Shift picks up half, rounded up; for example, 5 gives 3 picked and 2 left.
                    int tempCount = (currentItemUI.Count + 1) / 2;
                    InventoryManager.Instance.PickUpItem(currentItemUI, tempCount);
                    currentItemUI.ReduceCount(tempCount);
                } else {
                    InventoryManager.Instance.PickUpItem(currentItemUI, currentItemUI.Count);
                    Destroy(currentItemUI.gameObject);
                }
            }
        } else {
            if (InventoryManager.Instance.IsPickedupItem) {
                ItemUI pickedItemUI = InventoryManager.Instance.PickedItem;
                if (Input.GetKey(KeyCode.LeftShift)) {
                    PutInSlot(pickedItemUI.Item);
                    InventoryManager.Instance.RemovePickedupItem();
                } else {
                    // Each PutInSlot call adds one unit, the first call creating the view, so the
                    // stack ends with the held count; the held count is removed only after the
                    // loop.
                    for (int i = 0; i < pickedItemUI.Count; i++) {
                        PutInSlot(pickedItemUI.Item);
                    }
                    InventoryManager.Instance.RemovePickedupItem(pickedItemUI.Count);
                }
            }
        }
    }
}
