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
        // Deletes the saved coin count, keeping the chosen language, then restarts through the
        // loading scene.
        PlayerPrefs.DeleteKey("Bitcoin");
        SceneManager.LoadScene("Loading");
    }
}
