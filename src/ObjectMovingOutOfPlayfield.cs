using UnityEngine;

public class ObjectMovingOutOfPlayfield : MonoBehaviour
{
 // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
   
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("Object exiting playfield: "+ collision);
       // Only shots are removed on leaving the playfield trigger; other objects are left to wrap.
       if(collision.gameObject.tag=="PlayerShot")
       {
        Destroy(collision.gameObject);
       }

    }
}
