/*
 * Handles an asteroid colliding with the player or with a player shot. A shot first credits
 * AsteroidScore through the PlayerController. Either way, AsteroidHitSomething asks the
 * AsteroidController for the explosion and fragments for AsteroidSize, then destroys this
 * asteroid. Start must find the object named "GameController" before any collision, because both
 * scripts are read from it.
 */
using UnityEngine;

public class AsteroidDestruction : MonoBehaviour
{
    public GameObject GameControl;
    public Transform AsteroidSpawnPoint1;

    public Transform AsteroidSpawnPoint2;

    private AsteroidController AsteroidControlScript;
    public int AsteroidSize;

    PlayerController PControlScript;



    public int AsteroidScore;
    // Start is called before the first frame update
    void Start()
    {
        GameControl = GameObject.Find("GameController");
        AsteroidControlScript = GameControl.GetComponent<AsteroidController>();
        PControlScript=GameControl.GetComponent<PlayerController>();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D otherObject)
    {
        
        if (otherObject.gameObject.tag == "Player")
        {
            Debug.Log("Asteroid hit player");
            AsteroidHitSomething();
        }
        
        if(otherObject.gameObject.tag == "PlayerShot")
        {
            Debug.Log("Asteroid hit shot");

            // Score is added before the destruction, so a shot that reaches the level threshold
            // can load the next scene from here.
            PControlScript.AddScore(AsteroidScore);

            AsteroidHitSomething();
            
        }

    }

    void AsteroidHitSomething()
    {
            AsteroidControlScript.AsteroidHitExplosion(transform.position,transform.rotation,AsteroidSpawnPoint1,AsteroidSpawnPoint2,AsteroidSize);
            Destroy(gameObject);
    }




}
