/*
 * Plays one-shot sound effects through a single AudioSource. Awake stores the instance in Instence
 * and keeps its object across scene loads, so any later scene can call the five Play methods.
 */
using UnityEngine;

/// <summary> 音效  加载场景初始化 切换场景不销毁 </summary>
public class VoiceContorller : MonoBehaviour
{
    public static VoiceContorller Instence = null;

    public AudioSource m_AudioSource;

    // 可以使用道具
    public AudioClip CanUseClip;
    // 不能使用道具
    public AudioClip NotCanUseClip;
    // 通关
    public AudioClip TongGuanClip;
    // 点击
    public AudioClip DiJiClip;
    // 换颜色
    public AudioClip ColorClip;

    void Awake ()
    {
        Instence = this;
        DontDestroyOnLoad (gameObject);
    }

    public void PlayCanUse ()
    {
        Play (CanUseClip);
    }

    public void PlayNotCanUse ()
    {
        Play (NotCanUseClip);
    }

    public void PlayTongGuan ()
    {
        Play (TongGuanClip);
    }

    public void PlayDiJi ()
    {
        Play (DiJiClip);
    }

    public void PlayColor ()
    {
        Play (ColorClip);
    }

    // 音效关闭时不播放
    void Play (AudioClip clip)
    {
        // Only a SettingSound of exactly 1 plays the clip; any other value stays silent.
        if (PlayerAccountDB.SettingSound == 1)
        {
            m_AudioSource.PlayOneShot (clip);
        }
    }
}
