/*
 * Fills a slider by a fixed step each frame and loads the Jogo scene when the slider is full.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading_Bar : MonoBehaviour
{
    public Slider _Barra;
    public int _Valor_A_Ser_Adicionado;
    
    // Update is called once per frame
    void Update()
    {
        _Barra.value = _Barra.value + _Valor_A_Ser_Adicionado;
        // Slider clamps value at maxValue, so a positive step meets this equality exactly.
        if(_Barra.value == _Barra.maxValue)
        {
            SceneManager.LoadScene("Jogo");
        }
    }
}
