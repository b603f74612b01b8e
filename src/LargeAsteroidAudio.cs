/*
 * Plays the explosion clip once at 0.7 volume when a 3D trigger collider is entered. It skips this
 * when no clip is assigned.
 */
using UnityEngine;

public class LargeAsteroidAudio : MonoBehaviour
{
    public AudioClip explosion;
    private AudioSource audioSource;
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (explosion != null)
        {
            audioSource.PlayOneShot(explosion,0.7F); 
        }
    }
}
