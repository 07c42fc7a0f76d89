using UnityEngine;
/// <summary>
/// The player's attack on the enemies around it, and its own hit points that the enemies' attacks
/// take from.
/// </summary>
public class PlayerAttack : MonoBehaviour
{
    public delegate void PlayerAttackHandler(Enemy enemy, int damage, float backward, float jumpheight);
    /// <summary>
    /// EnemyMove invokes this with its damage.
    /// </summary>
    public EnemyMove.EnemyAttack playerByAttack;
    public int m_PlayerHp = 1000;//玩家Hp
    public int m_AttackDamage = 100;//攻击伤害
    public float m_AttackRange = 3f;//攻击范围
    public float m_Backward = 1f;//击退距离
    public float m_JumpHeight = 0.5f;//击飞高度
    public string m_AttackSound = "Attack";//攻击音效
    private AudioSource m_AudioSource;
    void Awake()
    {
        m_AudioSource = GetComponent<AudioSource>();
        playerByAttack = PlayerUnderAttack;
    }
    /// <summary>
    /// 玩家受到敌人攻击
    /// </summary>
    private void PlayerUnderAttack(int damage)
    {
        m_PlayerHp -= damage;
    }
    /// <summary>
    /// 攻击范围内的所有敌人
    /// </summary>
    public void Attack()
    {
        SoundManager.Instance.PlaySound(m_AttackSound, m_AudioSource);
        foreach (GameObject go in EnemyManager.Instance.m_EnemyGoList)
        {
            if (go.activeInHierarchy && Vector3.Distance(transform.position, go.transform.position) < m_AttackRange)
            {
                Enemy enemy = go.GetComponent<Enemy>();
                enemy.selfByAttack(enemy, m_AttackDamage, m_Backward, m_JumpHeight);
            }
        }
    }
}
