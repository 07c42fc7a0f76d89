/*
 * Runs the login screen. Clicking the confirm button shows a loading panel and loads scene index 2
 * asynchronously while updating a slider and a percent text. The scene is activated only once
 * loading reaches its held point.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;


public class Login : MonoBehaviour
{
    private Button m_SureBtn;
    public GameObject m_LoadUIPanel;//加载UI界面
    public Slider m_LoadSlider;//进度条
    public Text m_LoadProgressText;//加载进度文字
    void Awake()
    {
        // The path lookup needs an object named SureText under LoginPanel that has a Button, or
        // this line throws.
        m_SureBtn = GameObject.Find("LoginPanel/SureText").GetComponent<Button>();
        m_LoadUIPanel.SetActive(false);
    }
    void Start()
    {
        m_SureBtn.onClick.AddListener(LoadScenes);
    }
    void Update()
    {

    }
    /// <summary>
    /// 加载场景
    /// </summary>
    private void LoadScenes()
    {
        m_LoadUIPanel.SetActive(true);
        //进度条0-9之间平均分成10份，首先分成0-100，101等分，然后乘10分的进度
        StartCoroutine(Load(2));//加载场景
    }
    /// <summary>
    /// 协同加载场景,在游戏需要加载资源时使用进度条加载
    /// </summary>
    /// <param name="sceneIndex">场景数</param>
    /// <returns></returns>
    IEnumerator Load(int sceneIndex)
    {
        AsyncOperation ao = SceneManager.LoadSceneAsync(sceneIndex);
        ao.allowSceneActivation = false;
        // With allowSceneActivation false, Unity holds progress at 0.9 until activation is
        // allowed, so this loop ends there.
        while (ao.progress < 0.9f)//加载完后progress值==0.9,然后done值变为true，允许加载场景为true
        {
            m_LoadSlider.value = ao.progress;
            // The text rescales 0–0.9 to 0–100: progress 0.45 gives 0.45 / 9 * 10 * 100 = 50%.
            m_LoadProgressText.text = (int)(ao.progress / 9 * 10 * 100) + "%";
            yield return new WaitForEndOfFrame();
            
        }
        m_LoadSlider.value = 1;
        m_LoadProgressText.text = "100%";
        yield return new WaitForEndOfFrame();
        ao.allowSceneActivation = true;
    }

}
