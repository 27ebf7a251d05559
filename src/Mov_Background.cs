using UnityEngine;

public class Mov_Background : MonoBehaviour
{
    public Rigidbody2D _rdb;
    public float _vel_y;
    public Transform Repos_Point;

    // Start is called before the first frame update
    void Start()
    {
        _rdb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is set again every frame so that collisions or gravity cannot change the scroll
        // speed.
        _rdb.velocity = new Vector2(0, _vel_y);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Reaching the object named Limit snaps the background back to Repos_Point, which makes it
        // loop.
        if(collision.gameObject.name == "Limit")
        {
            transform.position = Repos_Point.position;
        }
    }
}
