/*
 * Destroys the player ship and the enemy when the ship touches an "Enemy"-tagged object, but only
 * once InvincibleSpawn has cleared invincibility through setInvincible. PlayerController then
 * handles the explosion, the lost life and the respawn.
 */
using UnityEngine;

public class PlayerEnemyCollission : MonoBehaviour
{
    public GameObject GameControl;

    PlayerController PControlScript;

    public bool isInvincible;
    // Start is called before the first frame update
    void Start()
    {
        GameControl = GameObject.Find("GameController");
        PControlScript=GameControl.GetComponent<PlayerController>() ;
        // Starts true so every new ship is immune until InvincibleSpawn clears it.
        isInvincible=true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter2D(Collision2D otherObject)
    {

        if (otherObject.gameObject.tag == "Enemy" && !isInvincible)
        {
            Destroy(GetComponent<Collider2D>());
            Destroy(GetComponent<SpriteRenderer>());
            Debug.Log("SHIP hit enemy");
            PControlScript.PlayerHitAndRespawn(transform.position,transform.rotation);
            Destroy(otherObject.gameObject);
            Destroy(gameObject);
        }
    }
    
    public void setInvincible(bool invincibleStatus)
    {
        isInvincible = invincibleStatus;
    }
}
