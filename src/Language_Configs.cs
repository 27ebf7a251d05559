/*
 * Shows English or Portuguese text on a set of UI labels, taken from parallel string arrays and
 * chosen by a dropdown whose value is saved in PlayerPrefs under Language_Value. Start restores
 * the saved choice, and SetLanguage plays a click and saves the dropdown's current value. Both
 * methods rewrite the labels and rename the dropdown's first two options in the chosen language.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class Language_Configs : MonoBehaviour
{
    public TMP_Dropdown _Language_Dropdown;

    public string[] _English;

    public string[] _Portuguese;

    public TextMeshProUGUI[] _Texts;

    public AudioSource _Button_Sound;

    private void Start()
    {
        // With no saved key, GetInt returns 0, so the first run shows English.
        _Language_Dropdown.value = PlayerPrefs.GetInt("Language_Value");

        if(PlayerPrefs.GetInt("Language_Value") == 0)
        {
            _Language_Dropdown.options[0].text = "English";
            _Language_Dropdown.options[1].text = "Portuguese";
            _Language_Dropdown.RefreshShownValue();

            // Index x of _Texts takes index x of the chosen array, so each array must be at least
            // as long as _Texts.
            for(int x = 0; x < _Texts.Length; x++)
            {
                _Texts[x].text = _English[x];
            }
        }

        if(PlayerPrefs.GetInt("Language_Value") == 1)
        {
            _Language_Dropdown.options[0].text = "Inglês";
            _Language_Dropdown.options[1].text = "Português";
            _Language_Dropdown.RefreshShownValue();

            for (int x = 0; x < _Texts.Length; x++)
            {
                _Texts[x].text = _Portuguese[x];
            }
        }
    }

    public void SetLanguage()
    {
        _Button_Sound.Play();

        // The value is saved first and then read back. A dropdown value other than 0 or 1 matches
        // neither branch and leaves all text unchanged.
        PlayerPrefs.SetInt("Language_Value", _Language_Dropdown.value);

        if (PlayerPrefs.GetInt("Language_Value") == 0)
        {
            for (int x = 0; x < _Texts.Length; x++)
            {
                _Texts[x].text = _English[x];
            }

            _Language_Dropdown.options[0].text = "English";
            _Language_Dropdown.options[1].text = "Portuguese";
            _Language_Dropdown.RefreshShownValue();
        }

        if (PlayerPrefs.GetInt("Language_Value") == 1)
        {
            for (int x = 0; x < _Texts.Length; x++)
            {
                _Texts[x].text = _Portuguese[x];
            }

            _Language_Dropdown.options[0].text = "Inglês";
            _Language_Dropdown.options[1].text = "Português";
            _Language_Dropdown.RefreshShownValue();
        }
    }
}
