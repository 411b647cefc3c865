using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary> 加载场景初始化 游戏开始会用 </summary>
public class LineGenerator : MonoBehaviour
{
    
    public Text fpsText;
    private float m_LastUpdateShowTime = 0f; //上一次更新帧率的时间;

    private int m_FrameUpdate;//1秒钟对帧数进行更新的次数;

    private float m_FPS; 
    private float m_UpdateShowDeltaTime = 0.01f;//更新帧率的时间间隔;

    void Awake()
    {
        Application.targetFrameRate = 30;

     

    }

    void Start()
    {
        SceneManager.LoadScene("Level_01");
    }



}
