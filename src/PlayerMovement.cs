/*
 * Flies the player ship and fires shots. Update handles shooting, plus the thrust animation and
 * sound, from key input. FixedUpdate applies torque from the horizontal axis, and forward force
 * only for positive vertical input.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float rotateSpeed;
    public float angleDrag;
    public float forwardSpeed;


    public float forwardDrag;

    private Rigidbody2D rb2d;

     public GameObject bulletPrefab;

     public Transform bulletSpawnPoint;

    public float timeBetweenShots;

    private float nextFire;

    private Animator animator;

    public AudioSource propulsionAudio;
    public AudioSource shotAudio;
   
  
    private bool propelPlaying;





    



    // Start is called before the first frame update
    void Start()
    {
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        rb2d.angularDrag = angleDrag;
        rb2d.drag = forwardDrag;
        animator = GetComponent<Animator>();

        // Disables physics collisions between layers 8 and 9 globally, not only for this ship.
        Physics2D.IgnoreLayerCollision(8,9);

        propelPlaying =false;
       
        
    }

    // Update is called once per frame
    void Update()
    {

        
         if(Input.GetButton("Fire1")||Input.GetKey(KeyCode.Space))
        {
            // nextFire starts at zero, so the first shot fires at once. After that, with
            // timeBetweenShots 0.25, a shot at 3.0 s blocks the next until after 3.25 s.
            if(Time.time > nextFire)
            {
                nextFire = Time.time + timeBetweenShots;
                Instantiate(bulletPrefab,bulletSpawnPoint.position,bulletSpawnPoint.rotation);
                 shotAudio.Play();

            }
        }
         if (Input.GetKey(KeyCode.W)|| Input.GetKey(KeyCode.UpArrow))
        {
            //Tells animator set this bool(flag)
            animator.SetBool("isForwardMove",true);
            // The flag stops Play from restarting the sound on every frame the key is held.
            if(!propelPlaying)
            {  
                propulsionAudio.Play();
                propelPlaying=true;
            }
        }
        else
        {
          //set it not true
          animator.SetBool("isForwardMove",false);
          propulsionAudio.Stop();
          propelPlaying=false;
        }

    }
    private void FixedUpdate()
    {
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        // Negated so that positive (rightward) input gives clockwise rotation.
        rb2d.AddTorque(moveHorizontal * -rotateSpeed);

        if(moveVertical >0)
        {
            rb2d.AddForce(transform.up * forwardSpeed);
        }
    }
}
