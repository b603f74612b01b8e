using UnityEngine;

public class SelfDestroyAfterTime : MonoBehaviour
{
   public float timeToSelfDelete;
    // Start is called before the first frame update
    void Start()
    {
        // Destroys the object after timeToSelfDelete seconds; a value of zero destroys it at the
        // end of the frame.
        Destroy(gameObject, timeToSelfDelete);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
