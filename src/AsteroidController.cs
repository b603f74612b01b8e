using UnityEngine;

public class AsteroidController : MonoBehaviour
{
    public GameObject smallAsteroidPrefab;
    public GameObject mediumAsteroidPrefab;
    public GameObject largeAsteroidPrefab;
    public GameObject smallExplosionPrefab;
    public GameObject mediumExplosionPrefab;
    public GameObject largeExplosionPrefab;
    


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Size 1 only explodes, 2 splits into two smalls, 3 into two mediums. Any other size spawns
    /// nothing, and the spawn points are read only for sizes 2 and 3.
    /// </summary>
    public void AsteroidHitExplosion(Vector3 spawnPosition,Quaternion spawnRotation ,Transform AsteroidSpawnPoint1,Transform AsteroidSpawnPoint2,int size)
    {
        if(size==1)
        {
            //just explode
            Instantiate(smallExplosionPrefab,spawnPosition,spawnRotation);
        
        }
        if(size==2)
        {
            //explode and spawn two smalls

                   //Explosion
                Instantiate(mediumExplosionPrefab,spawnPosition,spawnRotation);
                //smallOne
                Instantiate(smallAsteroidPrefab,AsteroidSpawnPoint1.position,AsteroidSpawnPoint1.rotation );
                //smallTwo
                Instantiate(smallAsteroidPrefab,AsteroidSpawnPoint2.position,AsteroidSpawnPoint2.rotation );



        }
        if(size==3)
        {//explode and spawn two mediums
                //Explosion on large
                Instantiate(largeExplosionPrefab,spawnPosition,spawnRotation);
                //mediumOne
                Instantiate(mediumAsteroidPrefab,AsteroidSpawnPoint1.position,AsteroidSpawnPoint1.rotation );
                //mediumTwo
                Instantiate(mediumAsteroidPrefab,AsteroidSpawnPoint2.position,AsteroidSpawnPoint2.rotation );



        }





    }
}
