using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 对象池. Objects put away are kept by name, deactivated, and handed out again before any new one
/// is instantiated.
/// </summary>
public class ObjPool : Singleton<ObjPool>
{
    private Dictionary<string, List<GameObject>> m_PoolDic = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// 从池中取出
    /// </summary>
    public GameObject OnSpawn(GameObject prefab)
    {
        List<GameObject> pool = m_PoolDic.TryGet(prefab.name);
        if (pool != null && pool.Count > 0)
        {
            GameObject go = pool[0];
            pool.RemoveAt(0);
            go.SetActive(true);
            return go;
        }
        GameObject newGo = Instantiate(prefab);
        // Named as the prefab, so that UnSpawn finds its pool.
        newGo.name = prefab.name;
        return newGo;
    }
    /// <summary>
    /// 放回池中. An object already put away is not kept twice.
    /// </summary>
    public void UnSpawn(GameObject go)
    {
        if (!m_PoolDic.ContainsKey(go.name))
        {
            m_PoolDic.Add(go.name, new List<GameObject>());
        }
        if (!m_PoolDic[go.name].Contains(go))
        {
            m_PoolDic[go.name].Add(go);
        }
        go.SetActive(false);
    }
}
