using UnityEngine;

public class BulletMover : MonoBehaviour
{
    private Rigidbody2D rb2d;
    public float bulletSpeed;
    // Start is called before the first frame update
    void Start()
    {
       rb2d = gameObject.GetComponent<Rigidbody2D>();
       // Velocity is set once along the bullet's facing, so speed stays constant unless drag or a
       // collision changes it.
       rb2d.velocity = transform.up * bulletSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
