/*
 * Holds a shared list of enemy GameObjects, reached through Instance. Each Enemy adds itself in
 * Start.
 */
using UnityEngine;
using System.Collections.Generic;
public class EnemyManager : MonoBehaviour
{
    public static EnemyManager Instance;
    public List<GameObject> m_EnemyGoList = new List<GameObject>();
    void Awake()
    {
        Instance = this;
    }
}
