/*
 * Supplies hp bar and damage-text objects to enemies. Each Get call passes this GameObject and the
 * matching prefab to MyTool.AddChild and returns its result.
 */
using UnityEngine;
public class HpBarManager : MonoBehaviour
{
    public static HpBarManager Instance;
    public GameObject m_HpBarPrefab;//血条预制
    public GameObject m_HudTextPrefab;
    void Awake()
    {
        Instance = this;
    }
    public GameObject GetHpBar()
    {
        return MyTool.AddChild(gameObject, m_HpBarPrefab);
    }
    public GameObject GetHudText()
    {
        return MyTool.AddChild(gameObject, m_HudTextPrefab);
    }

}
