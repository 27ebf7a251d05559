/*
 * Single-collider one-way platform: solid once the player is more than one unit above it, a
 * trigger once the player is below its position, and unchanged in between.
 */
using UnityEngine;

public class Plataformas : MonoBehaviour
{
    public BoxCollider2D Col;
    public float valor;
    public Transform Player;

    private void Start()
    {
        // Overwrites any inspector value, so the margin is always one unit.
        valor = 1f;
        Col = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Player.transform.position.y > transform.position.y + valor)
        {
            Col.isTrigger = false;
        }

        if(Player.transform.position.y < transform.position.y)
        {
            Col.isTrigger = true;
        }
    }
}
