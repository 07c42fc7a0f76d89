/*
 * Base container for a panel of slots: Awake collects every Slot under the object, and StoreItem
 * places an item, given by id or by instance, into them. Items with capacity 1 take the first
 * empty slot. Stackable items first top up a same-id slot that is not full, then fall back to an
 * empty one.
 */
using UnityEngine;

public class Inventory : MonoBehaviour {
    /// <summary>
    /// Filled in Awake in hierarchy order, and that order decides which slot is found first.
    /// </summary>
    protected Slot[] m_SlotArray;

    public virtual void Awake() {
        m_SlotArray = this.GetComponentsInChildren<Slot>();
    }

    public virtual void Start() {
    }

    public virtual void Update() {
    }

    public bool StoreItem(int id) {
        Item newItem = InventoryManager.Instance.GetItemById(id);
        return StoreItem(newItem);
    }

    /// <summary>
    /// Returns false for a null item or when no slot can take it; a same-id slot receives one more
    /// unit through PutInSlot.
    /// </summary>
    public bool StoreItem(Item item) {
        if (item == null) {
            Debug.Log("item's id is not exist");
            return false;
        }
        if (item.Capacity == 1) {
            Slot slot = GetEmptySlot();
            if (slot == null) {
                Debug.Log("EmptySlot is not exist");
                return false;
            }
            slot.PutInSlot(item);
        } else {
            Slot slot = GetSameIDSlot(item);
            if (slot != null) {
                slot.PutInSlot(item);
            } else {
                Debug.Log("SameSlot is not exist.Please get EmptySlot!");
                Slot emptySlot = GetEmptySlot();
                if (emptySlot == null) {
                    Debug.Log("EmptySlot is not exist either");
                    return false;
                }
                emptySlot.PutInSlot(item);
            }
        }
        return true;
    }

    private Slot GetEmptySlot() {
        foreach (Slot slot in m_SlotArray) {
            if (slot.transform.childCount == 0) {
                return slot;
            }
        }
        return null;
    }

    private Slot GetSameIDSlot(Item item) {
        foreach (Slot slot in m_SlotArray) {
            if (slot.transform.childCount >= 1 && slot.GetItemID() == item.ID && !slot.isFulled()) {
                return slot;
            }
        }
        return null;
    }
}
