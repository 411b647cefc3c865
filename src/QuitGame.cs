/*
 * Quits the application when Escape is pressed twice within one second; the first press arms
 * exitMessage and starts a coroutine that disarms it after that second.
 */
using System.Collections;
using UnityEngine;
public class QuitGame : MonoBehaviour
{
    public bool exitMessage = false;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!exitMessage)
            {
                exitMessage = true;
                StartCoroutine("ResetQuitMessage");
            }
            else
            {
                Application.Quit();
            }
        }
    }
    IEnumerator ResetQuitMessage()
    {
        yield return new WaitForSeconds(1);
        if (exitMessage)
        {
            exitMessage = false;
        }
    }
}
