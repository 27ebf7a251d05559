/*
 * Makes a platform one-way across two box colliders: both are solid once the player is more than
 * valor above it, and both become triggers once the player drops below its position.
 */
using UnityEngine;

public class Liga_Col : MonoBehaviour
{
    public BoxCollider2D Col;
    public BoxCollider2D Col_2;
    public float valor;
    public Transform Player;

    private void Start()
    {
        Col = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Player.transform.position.y > transform.position.y + valor)
        {
            Col.isTrigger = false;
            Col_2.isTrigger = false;
        }

        // Between the two heights the state holds. For a platform at 2 with valor 1, a player at
        // 2.5 keeps the last state.
        if(Player.transform.position.y < transform.position.y)
        {
            Col.isTrigger = true;
            Col_2.isTrigger = true;
        }
    }
}
