using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds hit points and reacts to player hits with the combo count, damage number, knockback and
/// hit effect.
/// </summary>
public class Enemy : MonoBehaviour
{
    public GameObject m_DamageEffectPrefab;//击打特效
    public int m_EnemyHp = 1000;//敌人Hp
    public Transform hp_Position;
    private PlayerAttack m_PlayerAttack;
    private Animator m_EnemyAnim;
    private GameObject m_HpBarGo;// 血条
    private Slider m_HpBarSlider;
    private bl_HUDText m_HudText;// 伤害文字
    private float m_TotalHp;//总的Hp
    private Vector3 m_ScreenPos;
    private Vector3 worldPos;
    /// <summary>
    /// Handlers receive the enemy to damage. HP, animation and knockback go to that enemy, while
    /// the damage text and hp bar come from this one.
    /// </summary>
    public PlayerAttack.PlayerAttackHandler selfByAttack;
    void Start()
    {
        m_TotalHp = m_EnemyHp;
        m_EnemyAnim = GetComponent<Animator>();
        //加入敌人队列
        EnemyManager.Instance.m_EnemyGoList.Add(gameObject);
        m_PlayerAttack = GameMgr.Instance.Player.GetComponent<PlayerAttack>();
        // Start runs once per object, so a reused pooled enemy keeps a single subscription and a
        // single list entry.
        selfByAttack += EnemyUnderAttack;
        // Each enemy takes its own HUD-text object and points it at the scene object named Canvas.
        m_HudText = HpBarManager.Instance.GetHudText().GetComponent<bl_HUDText>();
        m_HudText.CanvasParent = GameObject.Find("Canvas").transform;
        worldPos = hp_Position.position;
        m_HpBarGo = HpBarManager.Instance.GetHpBar();
        m_HpBarSlider = m_HpBarGo.GetComponent<Slider>();
    }
    void OnEnable()
    {
        //从对象池取出时，死去的敌人回满血，重新取血条
        if (m_EnemyHp <= 0)
        {
            m_EnemyHp = (int)m_TotalHp;
            m_HpBarGo = HpBarManager.Instance.GetHpBar();
            m_HpBarSlider = m_HpBarGo.GetComponent<Slider>();
            m_HudText.gameObject.SetActive(true);
        }
    }
    void Update()
    {
        if (m_HpBarGo != null)
        {
            HpBarFollowEnemy();
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
            ObjPool.Instance.UnSpawn(gameObject);
            Debug.Log("Y收回");
        }
    }
    /// <summary>
    /// 敌人收到玩家攻击
    /// </summary>
    private void EnemyUnderAttack(Enemy enemy, int damage,float backward,float jumpheight)//传入伤害值
    {
        // Checks this enemy's HP. Once it is zero or below, hits add no combo, text or effect.
        if (m_EnemyHp <=0)
        {
            return;
        }
        Combo.Instance.ShowCombo();//连击数添加1
        enemy.m_EnemyAnim.SetTrigger("Hit");
        enemy.m_EnemyHp -= damage;
        m_HpBarSlider.value = m_EnemyHp / m_TotalHp;
        //伤害文字
        if (m_HudText!=null)
        {
            m_HudText.NewText(damage.ToString(), transform, Color.red, 49, 10f, 30f, 20f, bl_Guidance.Up);
        }
        // Knockback is the player's forward in world space, scaled by backward, plus jumpheight
        // upward. It is a relative 0.3 s tween that blends with other moves.
        enemy.transform.DOBlendableMoveBy(GameMgr.Instance.Player.transform.forward * backward + Vector3.up *jumpheight, 0.3f, false);
        //击打到敌人排涛光环

        Instantiate(m_DamageEffectPrefab, enemy.transform.position + Vector3.up, Quaternion.identity);

    }
    /// <summary>
    /// 血条跟随敌人，血少将血条和自己回池
    /// </summary>
    private void HpBarFollowEnemy()
    {
        // Shifts by half the screen so the centre becomes (0,0). For example, 1920×1080 maps
        // (960,540) to (0,0), which matches a centred RectTransform.
        m_ScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        m_ScreenPos.x -= Screen.width / 2;
        m_ScreenPos.y -= Screen.height / 2;
        m_ScreenPos.z = 0;
        if (m_HpBarGo!=null)
        {
            RectTransform rt = m_HpBarGo.transform as RectTransform;
            rt.localPosition = m_ScreenPos;
        } 
        // The bar is destroyed when empty, and the damage text is hidden two seconds later so the
        // last number stays readable.
        if (m_HpBarSlider.value<=0)
        {
            Destroy(m_HpBarGo);
            Invoke("HideHudText", 2);
        }
    }
    private void HideHudText()
    {
        m_HudText.gameObject.SetActive(false);
    }
    public void OnDisable()
    {
    }

}
