/*
 * Toggles a pop-up window open or closed and reports the new state to Unity Analytics, naming the
 * event after the scene that is loaded.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class PopUpManager : MonoBehaviour {


    /// <summary>
    /// In any scene other than these two, no event is sent.
    /// </summary>
    static readonly string MAIN_MENU_LEVEL_NAME = "MainMenuScreen";
    static readonly string GAME_LEVEL_NAME = "GameScreen";

    // Activa y desactiva el popup
    public void ShowPopUp(PopUpWindow popUpWindow)
    {
        // The toggle happens before the events so they record the state after the click.
        popUpWindow.IsOpen = !popUpWindow.IsOpen;

        // Track button pressed for each level
        if (Application.loadedLevelName.Equals(MAIN_MENU_LEVEL_NAME))
        {
            // Info Button
            UnityAnalytics.CustomEvent("infoButton",
                                  new Dictionary<string, object> { { "isOpen", popUpWindow.IsOpen } });
        }
        else if(Application.loadedLevelName.Equals(GAME_LEVEL_NAME))
        {
            // Category Button
            UnityAnalytics.CustomEvent("categoryButton",
                                  new Dictionary<string, object> { { "isOpen", popUpWindow.IsOpen } });
        }
    }


}
