/*
 * Drives an enemy's chase, attack, patrol and death through its Animator and Rigidbody. Update
 * calls Move each frame. While the Enemy's hp is above zero, it chases the player inside
 * m_SearchRange, stops and attacks inside m_EnemyAttackDistance, and otherwise wanders between
 * random points near its spawn. At zero hp it plays the death animation, turns physics off and
 * starts DestroyEnemy, which hands the object back to ObjPool. OnEnable undoes the death settings
 * when the pool reuses the enemy. The player distance is refreshed on a 0.1 s timer, not every
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class EnemyMove : MonoBehaviour
{
    public bool m_IsDrawSearchRange=true;
    public float m_SearchRange = 8;//搜寻玩家的范围
    public float m_EnemyRunSpeed = 4f;//敌人跑动速度
    public float m_EnemyWalkSpeed = 1.5f;//敌人走动速度
    public float m_EnemyRotation = 2f;//敌人旋转速度
    [Range(2,4)]
    public float m_StayTime;//敌人待机时间
    public float m_EnemyAttackDistance = 2f;//敌人攻击距离
    public int m_EnemyDamage = 20;//敌人攻击伤害
    public float m_AttackRate = 1.5f;//敌人攻击频率
    /// <summary>
    /// Starting at 1 instead of 0 makes the first strike come sooner: with m_AttackRate 1.5 it
    /// fires after about 0.5 s in attack range.
    /// </summary>
    private float m_AttackTimer=1;
    /// <summary>
    /// Set in Start and then reused by RandomPatrol as the current patrol target, so after the
    /// first patrol step it no longer holds the spawn position.
    /// </summary>
    public Vector3 m_EnemyBornPoint;//敌人出生点
    private Enemy m_Enemy;
    private Transform m_PlayerTran;
    private PlayerAttack m_PlayerAttack;
    private Animator m_EnemyAnim;
    private Rigidbody m_EnemyRig;
    private BoxCollider m_EnemyCollider;
    private EnemyState m_EnemyState;
    
    private float m_CurrentDistance;//玩家到敌人的距离
    private Vector3 RPoint;//随机巡逻点
    private bool m_IsDead = false;
    public delegate void EnemyAttack(int damage);
    public EnemyAttack EnemyAttackEvent;

    void Awake()
    {
        m_PlayerTran = GameMgr.Instance.Player.transform;
        m_PlayerAttack = m_PlayerTran.GetComponent<PlayerAttack>();
        m_Enemy = GetComponent<Enemy>();
        m_EnemyAnim = GetComponent<Animator>();
        m_EnemyRig =GetComponent<Rigidbody>();
        m_EnemyCollider = GetComponent<BoxCollider>();
    }
    void OnEnable()
    {
        //从对象池取出时，死去的敌人复活
        if (m_IsDead)
        {
            // Reverses each setting that the death branch of Move applies, so a pooled enemy comes
            // back animated, solid and affected by physics.
            m_EnemyAnim.SetBool("IsDead", false);
            m_EnemyRig.isKinematic = false;
            m_EnemyCollider.isTrigger = false;
            m_IsDead = false;
        }
    }
    void Start()
    {
        // m_CurrentDistance is only updated ten times a second, so Move's range checks can use a
        // value up to 0.1 s old.
        InvokeRepeating("CalcDistance", 0, 0.1f);
        m_EnemyBornPoint = transform.position;//敌人的出生点
        m_EnemyState = EnemyState.Idle;

    }
    void Update()
    {
        Move();
    }

    private void Idle()//处于待机或攻击状态
    {
        m_EnemyAnim.SetBool("IsRun", false);
        m_EnemyAnim.SetBool("IsWalk", false);
    }

    /// <summary>
    /// 随机巡逻
    /// </summary>
    private void RandomPatrol()
    {
        // 敌人距离巡逻点大于2m则一直走，小于2m则停下
        if (Vector3.Distance(transform.position, m_EnemyBornPoint) > 2)
        {
            m_EnemyAnim.SetBool("IsRun", false);
            m_EnemyAnim.SetBool("IsWalk", true);
            Quaternion rota1 = Quaternion.LookRotation(m_EnemyBornPoint - transform.position);//当前敌人朝出生点为随机巡逻点的方向
            transform.rotation = Quaternion.Lerp(transform.rotation, rota1, Time.deltaTime * m_EnemyRotation);

            // The enemy moves along its current facing rather than straight at the target, so it
            // curves in as the Lerp turns it.
            m_EnemyRig.MovePosition(transform.position + transform.forward * Time.deltaTime * m_EnemyWalkSpeed);
        }
        else//如果敌人达到第一个随机巡逻点，则在出生点周围随机给出一个巡逻点
        {
            // m_StayTime counts down each frame while the enemy idles at the point. Once it
            // reaches zero, a new point is chosen.
            if (m_StayTime > 0)//停留一段时间后找到下一个巡逻点
            {
                Idle();
                m_StayTime -= Time.deltaTime;
                return;

            }
            // The int overload of Random.Range excludes the upper bound, so each axis shifts by -5
            // to 4 whole units from the previous patrol point, not from the original spawn. The y
            // value follows the enemy's current height.
            m_EnemyBornPoint = new Vector3(m_EnemyBornPoint.x + Random.Range(-5, 5), transform.position.y, m_EnemyBornPoint.z + Random.Range(-5, 5));
            // The int overload is used again, so the next wait is 2 or 3 seconds.
            m_StayTime = Random.Range(2, 4);
        }
    }
    private void Move()
    {
        // Alive means the Enemy component's hp is above zero and no death has been processed yet.
        if (m_Enemy.m_EnemyHp > 0 && !m_IsDead)
        {
            if (m_CurrentDistance < m_SearchRange)//如果对象距离敌人小于敌人搜寻范围
            {
                // Turns toward the player while it is in range. RandomPatrol turns toward its
                // patrol point instead.
                Vector3 dir = m_PlayerTran.position - transform.position;
                Quaternion rota2 = Quaternion.LookRotation(dir);
                transform.rotation = Quaternion.Lerp(transform.rotation, rota2, m_EnemyRotation * Time.deltaTime);
                m_EnemyAnim.SetBool("IsRun", true);
                m_EnemyAnim.SetBool("IsWalk", false);
                m_EnemyRig.MovePosition(transform.position + transform.forward * Time.deltaTime * m_EnemyRunSpeed);

                //敌人攻击动作
                if (m_CurrentDistance < m_EnemyAttackDistance)
                {
                    // Inside attack distance the enemy holds its current position and only keeps
                    // turning toward the player.
                    m_EnemyRig.MovePosition(transform.position );
                    m_EnemyAnim.SetBool("IsRun", false);
                    //敌人攻击CD结束后，攻击
                    m_AttackTimer += Time.deltaTime;
                    if (m_AttackTimer>m_AttackRate)
                    {
                        m_EnemyAnim.SetTrigger("Attack");
                        // The player's playerByAttack delegate is stored in EnemyAttackEvent and
                        // invoked with m_EnemyDamage. The timer is then reset, so the next strike
                        // waits another m_AttackRate seconds.
                        EnemyAttackEvent = m_PlayerAttack.playerByAttack;
                        m_PlayerAttack.playerByAttack.Invoke(m_EnemyDamage);
                        m_AttackTimer = 0;
                    }
                   
                }
                else
                {
                    m_EnemyRig.MovePosition(transform.position + transform.forward * Time.deltaTime * m_EnemyRunSpeed);
                    m_EnemyAnim.SetBool("IsRun", true);
                }
               
            }
            else//对象距离大于搜寻范围后，随机移动
            {
                RandomPatrol();
            }
        }
        else//敌人死亡
        {
            // A kinematic body and trigger collider stop the corpse from being pushed or blocking
            // others. m_IsDead makes OnEnable revive it when it is reused.
            m_EnemyAnim.SetBool("IsDead", true);
            m_EnemyRig.isKinematic = true;
            m_EnemyCollider.isTrigger=true;
            m_IsDead = true;
            StartCoroutine("DestroyEnemy");
        }
    }

    /// <summary>
    /// 计算玩家距离怪物的距离
    /// </summary>
    private void CalcDistance()
    {
        m_CurrentDistance = Vector3.Distance(transform.position, m_PlayerTran.position);
    }
    void OnDrawGizmos()
    {
        if (m_IsDrawSearchRange)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(transform.position, m_SearchRange);
        }
    }        
    IEnumerator DestroyEnemy()
    {
        // After a 4-second wait, the body is translated down by one frame's step. It is returned
        // to ObjPool only if its y is already below -5.
        yield return new WaitForSeconds(4);
        transform.Translate(Vector3.down * Time.deltaTime);
        if (transform.position.y<-5)
        {
            ObjPool.Instance.UnSpawn(gameObject);
        }
    }
}
