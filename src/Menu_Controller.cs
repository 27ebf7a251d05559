/*
 * Drives the main menu. Some buttons switch between the menu, instructions and credits panels.
 * Others play a click and then, after 0.1 seconds, start the game, open an external web page or
 * quit. Each delayed action is called by name through Invoke, so the string must match a private
 * method's name exactly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu_Controller : MonoBehaviour
{
    public GameObject Menu;
    public GameObject Instrucoes;
    public GameObject Creditos;
    public AudioSource _Button_Sound;
    private void Start()
    {
        // Resets time in case the scene was reached while the game was still paused, because
        // Invoke waits in scaled time.
        Time.timeScale = 1f;     
    }
    public void Go_To_Menu()
    {
        Menu.SetActive(true);
        Instrucoes.SetActive(false);
        Creditos.SetActive(false);
        _Button_Sound.Play();
    }
    public void Go_To_Instrucoes()
    {
        Menu.SetActive(false);
        Instrucoes.SetActive(true);
        _Button_Sound.Play();

    }

    public void Go_To_Credits()
    {
        Menu.SetActive(false);
        Creditos.SetActive(true);
        _Button_Sound.Play();
    }
    
    public void Go_To_Game()
    {
        _Button_Sound.Play();
        // The short delay lets the click start before the scene is replaced.
        Invoke("Game", 0.1f);
    }

    private void Game()
    {
        // This clears the saved coin count before a new run; the chosen language is kept.
        PlayerPrefs.DeleteKey("Bitcoin");
        SceneManager.LoadScene("Loading");
    }

    public void Open_Website_Zallanor()
    {
        _Button_Sound.Play();
        Invoke("MyWebsite", 0.1f);
    }

    public void Open_WB_Vertex_Studio()
    {
        _Button_Sound.Play();
        Invoke("Vertexsite", 0.1f);
    }

    private void Vertexsite()
    {
        Application.OpenURL("studio.example/en/home-en/");
    }

    private void MyWebsite()
    {
        Application.OpenURL("portfolio.example");
    }

    public void Open_Website_Kenney_Assets()
    {
        _Button_Sound.Play();
        Invoke("KenneyWebSite", 0.1f);
    }

    private void KenneyWebSite()
    {
        Application.OpenURL("kenney.nl");
    }

    public void Go_To_Desktop_Screen()
    {
        _Button_Sound.Play();
        Invoke("Sair", 0.1f);
    }

    private void Sair()
    {
        Application.Quit();
    }

}
