/*
 * Switches scenes and handles the Escape key. In the menu scene, the first press shows a toast and
 * a second press within two seconds quits. In any other scene, a press resets the score and
 * returns to the menu. The ad SDK sees the press first and can consume it.
 */
using System.Collections;
using UnityEngine;
using Heyzap;

public class SceneManager : MonoBehaviour
{
    private string currentScene = "Menu";
    private long backPressedTime;
    private bool backOrExit;
    public GameObject exitToast;

    void Start()
    {
        currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // When backOrExit is false, Escape works as exit; when it is true, Escape goes back to the
        // menu.
        if (currentScene.Equals("Menu"))
        {
            backOrExit = false;
        }
        else
        {
            backOrExit = true;
        }
    }

    public void RestartScene(string name)
    {
        Time.timeScale = 1;
        LoadScene(name);
        BackgroundManager.instance.SetColors();
        BackgroundManager.instance.reset = true;
    }

    public void LoadScene(string name)
    {
        // Gameplay raises Time.timeScale up to 3, so it is set back to 1 before the next scene
        // starts.
        Time.timeScale = 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene(name);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (HeyzapAds.OnBackPressed())
            {
                return;
            }
            else
            {
                if (!backOrExit)
                {
                    CheckIfExit();
                }
                else
                {
                    Score.instance.Reset();
                    LoadScene("Menu");
                }
            }   
        }
    }

    IEnumerator ShowMessage(float delay)
    {
        exitToast.SetActive(true);
        yield return new WaitForSeconds(delay);
        exitToast.SetActive(false);
    }

    void CheckIfExit()
    {
        long currentTime = (long)(Time.time * 1000);
        // A zero timestamp means there was no earlier press. For example, a press at 5.0 s stores
        // 5000; another press at 6.5 s gives a gap of 1500, which is not over 2000, so the game
        // quits.
        if (backPressedTime == 0 || (currentTime - backPressedTime) > 2000)
        {
            backPressedTime = currentTime;
            StartCoroutine(ShowMessage(1f));
        }
        else
        {
            Application.Quit();
        }
    }
}
