using UnityEngine;
using TMPro;

public class Bitcoin_UI : MonoBehaviour
{
    public TextMeshProUGUI TMP_Pro_Bitcoin_UI;
    public int N_De_Bitcoin;

    // Start is called before the first frame update
    void Start()
    {
        Att_UI();
    }

    public void Att_UI()
    {
        TMP_Pro_Bitcoin_UI.text = " " + N_De_Bitcoin;
        // The count is saved on every refresh so that Mostra_Bitcoin can show it in the next
        // scene.
        PlayerPrefs.SetInt("Bitcoin", N_De_Bitcoin);
    }
}
