/*
 * Toggles a pause panel with Escape and freezes time while the panel is open. pode_pausar records
 * whether the next press pauses.
 */
using UnityEngine;

public class Pause_Menu : MonoBehaviour
{
    public GameObject Pause_OBJ;
    public bool pode_pausar;

    private void Start()
    {
        Pause_OBJ.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Update still runs at timeScale zero, so Escape can resume the game. If pode_pausar
            // starts false, the first press only unpauses.
            if(pode_pausar == true)
            {
                pode_pausar = false;
                Pause_OBJ.SetActive(true);
                Time.timeScale = 0f;
            }
            else
            {
                Pause_OBJ.SetActive(false);
                Time.timeScale = 1f;
                pode_pausar = true;
            }
        }
    }
}
