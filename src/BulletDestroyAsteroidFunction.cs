using UnityEngine;

public class BulletDestroyAsteroidFunction : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D otherObject)
    {
        // The bullet removes only itself; the asteroid handles its own destruction and scoring.
        if (otherObject.gameObject.tag == "Enemy")
        {
            Debug.Log("Hit enemy");
            Destroy(gameObject);
        }
    }
}
