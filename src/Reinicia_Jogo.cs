using UnityEngine;
using UnityEngine.SceneManagement;

public class Reinicia_Jogo : MonoBehaviour
{
    public AudioSource _Button_Sound;

    public void Reiniciar()
    {
        _Button_Sound.Play();
        Invoke("Restart", 0.1f);
    }

    void Restart()
    {
        // Wipes saved prefs, which resets the coin count, then restarts through the loading scene.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Loading");
    }
}
