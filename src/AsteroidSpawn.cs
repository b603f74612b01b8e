/*
 * Gives an asteroid one random push and spin at start. Each frame it then wraps the asteroid to
 * the opposite screen edge once it passes a bound.
 */
using UnityEngine;

public class AsteroidSpawn : MonoBehaviour
{
    public float MaxVector;

    public float MaxRotation;
    public float minVector;

    public Rigidbody2D Asteroid;

    public float screenTop;
    public float screenBottom;

    public float screenLeft;

    public float screenRight;

  

    // Start is called before the first frame update
    void Start()
    {
        //Calculate a direction to go

        Vector2 direction = new Vector2(Random.Range(-MaxVector, MaxVector), Random.Range(-MaxVector, MaxVector));
        float rotation = Random.Range(-MaxRotation, MaxRotation);

        // Each axis strictly between zero and minVector is pushed out to minVector, keeping its
        // sign. For example, with minVector 2, x = 0.5 becomes 2 and x = -1.2 becomes -2. An exact
        // zero passes all four checks unchanged.
        if (direction.x < minVector && direction.x > 0)
        {
            direction.x = minVector;
        }
        if (direction.y < minVector && direction.y > 0)
        {
            direction.y = minVector;
        }

        if (direction.x < 0 && direction.x > -minVector)
        {
            direction.x = -minVector;
        }
        if (direction.y < 0 && direction.y > -minVector)
        {
            direction.y = -minVector;
        }

        Asteroid.AddForce(direction);
        Asteroid.AddTorque(rotation);
    }

    // Update is called once per frame
    void Update()
    {
        // Writing back a Vector2 sets z to zero. The checks read the original position, so an x
        // and a y wrap in one frame both apply.
        Vector2 tempPosition = transform.position;

        if (transform.position.y > screenTop)
        {
            tempPosition.y = screenBottom;
        }

        if (transform.position.y < screenBottom)
        {
            tempPosition.y = screenTop;

        }

        if (transform.position.x > screenRight)
        {
            tempPosition.x = screenLeft;
        }

        if (transform.position.x < screenLeft)
        {
            tempPosition.x = screenRight;
        }

        transform.position = tempPosition;
    }
}
