/*
 * Tracks score and lives and drives the UI text and scene changes from them. AsteroidDestruction
 * calls AddScore, which loads the next level once the threshold is met. PlayerEnemyCollission
 * calls PlayerHitAndRespawn, which spends a life and, after respawnTime, either spawns a player or
 * loads game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;//text mesh pro UGUI

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Static, so both values survive scene loads; only ResetOnPressingPlay restores 0 and 3.
    /// </summary>
    public static int score = 0;
    public static int lives = 3;
    public GameObject playerPrefab;
    public GameObject playerExplosionPrefab;
    public Transform spawnPoint;
    public float respawnTime;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI liveText;

    public GameObject sceneManager;

    SceneManagerScript sceneScript;


    public int scoreToAdvanceNextLevel;

    public int currentLevel;


    // Start is called before the first frame update
    void Start()
    {   
        sceneScript = sceneManager.GetComponent<SceneManagerScript>();
        UpdateScoreText();
        UpdateLivesText();
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ResetOnPressingPlay()
    {
        score = 0;
        lives = 3;
        UpdateScoreText();
        UpdateLivesText();

    }

    public void PlayerHitAndRespawn(Vector3 spawnPosition,Quaternion spawnRotation)
    {
        Instantiate(playerExplosionPrefab,spawnPosition,spawnRotation);
        lives --;
        UpdateLivesText();
        StartCoroutine(RespawnOrGameOverAfterTime(respawnTime)); 
    }

    void UpdateLivesText()
    {
        liveText.text = "Lives:"+lives; 
    }



    public void AddScore(int AsteroidScore)
    {
        score += AsteroidScore; 
        UpdateScoreText();
        // Compares the running total. For example, with a threshold of 500, a hit taking score
        // from 480 to 510 loads the next scene. A currentLevel other than 1, 2 or 3 loads nothing.
        if(score>=scoreToAdvanceNextLevel)
        {
            if(currentLevel==1){
                sceneScript.LoadSecondScreen();  
            }
            else if(currentLevel==2){
                sceneScript.LoadThirdScreen();
            }
            else if(currentLevel==3){
                sceneScript.LoadYouWin();
            }
        }

    }

    void UpdateScoreText()
    {
        scoreText.text = "Score:"+score; 
        
    }


    public void GameOver()
    {
        sceneScript.LoadGameOver();
    }


IEnumerator RespawnOrGameOverAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        // lives was lowered before the wait. Starting at 3, two hits respawn and the third ends
        // the game.
        if(lives > 0)
        {
            Instantiate(playerPrefab,spawnPoint.position,spawnPoint.rotation);
        }
        else
        {
            GameOver();
        }



    }

}
