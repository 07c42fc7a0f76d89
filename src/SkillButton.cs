using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// The attack button and the skill buttons: pressing one plays its animation and attacks, releasing
/// it ends a skill's animation.
/// </summary>
public class SkillButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public SkillPosType m_SkillPosType;
    private PlayerAnim m_PlayerAnim;
    private PlayerAttack m_PlayerAttack;
    void Start()
    {
        m_PlayerAnim = GameMgr.Instance.Player.GetComponent<PlayerAnim>();
        m_PlayerAttack = GameMgr.Instance.Player.GetComponent<PlayerAttack>();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        m_PlayerAnim.OnAttackButtonClick(m_SkillPosType, true);
        m_PlayerAttack.Attack();
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        m_PlayerAnim.OnAttackButtonClick(m_SkillPosType, false);
    }
}
