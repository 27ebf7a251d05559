using UnityEngine;
using TMPro;

public class Mostra_Bitcoin : MonoBehaviour
{
    public TextMeshProUGUI Interface;

    // Start is called before the first frame update
    void Start()
    {
        // Shows the coin count saved by Bitcoin_UI. It reads 0 when nothing has been saved.
        Interface.text = " " + PlayerPrefs.GetInt("Bitcoin");
    }
}
