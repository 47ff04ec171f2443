/*
 * Runs a guess-the-word game with a miss limit. It loads per-category word lists from a JSON
 * resource chosen by the stored language, picks a random word and lays out one letter element per
 * character. Each press goes through CheckLetter, which reveals matches, counts misses in
 * currentStep and ends the game on a full reveal or after more than STEP misses. On game end it
 * saves per-category win and play counts in PlayerPrefs. UseHint sends one random hidden letter
 * through the same path per game, and PlayNewGame resets everything, shows an occasional ad and
 * logs analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using LitJson;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;

public class GameManager : MonoBehaviour {

	//external
	public string androidGameID = "YOUR_ANDROID_GAME_ID";
	public string iosGameID = "YOUR_IOS_GAME_ID";
	/// <summary>
	/// The enum names are the default category for each language; ToString gives the text used as
	/// the category key.
	/// </summary>
	public enum Category {ANIMAL, ZWIERZĘTA}
	public GameObject passwordElement;
	Text categoryText;
	Text categoryWinLostText;

	//internal
	Dictionary<string, List<string>> categories = new Dictionary<string, List<string>>();
	PasswordElement[] passwordElements;
	/// <summary>
	/// Filled once in Start from objects tagged Button; each needs a child named Text, a Button and
	/// a ButtonScript.
	/// </summary>
	GameObject[] buttons;

	string password = "KONSTANTYNOPOL";
	bool gameEnds;
	/// <summary>
	/// Set when the current press reveals something; if it is still false after matching, the press
	/// counts as a miss.
	/// </summary>
	bool currentGuess;
	string language;
	
	bool hintUsed;
	/// <summary>
	/// True only while UseHint's CheckLetter call runs, so letters revealed then are marked
	/// IsGuessedByHint.
	/// </summary>
	bool hintInCurrentStep;
	SpeechBubbleScript speechBubble;
	public LostWinScript winObject;
	public LostWinScript lostObject;
	public LostWinScript replayObject;
	public UfoPiggyScript ufo;
	public UfoPiggyScript piggy;
	public GameObject hintScreen;

	/// <summary>
	/// The game is lost once currentStep exceeds this, that is, on the seventh miss.
	/// </summary>
	readonly int STEP = 6;
	int currentStep;
	int playedTimes;
	int categoryPlayedTimes;
	int categoryWinTimes;

	public bool isTestModeEnabled;
	
	void Start() {
		string gameId = null;

		gameId = androidGameID;

		if (!Advertisement.isSupported) {
			Debug.LogWarning("Unity Ads is not supported on the current runtime platform.");
		} else if (Advertisement.isInitialized) {
			Debug.LogWarning("Unity Ads is already initialized.");
		} else if (string.IsNullOrEmpty(gameId)) {
			Debug.LogError("The game ID value is not set. A valid game ID is required to initialize Unity Ads.");
		} else {
			Advertisement.Initialize(gameId, isTestModeEnabled);
		}

		language = PlayerPrefs.GetString ("language");
		// Needs language first, since the resource name includes it. It must also run before
		// PlayNewGame, which looks up the category in the loaded lists.
		preparePasswords ();
		categoryText = GameObject.Find("Category Text").GetComponent<Text> ();
		
		categoryWinLostText = GameObject.Find("WinLostText").GetComponent<Text> ();

		// The chosen category is kept per language, since the category names differ between the
		// word files.
		if (language.Equals ("PL")) {
			categoryText.text = PlayerPrefs.GetString("category_PL",Category.ZWIERZĘTA.ToString());
		}else
			categoryText.text = PlayerPrefs.GetString("category_EN",Category.ANIMAL.ToString());


		buttons = GameObject.FindGameObjectsWithTag ("Button");
		speechBubble = GameObject.Find ("SpeechBubble").GetComponent<SpeechBubbleScript> ();
		playedTimes = PlayerPrefs.GetInt ("playedTimes", 0);

		int hintScreenPref = PlayerPrefs.GetInt ("showHintScreen", 1);
		if(hintScreenPref == 0)
		{
			hintScreen.SetActive(false);
		}

		PrepareCategoryWinLostNumbers ();
		PlayNewGame ();
	}



	void PrepareCategoryWinLostNumbers()
	{
		// Stats are stored under the category name as wins_played, e.g. "3_5", which is shown as
		// 3/5. With no saved entry the in-memory counters are kept, which is why ChangeCategory
		// zeroes them first.
		string stats = PlayerPrefs.GetString (categoryText.text, string.Concat (categoryWinTimes, '_', categoryPlayedTimes));
		string[] split = stats.Split ('_');
		categoryWinTimes = int.Parse (split [0]);
		categoryPlayedTimes = int.Parse (split [1]);
		
		categoryWinLostText.text = string.Concat (categoryWinTimes, '/', categoryPlayedTimes);
	}

	public void PlayNewGame() {
		
		// The ad check comes before the increment, so the counter runs from 1 to 10. The call that
		// finds 10 shows an ad if one is ready, resets to 0 and then stores 1, giving one ad per
		// ten games across sessions.
		if ( playedTimes >= 10 ) {
			if (Advertisement.isReady())
			{
				Advertisement.Show();
			}					
			playedTimes = 0;
		}
		playedTimes++ ;
		PlayerPrefs.SetInt ("playedTimes", playedTimes);

		UnityAnalytics.CustomEvent("playNewGame", new Dictionary<string, object>
		                      {                              
				{ "category", categoryText.text}
				});

		ResetAll ();
		CreatePassword ();
	}

	void ResetAll()
	{
		currentStep = 0;
		gameEnds = false;
		currentGuess = false;
		hintUsed = false;
		hintInCurrentStep = false;

		winObject.IsVisible = false;
		lostObject.IsVisible = false;
		replayObject.IsVisible = false;
		ufo.AnimateUfoBasedOnStep (0);
		piggy.AnimateUfoBasedOnStep (0);

		PrepareCategoryWinLostNumbers ();

		ResetAllButtons ();	
		
		DestroyAllLetters ();
	}

	public void ChangeCategory(Text categoryName) {

		categoryText.text = categoryName.text;


		if (language.Equals ("PL")) {
			PlayerPrefs.SetString ("category_PL",categoryText.text);
		} else {
			PlayerPrefs.SetString ("category_EN",categoryText.text);
		}

		UnityAnalytics.CustomEvent("changeCategory", new Dictionary<string, object>
		                      {                              
			{ "category", categoryText.text}
		});

		categoryWinTimes = 0;
		categoryPlayedTimes = 0;

		PlayNewGame ();
	}

	void CreatePassword() {

		password = GetNewPassword ();
		passwordElements = new PasswordElement[password.Length];

		GameObject passwordRef = GameObject.Find ("Password");
		float parentWidth = passwordRef.GetComponent<RectTransform> ().rect.width;
		float childWidth = passwordElement.GetComponent<RectTransform> ().rect.width;		
		float passwordWidth = childWidth * password.Length;
		
		// Centers the row: a 600-wide parent and 40-wide elements for a 10-letter word leave 200,
		// so the first element sits at x 100 and each next one 40 further. SetParent with false
		// keeps that value as the local position.
		float leftMargin = parentWidth - passwordWidth;
		float drawMargin = leftMargin / 2;

		for(int i = 0; i<password.Length; i++) {

			GameObject passwordElementObject = Instantiate(passwordElement , new Vector3(drawMargin,0,0), Quaternion.identity) as GameObject;
			passwordElementObject.transform.SetParent(passwordRef.transform , false );
			PasswordElement passwordClass = passwordElementObject.GetComponent<PasswordElement>();
			passwordClass.RealLetter = password[i].ToString();
			passwordElements[i] = passwordClass;

			drawMargin += childWidth;
		}

		// A temporary Text holding a space goes through CheckLetter, which counts a space as a
		// guess. Spaces in the word are therefore revealed and marked guessed without a miss.
		Text emptyText = gameObject.AddComponent<Text>();
		emptyText.text = " ";
		CheckLetter(emptyText);
		Destroy(emptyText);
	}		

	string GetNewPassword() {
		
		string[] passwords = categories [categoryText.text].ToArray ();
		return passwords [Random.Range (0, passwords.Length)];
	}
	
	void preparePasswords() {
		TextAsset txtAsset = (TextAsset)Resources.Load ("categories_" + language);

		GeneratePasswordsCategory (txtAsset.text);
	}

	void GeneratePasswordsCategory(string jsonString) {
		// Expects an allWords array of objects, each with a category name and a words array; a
		// repeated category name makes Dictionary.Add throw.
		JsonData jsonData = JsonMapper.ToObject (jsonString);
		
		int categoriesCount = jsonData ["allWords"].Count;
		
		for (int i = 0; i < categoriesCount; ++i) {
			string categoryName = jsonData ["allWords"] [i] ["category"].ToString ();
			List<string> listOfWords = new List<string> {};
			for (int j = 0; j<jsonData["allWords"][i]["words"].Count; j++) {
				listOfWords.Add(jsonData ["allWords"] [i] ["words"] [j].ToString ());
			}
			categories.Add (categoryName, listOfWords);
		}
	}

	
	public void CheckLetter(Text letter) {

		Button existButton = null;
		//this checks if clicked letter button is still enable, it solves the problem with fast clicking
		foreach (GameObject btn in buttons) {
			Text letterText = btn.transform.Find("Text").GetComponent<Text>();
			if(letterText.text.Equals(letter.text)) {
				existButton = btn.GetComponent<Button>();
				if(!existButton.interactable) {
					return;
				}
			}
		}

		if (letter.text.Equals (" ")) {
			//start game - fill spaces
			currentGuess = true;
		} else {
			//reset
			currentGuess = false;
		}

		if (!gameEnds) {
			foreach(PasswordElement element in passwordElements) {

				// The Polish-variant check runs first, so in PL a plain A also uncovers Ą, while
				// the exact match below covers A itself.
				if(element.IsHidden) {
					//sprawdzanie czy litera jest polską wersją
					CheckPolishLetters(letter.text, element);
					if(element.RealLetter.Equals(letter.text)) {
						element.IsHidden = false;
						element.IsGuessed = true;
						if(hintInCurrentStep) {
							element.IsGuessedByHint = true;
						}
						currentGuess = true;
					}
				}
			}
		}
		
		if (!currentGuess) {
			currentStep++;	
		}

		ufo.AnimateUfoBasedOnStep (currentStep);
		piggy.AnimateUfoBasedOnStep(currentStep);

		//check if game ends / lost
		if (CheckIfWon ()) {
			// A win needs every element to be IsGuessed, which is why the space pass in
			// CreatePassword marks spaces as guessed.
			gameEnds = true;
			winObject.IsVisible = true;
			categoryWinTimes++;

			UnityAnalytics.CustomEvent("endGameResult", new Dictionary<string, object>
			                      {
				{ "result", "won"},
				{ "steps", currentStep }
			});

		} else if (currentStep > STEP) {
			gameEnds = true;
			lostObject.IsVisible = true;

			UnityAnalytics.CustomEvent("endGameResult", new Dictionary<string, object>
			                      {                              
				{ "result", "lost"},
				{ "steps", currentStep }
			});
		}
		
		// On either result all keys are locked and the full word is shown. The played count is
		// then saved together with the wins.
		if (gameEnds) {
			replayObject.IsVisible = true;
			foreach(GameObject btn in buttons) {
				btn.GetComponent<Button>().interactable = false;
			}
			foreach(PasswordElement element in passwordElements) {
				element.IsHidden = false;
			}

			categoryPlayedTimes++;
			PlayerPrefs.SetString (categoryText.text, string.Concat(categoryWinTimes,'_',categoryPlayedTimes));
			
			categoryWinLostText.text = string.Concat (categoryWinTimes,'/',categoryPlayedTimes);
		}
		
		
		if (existButton != null) {
			//disable checked button
			existButton.interactable = false;
		}
	}

	/// <summary>
	/// Maps a Polish letter to the plain key shown on the buttons, e.g. Ż to Z, so UseHint can find
	/// and press the matching key. Outside PL the letter comes back unchanged.
	/// </summary>
	string ConvertPolishToUniversal(string letter) {

		string universalLetter = letter;
		if (language.Equals ("PL")) {
			switch (letter) {
			case "Ą":
				universalLetter = "A";
				break;
			case "Ć":
				universalLetter = "C";
				break;
			case "Ę":
				universalLetter = "E";
				break;
			case "Ł":
				universalLetter = "L";
				break;
			case "Ń":
				universalLetter = "N";
				break;
			case "Ó":
				universalLetter = "O";
				break;
			case "Ś":
				universalLetter = "S";
				break;
			case "Ź":
				universalLetter = "Z";
				break;
			case "Ż":
				universalLetter = "Z";
				break;
			}
		}

		return universalLetter;
	}

	/// <summary>
	/// Reveals an element when the pressed plain letter is the base of its Polish letter, e.g. Z
	/// uncovers both Ź and Ż. It also sets currentGuess, so the press is not counted as a miss.
	/// </summary>
	void CheckPolishLetters(string letter, PasswordElement element) {

		bool setPolishLetter = false;
		if (language.Equals ("PL")) {
			switch (letter) {
			case "A":
				if (element.RealLetter.Equals ("Ą")) {
					setPolishLetter = true;
				}
				break;
			case "C":
				if (element.RealLetter.Equals ("Ć")) {
					setPolishLetter = true;
				}
				break;
			case "E":
				if (element.RealLetter.Equals ("Ę")) {
					setPolishLetter = true;
				}
				break;
			case "L":
				if (element.RealLetter.Equals ("Ł")) {
					setPolishLetter = true;
				}
				break;
			case "N":
				if (element.RealLetter.Equals ("Ń")) {
					setPolishLetter = true;
				}
				break;
			case "O":
				if (element.RealLetter.Equals ("Ó")) {
					setPolishLetter = true;
				}
				break;
			case "S":
				if (element.RealLetter.Equals ("Ś")) {
					setPolishLetter = true;
				}
				break;
			case "Z":
				if (element.RealLetter.Equals ("Ź")) {
					setPolishLetter = true;
				} else if (element.RealLetter.Equals ("Ż")) {
					setPolishLetter = true;
				}
				break;
			}

			if(setPolishLetter) {
				element.IsHidden = false;
				element.IsGuessed = true;
				if(hintInCurrentStep) {
					element.IsGuessedByHint = true;
				}
				currentGuess = true;
			}
		}
	}
	
	bool CheckIfWon() {
		foreach (PasswordElement element in passwordElements) {
			if(!element.IsGuessed) {
				return false;
			}
		}
		return true;
	}

	void DestroyAllLetters() {
		GameObject[] letters = GameObject.FindGameObjectsWithTag ("Letter");
		foreach(GameObject letterObject in letters) {
			Destroy(letterObject);
		}
	}

	public void ResetAllButtons() {

		foreach (GameObject letter in buttons) {
			ButtonScript buttonScript = letter.GetComponent<ButtonScript>();
			buttonScript.Reset();
		}
	}

	/// <summary>
	/// Acts only while a game is on and no hint was taken. The bubble shows the letter in its real
	/// form, the matching plain key plays its press animation, and CheckLetter reveals the letter
	/// and disables that key. hintUsed is then set, which CharacterScript reads to grey the
	/// character.
	/// </summary>
	public void UseHint() {

		if (!gameEnds && !hintUsed) {
			string c = GetFreeLetter ();
			Text lText = gameObject.AddComponent<Text> ();
			lText.text = ConvertPolishToUniversal (c);
			
			speechBubble.SetLetter (c);
			speechBubble.ShowBubble ();
			
			foreach (GameObject letter in buttons) {
				Text letterText = letter.transform.Find ("Text").GetComponent<Text> ();
				if (letterText.text.Equals (lText.text)) {
					ButtonScript buttonScript = letter.GetComponent<ButtonScript> ();
					buttonScript.SimulatePressed ();
				}
			}
			hintInCurrentStep = true;
			CheckLetter (lText);
			Destroy (lText);
			hintInCurrentStep = false;
		} 
		hintUsed = true;
	}

	public bool HintUsed() {
		return hintUsed;
	}

	public bool IsGameEnds() {
		return gameEnds;
	}
	
	/// <summary>
	/// Counts the hidden elements, then fills an array with their letters, duplicates included, so
	/// a letter that appears twice is twice as likely to be picked.
	/// </summary>
	string GetFreeLetter() {		
		int howManyHidden = 0;

		foreach (PasswordElement element in passwordElements) {
			if(element.IsHidden) {
				howManyHidden++;
			}
		}

		string[] freeLetters = new string[howManyHidden];
		int i = 0;

		foreach (PasswordElement element in passwordElements) {
			if(element.IsHidden) {
				freeLetters[i] = element.RealLetter;
				i++;
			}
		}

		return freeLetters[ Random.Range(0, freeLetters.Length)];
	}

	/// <summary>
	/// Storing 0 keeps the hint screen off in later sessions, since Start reads this key.
	/// </summary>
	public void HideHintScreen() {

		hintScreen.SetActive (false);
		PlayerPrefs.SetInt ("showHintScreen", 0);
	}
}
