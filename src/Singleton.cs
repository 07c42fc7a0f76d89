/*
 * Stores itself as T in Awake and exposes it through the static Instance. The cast yields null if
 * the object is not a T.
 */
using UnityEngine;
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    public static T Instance { get { return _instance; } }
    void Awake()
    {
        _instance = this as T;
    }
}
