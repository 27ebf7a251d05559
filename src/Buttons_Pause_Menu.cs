/*
 * Pause-menu buttons play a click, then after a short delay load the Menu scene or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons_Pause_Menu : MonoBehaviour
{
    public AudioSource _Button_Sound;

    public void Go_To_Menu()
    {
        _Button_Sound.Play();
        Invoke("Menu", 0.1f);
        // Invoke waits in scaled time, so if the pause left timeScale at zero, the delayed call
        // would never run.
        Time.timeScale = 1f;
    }

    void Menu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void Go_To_Desktop_Area()
    {
        _Button_Sound.Play();
        Invoke("Exit", 0.1f);
        Time.timeScale = 1f;
    }

    void Exit()
    {
        Application.Quit();
    }
}
