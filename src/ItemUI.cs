/*
 * View of one stack, in a slot or under the cursor. It holds the Item and Count, shows the item's
 * sprite from Resources and shows a count label. Every count change rewrites the label, which
 * stays blank for items with capacity 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUI : MonoBehaviour {
    private Text m_CountText;
    private Image m_ItemImage;

    public int Count { get; set; }
    public Item Item { get; set; }
    public Image ItemImage {
        // The Image and Text components are fetched on first use and cached, so the setters do not
        // rely on any initialisation order.
        get {
            if (m_ItemImage == null) {
                m_ItemImage = GetComponent<Image>();
            }
            return m_ItemImage;
        }
    }
    public Text CountText {
        get {
            if (m_CountText == null) {
                m_CountText = GetComponentInChildren<Text>();
            }
            return m_CountText;
        }
    }

    public void SetItemUI(Item item, int count = 1) {
        this.Item = item;
        this.Count = count;
        this.ItemImage.sprite = Resources.Load<Sprite>(item.SpritePath);
        if (this.Item.Capacity == 1) {
            this.CountText.text = string.Empty;
        } else {
            this.CountText.text = this.Count.ToString();
        }
    }

    public void AddCount(int count = 1) {
        this.Count += count;
        if (this.Item.Capacity == 1) {
            this.CountText.text = string.Empty;
        } else {
            this.CountText.text = this.Count.ToString();
        }
    }

    public void ReduceCount(int count = 1) {
        this.Count -= count;
        if (this.Item.Capacity == 1) {
            this.CountText.text = string.Empty;
        } else {
            this.CountText.text = this.Count.ToString();
        }
    }

    /// <summary>
    /// Both values of the other view are saved first because SetItemUI on it overwrites them; the
    /// result swaps item and count between the two views.
    /// </summary>
    public void ExchangeItemUI(ItemUI itemUI, int count=1) {
        Item tempItem = itemUI.Item;
        int tempCount = itemUI.Count;
        itemUI.SetItemUI(this.Item, this.Count);
        this.SetItemUI(tempItem, tempCount);
    }

    public void ShowItemUI() {
        this.gameObject.SetActive(true);
        // Moving it to the last sibling makes it render above its siblings.
        this.transform.SetAsLastSibling();
    }

    public void HideItemUI() {
        this.gameObject.SetActive(false);
    }

    public void SetPickItemPos(Vector2 pos) {
        this.transform.localPosition = pos;
    }
}
