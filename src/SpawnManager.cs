/*
 * Spawns a group of pooled enemies when the player comes near and recycles them when the player
 * leaves, using a four-state machine run in Update. NeverSpawn waits until the player is within
 * m_TriggerRange. Spawning places one pooled copy of a randomly chosen prefab at every spawn
 * point. HadSpawn waits until the player is farther than m_TriggerRange. Refresh returns each
 * listed enemy to ObjPool and starts over. enemyList links the spawn step to the return step.
 */
using UnityEngine;
using System.Collections.Generic;
public class SpawnManager : MonoBehaviour
{
    public GameObject[]  enemyPrefab;//生成的敌人预制
    public Transform[] m_SpawnPoint;//生成点
    private SpawnContext m_SpawnContext;
    public bool isSpawn = false;
    public List<GameObject> enemyList = new List<GameObject>();//复用用的List
    private Transform m_PlayerTran;
    private float m_PlayerToSpawnDistance;//玩家到生成点的距离
    public float m_TriggerRange = 50;//玩家距离多远生成
    public bool m_DragRange = true;
    public GameObject testOj;
    private SpawnState m_SpawnState;
    void Awake()
    {
        m_PlayerTran =GameMgr.Instance.Player.transform; 
    }
    void Start()
    {
        m_SpawnState = SpawnState.NeverSpawn;
    }
    void Update()
    {
        //计算生成点到玩家的距离
        m_PlayerToSpawnDistance = Vector3.Distance(transform.position, m_PlayerTran.position);
        //状态机
        switch (m_SpawnState)
        {
            //从未生成过
            case SpawnState.NeverSpawn:
                NeverSpawn(m_TriggerRange);
                break;
            case SpawnState.Spawning:
                // One prefab is chosen per spawn pass and used for all points. The int
                // Random.Range excludes Length, so for a non-empty array the index is always
                // valid.
                Spawning(enemyPrefab[UnityEngine.Random.Range(0,enemyPrefab.Length)]);
                break;
            case SpawnState.HadSpawn:
                HadSpawn(m_TriggerRange);
                break;
            case SpawnState.Refresh:
                RefreshSpawn(m_TriggerRange);
                break;

        }
    }
    //从未生成过
    private void NeverSpawn(float distance)
    {
        //如果敌人队列大于0则清空
        if (enemyList.Count>0)
        {
            // The list still holds the objects returned to the pool in Refresh, so it is cleared
            // here before the next pass adds new ones.
            enemyList.Clear();
        }
        if (m_PlayerToSpawnDistance<distance)//如果对象距离小于生成池距离，则从从未生成到生成
        {
            m_SpawnState = SpawnState.Spawning;
        }

    }
    //生成对象
    private GameObject Spawning(GameObject go)
    {
        GameObject goo = null;
        for (int i = 0; i < m_SpawnPoint.Length; i++)
        {
            //从对象池取出
            goo = ObjPool.Instance.OnSpawn(go);
            goo.transform.SetParent(m_SpawnPoint[i]);
            // The position and rotation are copied from the spawn point after parenting, so each
            // enemy starts exactly on its point.
            goo.transform.position = m_SpawnPoint[i].position;
            goo.transform.rotation = m_SpawnPoint[i].rotation;
            enemyList.Add(goo);
        }
        m_SpawnState = SpawnState.HadSpawn;//生成对象之后，生成对象状态变为HadSpawn
        // Returns the last object placed, or null when there are no spawn points. The Update call
        // ignores this value.
        return goo;
    }
    private void HadSpawn(float distance)
    {
        //如果已经生成对象，且对象距离大于生成池距离
        if (m_PlayerToSpawnDistance> m_TriggerRange)
        {
            m_SpawnState = SpawnState.Refresh;
        }
    }
    private void RefreshSpawn(float distance)
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            ObjPool.Instance.UnSpawn(enemyList[i]);
        }
        // Going back to NeverSpawn means enemies respawn as soon as the player re-enters the
        // trigger range.
        m_SpawnState = SpawnState.NeverSpawn;
    }

    void OnDrawGizmos()
    {
        if (m_DragRange)
        {
            Gizmos.color =Color.green;
            Gizmos.DrawWireSphere(transform.position, m_TriggerRange);//生成触发范围
            Gizmos.color = Color.red;
            // The red sphere is drawn 15 units inside the trigger range, for example at 35 for the
            // default 50.
            Gizmos.DrawWireSphere(transform.position, m_TriggerRange - 15);
        }
    }

}
