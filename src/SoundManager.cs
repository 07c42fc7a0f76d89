/*
 * Indexes the inspector-assigned clips by name in Start, and plays one by name on an AudioSource
 * the caller passes in.
 */
using UnityEngine;
using System.Collections.Generic;
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    //声音表
    public AudioClip[] m_AudioClipArray;
    private Dictionary<string, AudioClip> m_AudioClipDic = new Dictionary<string, AudioClip>();
    public AudioSource m_AudioSource;
    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        foreach (AudioClip clip in m_AudioClipArray)
        {

            // Dictionary.Add throws on a duplicate key, so two clips with the same name stop the
            // index from being built.
            m_AudioClipDic.Add(clip.name, clip);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void PlaySound(string audioName, AudioSource audioSource)
    {
        //通过字典获取AudioClip
        AudioClip clip = m_AudioClipDic.TryGet<string, AudioClip>(audioName);
        // PlayOneShot lets the clip overlap whatever the source is already playing.
        audioSource.PlayOneShot(clip);
    }
}
