using UnityEngine;

public class Dont_Destroy_Music : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // More than one object tagged Sound means a copy has already survived from an earlier
        // scene.
        if(GameObject.FindGameObjectsWithTag("Sound").Length > 1)
        {
            Destroy(this.gameObject);
        }       

        DontDestroyOnLoad(this.gameObject);
    }
}
