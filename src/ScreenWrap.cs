/*
 * Each frame moves its object to the opposite bound once it passes screenTop, screenBottom,
 * screenLeft or screenRight. The checks compare the unmodified position, so a corner crossing
 * wraps both axes. Only a Vector2 copy is kept, so z is written back as zero.
 */
using UnityEngine;

public class ScreenWrap : MonoBehaviour
{

    public float screenTop;
    public float screenBottom;

    public float screenLeft;

    public float screenRight;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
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
