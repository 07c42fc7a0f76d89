/*
 * Publishes the Player-tagged GameObject through Instance. EnemyMove and SpawnManager read it in
 * their own Awake, so this Awake has to run before theirs.
 */
using UnityEngine;
public class GameMgr : MonoBehaviour
{
    public static GameMgr Instance;
    private GameObject m_Player;
    public GameObject Player //玩家的GameObject
    {
        get { return m_Player; }
    }

    void Awake()
    {
        Instance = this;
        m_Player = GameObject.FindGameObjectWithTag("Player");
    }
    void Start()
    {

    }
    void Update()
    {

    }



}
