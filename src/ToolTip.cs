using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item tooltip: its text, the item's sprite in the child image, and a CanvasGroup that shows
/// or hides it.
/// </summary>
public class ToolTip : MonoBehaviour {
    private Text m_ToolTipText;
    private Image m_ItemImage;
    private CanvasGroup m_CanvasGroup;

    private void Awake() {
        m_ToolTipText = GetComponent<Text>();
        m_ItemImage = GetComponentInChildren<Image>();
        m_CanvasGroup = GetComponent<CanvasGroup>();
        Hide();
    }

    public void Show(string text, string spritePath) {
        m_ToolTipText.text = text;
        m_ItemImage.sprite = Resources.Load<Sprite>(spritePath);
        m_CanvasGroup.alpha = 1;
    }

    public void Hide() {
        m_CanvasGroup.alpha = 0;
    }

    public void SetToolTipPos(Vector2 pos) {
        this.transform.localPosition = pos;
    }
}
