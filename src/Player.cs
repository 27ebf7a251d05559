/*
 * Player control: A and D set horizontal speed, and upward speed is capped at 10. Touching a
 * Plataforma-tagged object plays a sound and pushes the body up. The Animator bools Jump and Fall
 * follow the sign of vertical velocity each frame.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    Rigidbody2D rdb;
    public float _vel;
    public float _Vel_Y;
    public float _Max_Vel;

    public Animator _User;

    public AudioSource _Impact;

    private void Start()
    {
        rdb = GetComponent<Rigidbody2D>();
        _User = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.A))
        {
            rdb.velocity = new Vector2(-_vel, rdb.velocity.y);  
        }

        if(Input.GetKey(KeyCode.D))
        {
            rdb.velocity = new Vector2(_vel, rdb.velocity.y);
        }

        // Releasing either key zeroes horizontal speed even while the other key is held, and that
        // key sets the speed again next frame.
        if(Input.GetKeyUp(KeyCode.A))
        {
            rdb.velocity = new Vector2(0, rdb.velocity.y);
        }

        if(Input.GetKeyUp(KeyCode.D))
        {
            rdb.velocity = new Vector2(0, rdb.velocity.y);
        }

        if(rdb.velocity.y > 10f)
        {
            rdb.velocity = new Vector2(rdb.velocity.x, 10f);
        }

        Change_Animation();
    }

    void Change_Animation()
    {
        rdb.velocity.Normalize();

        // Zero vertical speed counts as falling.
        if(rdb.velocity.y > 0)
        {
            _User.SetBool("Jump", true);
            _User.SetBool("Fall", false);
        }    
        else
        {
            _User.SetBool("Jump", false);
            _User.SetBool("Fall", true);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Plataforma") == true)
        {
            _Impact.Play();
            // This is an exact float comparison, so the push is skipped only when vertical speed
            // equals _Max_Vel precisely.
            if(rdb.velocity.y != _Max_Vel)
            {
                rdb.AddForce(transform.up * _Vel_Y);
            }
        }    
    }
}
