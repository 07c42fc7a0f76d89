/*
 * Drives the player's Animator from movement and input: each frame the run flag follows Rigidbody
 * speed or an enabled NavMeshAgent, and button events fire an attack trigger or set a numbered
 * skill bool.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerAnim : MonoBehaviour
{
    private Rigidbody m_PlayerRig;

    private Animator m_PlayerAnim;

    private NavMeshAgent m_PlayerNav;
    // Start is called before the first frame update
    void Start()
    {
        m_PlayerAnim = GetComponent<Animator>();

        m_PlayerRig = GetComponent<Rigidbody>();

        m_PlayerNav = GetComponent<NavMeshAgent>();

        m_PlayerRig.velocity = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        // Running counts as soon as the NavMeshAgent is enabled, even while the body has no
        // velocity.
        if (m_PlayerRig.velocity.magnitude > 0 || m_PlayerNav.enabled)
        {
            m_PlayerAnim.SetBool("IsRun", true);

            // The complement of FreezePosition unfreezes position but sets every other flag bit,
            // so all rotation axes stay frozen.
            m_PlayerRig.constraints = ~RigidbodyConstraints.FreezePosition;
        }
        else
        {
            m_PlayerAnim.SetBool("IsRun", false);
        }
    }

    public void OnAttackButtonClick(SkillPosType skillPosType, bool isPress)
    {
        if (skillPosType == SkillPosType.Attack)
        {
            if (isPress)
            {
                // The trigger fires only on press; releasing Attack does nothing.
                m_PlayerAnim.SetTrigger("Attack");
            }
        }
        else
        {
            // The parameter name comes from the enum's int value, so a type whose value is 2 sets
            // "Skill2", held true while pressed.
            m_PlayerAnim.SetBool("Skill" + (int)skillPosType, isPress);
        }
    }
}
