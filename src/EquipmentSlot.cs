/*
 * Handles left clicks on a character equipment slot, so that an item can be equipped only when it
 * matches the slot's configured equip or weapon type. It works through the held item kept by
 * InventoryManager. After any change it restarts the PlayerInfo coroutine that recomputes the stat
 * text.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EquipmentSlot : Slot {

    public WeaponType m_WeaponType;
    public EquipType m_EquipType;

    public override void OnPointerDown(PointerEventData eventData) {
        if (eventData.button != PointerEventData.InputButton.Left) {
            return;
        }
        // This is set only when the slot or the held item actually changed, so the stats are
        // recomputed just then; a mismatched held item leaves everything untouched.
        bool isSetProperty = false;
        if (this.transform.childCount > 0) {
            ItemUI currentItemUI = this.transform.GetChild(0).GetComponent<ItemUI>();
            if (InventoryManager.Instance.IsPickedupItem) {
                ItemUI pickedItemUI = InventoryManager.Instance.PickedItem;
                if (IsMatchType(pickedItemUI)) {
                    currentItemUI.ExchangeItemUI(pickedItemUI, pickedItemUI.Count);
                    isSetProperty = true;
                }
            } else {
                // Picks up exactly one unit and destroys the slot's item view, which leaves the
                // slot empty.
                InventoryManager.Instance.PickUpItem(currentItemUI, 1);
                GameObject.DestroyImmediate(currentItemUI.gameObject);
                isSetProperty = true;
            }
        } else {
            if (InventoryManager.Instance.IsPickedupItem) {
                ItemUI pickedItemUI = InventoryManager.Instance.PickedItem;
                if (IsMatchType(pickedItemUI)) {
                    PutInSlot(pickedItemUI.Item);
                    InventoryManager.Instance.RemovePickedupItem(1);
                    isSetProperty = true;
                }
            }
        }
        if (isSetProperty) {
            PlayerInfo.Instance.StartCoroutine(PlayerInfo.Instance.UpdatePropertyText());
        }
    }

    public bool IsMatchType(ItemUI itemUi) {
        // An Equipment matches by EquipType and a Weapon matches by WeaponType; any other item
        // kind never matches this slot.
        if ((itemUi.Item is Equipment && ((Equipment)itemUi.Item).EquipType == this.m_EquipType)
            || (itemUi.Item is Weapon && ((Weapon)itemUi.Item).WeaponType == this.m_WeaponType)) {
            return true;
        } else {
            return false;
        }
    }
}
