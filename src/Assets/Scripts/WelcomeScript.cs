/*
 * Shows the welcome screen, then loads the main menu scene after a two-second wait in a coroutine
 * started from Awake.
 */
using UnityEngine;
using System.Collections;

public class WelcomeScript : MonoBehaviour
{

    void Awake()
    {
        Color temp = GameObject.Find("Welcome_Background").GetComponent<SpriteRenderer>().color;
        temp.a = 0f;
        StartCoroutine(LoadMainMenu(2.0f));
    }
    //Load the MainMenu after secondDelay seconds 
    IEnumerator LoadMainMenu(float secondsDelay)
    {
        yield return new WaitForSeconds(secondsDelay);
        Application.LoadLevel("MainMenuScreen");
    }
}
