/*
 * Moves the camera up with the player only while the player is above a center point, and shows the
 * lose object whenever the player is below that point.
 */
using UnityEngine;

public class Cam_Move : MonoBehaviour
{
    public Transform Player;
    public Transform Cam_Point_Center;

    public GameObject Lose_Game;

    public bool pode_seguir;
    // Update is called once per frame
    void Update()
    {
        if(Player.position.y > Cam_Point_Center.position.y)
        {
            pode_seguir = true;
        }

        if(Player.position.y < Cam_Point_Center.position.y)
        {
            pode_seguir = false;
        }

        // When both heights are exactly equal, neither test fires, so the previous follow state is
        // kept.
        if(pode_seguir == true)
        {
            transform.position = new Vector3(transform.position.x, Player.position.y, -10f);

            Lose_Game.SetActive(false);
        }
        if (pode_seguir == false)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -10f);

            Lose_Game.SetActive(true);
        }
    }
}
