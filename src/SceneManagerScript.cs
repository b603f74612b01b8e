/*
 * Loads each scene by name, for menu buttons and for PlayerController, and quits while Escape is
 * held. Each name must match a scene added to the build settings, or LoadScene fails.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagerScript : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        //if player pressess ESC key it will quit game
      if(Input.GetKey(KeyCode.Escape))
        {
            // Application.Quit has no effect when running in the editor.
            ExitGame();
        }
    }

    public void LoadMainMenu()
    { 
    SceneManager.LoadScene("MainMenu");  
    }

public void LoadInstructions()
    { 
    SceneManager.LoadScene("Instructions");  
    }
public void LoadCredits()
    { 
    SceneManager.LoadScene("Credits");  
    }

public void LoadGameOver()
    { 
    SceneManager.LoadScene("GameOver");  
    }

public void LoadYouWin()
    { 
    SceneManager.LoadScene("YouWin");  
    }

    public void LoadFirstScreen()
    { 
    SceneManager.LoadScene("FirstScreen");  
    }

public void LoadSecondScreen()
    { 
    SceneManager.LoadScene("SecondScreen");  
    }

public void LoadThirdScreen()
    { 
    SceneManager.LoadScene("ThirdScreen");  
    }
    
    public void ExitGame()
    {
        Application.Quit();
    }
}
