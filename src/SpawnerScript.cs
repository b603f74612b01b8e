/*
 * Spawns one of three asteroid prefabs every spawnRate seconds at a random point outside the
 * central band. It stops after 15 spawns.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
    public GameObject asteroid1;
    public GameObject asteroid2;
    public GameObject asteroid3;

    /// <summary>
    /// Only ever incremented, so the cap counts spawns made, not asteroids still alive.
    /// </summary>
    int asteroidCount;
    private float randNum;
    private float randX;
    private float randY;
    private float nextSpawn;
    private int maxAsteroid = 15;
    public float spawnRate =2 ;

    private Vector2 whereToSpawn;
     
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if(asteroidCount >= maxAsteroid)
        {
            return;
        }

        if(Time.time > nextSpawn)
        {   
             // The int overload excludes the upper bound, so randNum is 1, 2 or 3 and one branch
             // always runs.
             randNum = Random.Range(1,4);
            nextSpawn = Time.time + spawnRate;

            randX = Random.Range(-10f,10f);
            randY = Random.Range(-6f,6f);

            // Nonzero x inside ±8 becomes ±8, and nonzero y inside ±1 becomes ±1. For example,
            // randX 3.2 spawns at x = 8.
            if(randX <0 && randX>-8){
                randX=-8;
            }
                if(randX >0 && randX <8){
                    randX=8;
                }
            if(randY <0 && randY >-1){
                randY=-1;
            }
                if(randY >0 && randY <1){
                    randY=1;
                }



            whereToSpawn = new Vector2 (randX,randY);

            if(randNum ==1)
            {
               
            Instantiate(asteroid1,whereToSpawn,Quaternion.identity);
           }
            else if(randNum ==2)
            {
                
            Instantiate(asteroid2,whereToSpawn,Quaternion.identity);
           }
             else if(randNum ==3)
            {
                
            Instantiate(asteroid3,whereToSpawn,Quaternion.identity);
           }
           asteroidCount ++;

        }



    }
}
