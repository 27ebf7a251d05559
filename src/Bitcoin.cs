/*
 * Coin pickup: when an object tagged Player enters its trigger, it plays the shared coin sound,
 * adds one to the counter, refreshes and saves it, then hides itself.
 */
using UnityEngine;

public class Bitcoin : MonoBehaviour
{
    public Bitcoin_UI BTC_UI_Script;
    AudioSource _Sound;

    private void Start()
    {
        _Sound = GameObject.Find("Coin_Sound").GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") == true)
        {
            _Sound.Play();
            BTC_UI_Script.N_De_Bitcoin += 1;
            BTC_UI_Script.Att_UI();
            this.gameObject.SetActive(false);
        }
    }
}
