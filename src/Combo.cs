/*
 * Shows a hit-combo counter. Each ShowCombo call adds one to the count, displays the number, plays
 * a scale and shake tween and restarts a 2-second timer. When the timer runs out, Update hides the
 * object and resets the count to zero. Enemy reaches it through the static Instance set in Awake.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class Combo : MonoBehaviour
{
    public static Combo Instance;
    private Image m_ComboImage;
    private int m_ComboCount=0;//计算连击数
    private float m_ComboTime = 2f;//连击持续时间
    private float m_Timer;
    private Text m_NumberText;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
     m_ComboImage = GetComponent<Image>();
     m_NumberText = GetComponentInChildren<Text>();
     // The Image sits on this same GameObject, so this hides the whole counter until the first
     // ShowCombo.
     m_ComboImage.gameObject.SetActive(false);
    }
    void Update()
    {
        m_Timer -= Time.deltaTime;
        if (m_Timer<=0)
        {
            gameObject.SetActive(false);
            m_ComboCount = 0;
        }
    }
    public void ShowCombo()
    {
        //每放技能时显示连击数
        m_Timer = m_ComboTime;
        m_ComboImage.gameObject.SetActive(true);
        m_ComboCount++;
        m_NumberText.text = m_ComboCount.ToString();
        // The scale is reset before the tween, so each hit animates again from normal size up to
        // 1.2 over 0.5 s.
        transform.localScale = Vector3.one;
        transform.DOScale(1.2f, 0.5f);
        transform.DOShakePosition(1f, 15f, 10, 90, false);
    }
    public void HideCombo()
    {
        m_ComboImage.gameObject.SetActive(false);
    }



}
