/*
 * Keeps a newly spawned player invincible for two seconds. Start launches a coroutine that clears
 * the PlayerEnemyCollission flag and the animator's "isInvincible" bool after the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InvincibleSpawn : MonoBehaviour
{

    float timeInvincible =2f;

    private Animator animator;
    PlayerEnemyCollission collideScript;

    // Start is called before the first frame update
    void Start()
    {
        collideScript =gameObject.GetComponent<PlayerEnemyCollission>();

        animator = GetComponent<Animator>();
        StartCoroutine(MakePlayerMortal(timeInvincible));
    }
    IEnumerator  MakePlayerMortal(float time)
    {
         yield return new WaitForSeconds(time);
        collideScript.setInvincible(false);
        animator.SetBool("isInvincible",false);

    }
}
