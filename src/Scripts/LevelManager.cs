/*
 * Drives the menu scene and scene changes. On the main menu it finds the language and play
 * buttons, shows the version label and applies the saved language, or EN by default. LoadLevel
 * opens the black panel and loads the named scene a second later through a coroutine. SetLanguage
 * stores the choice in PlayerPrefs, where the game scene scripts read it, and dims the unselected
 * language button.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;

public class LevelManager : MonoBehaviour {

	const string MAIN_MENU_LEVEL_NAME = "MainMenuScreen";
	const string GAME_LEVEL_NAME = "GameScreen";
	
	private PopUpWindow _blackPanel;
	
	GameObject PL_Button;
	GameObject EN_Button;
	Text PlayButtonText;
	
	public string APP_VERSION = "Version 1.0";
	string language = "EN";

	public void Start(){
		_blackPanel = GameObject.Find ("BlackPanel").GetComponent<PopUpWindow>();

		// The language buttons are looked up only in the menu scene. Elsewhere PL_Button and
		// EN_Button stay null, so SetLanguage cannot run there.
		if(Application.loadedLevelName.Equals(MAIN_MENU_LEVEL_NAME)) {
			PL_Button = GameObject.Find("PL");
			EN_Button = GameObject.Find("EN");
			PlayButtonText = GameObject.Find("PlayButton").transform.FindChild("Text").GetComponent<Text>();
			SetAppVersion();
			
			if(PlayerPrefs.HasKey("language")) {
				language = PlayerPrefs.GetString("language" , language);
			}
			SetLanguage (language);
		}
	}
	
	public void LoadLevel(string name) {

		UnityAnalytics.CustomEvent("playButton", new Dictionary<string, object>
		                      {                              
			{ "pressPlay", true}
		});

		StartCoroutine(LoadLevelAction (name));
	}

	IEnumerator LoadLevelAction (string name)	{
		// Opening the panel before the one-second wait lets it show over the old scene before the
		// switch.
		_blackPanel.IsOpen = true;
		yield return new WaitForSeconds (1f);
		Application.LoadLevel (name);
	}
	
	public void QuitRequest(){
		Debug.Log("Quit requested");
		Application.Quit();
	}

	void SetAppVersion() {

		Text label = GameObject.Find ("AboutMeVersion").GetComponent<Text> ();
		label.text = APP_VERSION;
	}
	
	public void SetLanguage(string lang) {
		UnityAnalytics.CustomEvent("checkLanguage", new Dictionary<string, object>
		                      {                              
			{ "language", lang}
		});
		
		PlayerPrefs.SetString ("language", lang);
		language = lang;
		
		// Color.white converted to Color32 has alpha 255; setting it to 100 dims the button to
		// about 39% opacity.
		Color32 disabledButtonColor = Color.white;
		disabledButtonColor.a = 100;
		Color white = Color.white;
		white.a = 255;
		
		Image PL_Img = PL_Button.GetComponent<Image>();
		Text PL_Text = PL_Button.transform.FindChild("Text").GetComponent<Text>();
		
		Image EN_Img = EN_Button.GetComponent<Image>();
		Text EN_Text = EN_Button.transform.FindChild("Text").GetComponent<Text>();
		
		if (lang.Equals ("PL")) {
			PL_Img.color = white;
			PL_Text.color = white;
			EN_Img.color = disabledButtonColor;
			EN_Text.color = disabledButtonColor; 
			
			PlayButtonText.text = "GRAJ";
		} else {
			EN_Img.color = white;
			EN_Text.color = white;
			PL_Img.color = disabledButtonColor;
			PL_Text.color = disabledButtonColor; 			

			PlayButtonText.text = "PLAY";
		}
	}
}
