/*
 * Shop slot: a single-touch double tap buys the slot's item through ShopPanel, and a left click
 * while holding an item with the shop visible raises SellItemEvent. It replaces the base click
 * handling, so shop items are never picked up or placed here.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShopSlot : Slot
{
    public delegate void BuyItemHandler(Item item);
    public event BuyItemHandler BuyItemEvent;
    public delegate void SellItemHandler();
    public event SellItemHandler SellItemEvent;

    public static ShopSlot Instance;

    private void Awake() {
        // Each instance overwrites the static field, so it refers to the last ShopSlot to wake.
        Instance = this;
    }

    public override void OnPointerDown(PointerEventData eventData) {
        if (Input.touchCount == 1) {
            if (Input.GetTouch(0).tapCount == 2) {
                if (transform.childCount > 0) {
                    Item itemTmp = transform.GetChild(0).GetComponent<ItemUI>().Item;
                    BuyItemEvent += ShopPanel.Instance.SelfBuyItem;
                    ShopPanel.Instance.SelfBuyItem(itemTmp);
                }
            }
        }
        if (eventData.button == PointerEventData.InputButton.Left) {
            if (InventoryManager.Instance.IsPickedupItem) {
                // The panel counts as open only when its CanvasGroup alpha is exactly 1.
                if (ShopPanel.Instance.CanvasGroup.alpha == 1f) {
                    if (SellItemEvent != null) {
                        SellItemEvent();
                    }
                }
            }
        }
    }
}
