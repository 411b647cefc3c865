/*
 * Pause panel. Its buttons go to level select, resume, or restart, and resume and restart play the
 * StopPanel state. Restart asks the game-over panel for its restart ad when that panel exists,
 * otherwise it shows the transition through ControllerGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>  暂停界面 </summary>
public class UI_Stop : MonoBehaviour
{
    Animator animator;

    void Start ()
    {

        // Cached from this object at Start; Continue and ReStart use it.
        animator = GetComponent<Animator> ();
    }

    // 选择关卡
    public void ClickSelect ()
    {
        gameObject.SetActive (false);
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi ();

        }


        SceneManager.LoadScene ("Level_SelectLevel");


    }

    // 继续
    public void Continue ()
    {
        if (VoiceContorller.Instence != null)
        {
            VoiceContorller.Instence.PlayDiJi ();
        }
        animator.Play ("StopPanel");
    }

    // 重新开始

    public void ReStart ()
    {
        animator.Play ("StopPanel");
        if (UI_GameOver.Insternce != null)
        {
            UI_GameOver.Insternce.ReStartPlayAd (AdEnum.Restart);
        }
        else
        {
            ControllerGame.Instence.SetQieChang ();

        }

    }

}
