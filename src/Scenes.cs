/*
 * Registers one builder per scene name; when a level loads, the engine runs that builder, which
 * creates every object and component in code. Make, Label, Key and Animated are the helpers all
 * builders share, and Key wires a button so that a click passes its own label Text to a callback.
 * Shared fills the static prefabs, levelManager and popUpManager fields that button callbacks read
 * when clicked, so it runs first in both the menu and the game. GameScreen then hands the objects
 * it creates to fields of GameManager and CategoryInternationalization.
 */
using UnityEngine;
using UnityEngine.UI;

// The program's start: builds the three scenes in code, as Unity's scene files would, and hands them to the engine
public static class Scenes {

	/// <summary>
	/// The order must match names[0] to names[9] below: index 3, "English Commons", ends up in
	/// categoryEnglishCommons.
	/// </summary>
	static readonly string[] categories = {"ANIMAL", "BODY", "CLOTHING", "English Commons", "FOOD", "FURNITURE", "IT", "MUSIC", "VEHICLE", "WEATHER"};

	/// <summary>
	/// An inactive parent for templates: its children are inactive in the hierarchy, so Find and
	/// the trigger checks skip them until they are cloned.
	/// </summary>
	static GameObject prefabs;
	static LevelManager levelManager;
	static PopUpManager popUpManager;

	public static void Register() {
		Engine.scenes["WelcomeScreen"] = WelcomeScreen;
		Engine.scenes["MainMenuScreen"] = MainMenuScreen;
		Engine.scenes["GameScreen"] = GameScreen;
	}

	static void WelcomeScreen() {
		Make("Welcome_Background").AddComponent<SpriteRenderer>();
		Make("Welcome").AddComponent<WelcomeScript>();
	}

	static void MainMenuScreen() {
		Shared();
		// Each pass gets its own language variable, so the PL button calls SetLanguage("PL") and
		// the EN button SetLanguage("EN").
		foreach (string language in new[] {"PL", "EN"}) {
			Key(language, null, label => levelManager.SetLanguage(language)).AddComponent<Image>();
		}
		Key("PlayButton", null, label => levelManager.LoadLevel("GameScreen"));
		// The pop-up's content, such as AboutMeVersion, hangs under this object.
		PopUpWindow info = Animated<PopUpWindow>(Make("InfoPopUp"));
		Make("AboutMeVersion", info.gameObject).AddComponent<Text>();
		Key("InfoButton", null, label => popUpManager.ShowPopUp(info));
		Key("QuitButton", null, label => levelManager.QuitRequest());
	}

	static void GameScreen() {
		Shared();
		GameManager gameManager = Make("GameManager").AddComponent<GameManager>();
		// Built under the inactive prefabs object, so it serves as a template rather than a
		// visible letter.
		GameObject letter = Make("Letter", prefabs);
		letter.tag = "Letter";
		letter.AddComponent<RectTransform>().rect.width = 40;
		letter.AddComponent<Text>();
		letter.AddComponent<PasswordElement>();
		gameManager.passwordElement = letter;

		CategoryInternationalization texts = Make("CategoryInternationalization").AddComponent<CategoryInternationalization>();
		gameManager.winObject = Animated<LostWinScript>(Make("YouWin"));
		texts.youWonText = Label(gameManager.winObject.gameObject, "");
		gameManager.lostObject = Animated<LostWinScript>(Make("YouLost"));
		texts.youLostText = Label(gameManager.lostObject.gameObject, "");
		// Replay is both a button that starts a new game and an animated LostWinScript.
		gameManager.replayObject = Animated<LostWinScript>(Key("Replay", null, label => gameManager.PlayNewGame()));
		gameManager.ufo = Animated<UfoPiggyScript>(Make("Ufo"));
		gameManager.piggy = Animated<UfoPiggyScript>(Make("Piggy"));
		// The hint screen is itself a button, so a click on it hides it.
		gameManager.hintScreen = Key("HintScreen", null, label => gameManager.HideHintScreen());
		gameManager.hintScreen.AddComponent<HintScreenScript>();
		Make("CowgirlHintText", gameManager.hintScreen).AddComponent<Text>();
		Make("CategoryHintText", gameManager.hintScreen).AddComponent<Text>();

		Make("Category Text").AddComponent<Text>();
		Make("WinLostText").AddComponent<Text>();
		Label(Animated<SpeechBubbleScript>(Make("SpeechBubble")).gameObject, "");
		Make("Password").AddComponent<RectTransform>().rect.width = 600;
		// Makes 26 keys, A to Z, each tagged Button; a click passes the key's label, whose text is
		// the letter, to CheckLetter.
		for (char c = 'A'; c <= 'Z'; c++) {
			GameObject key = Key(c.ToString(), null, gameManager.CheckLetter);
			key.tag = "Button";
			Animated<ButtonScript>(key);
		}
		GameObject cowgirl = Make("Cowgirl");
		cowgirl.AddComponent<SpriteRenderer>();
		cowgirl.AddComponent<CharacterScript>();

		PopUpWindow categoryPopUp = Animated<PopUpWindow>(Make("CategoryPopUp"));
		Text[] names = new Text[categories.Length];
		for (int i = 0; i < categories.Length; i++) {
			// Key names its label "Text", so this lookup finds the Text that
			// CategoryInternationalization later fills.
			names[i] = Key(categories[i], categoryPopUp.gameObject, label => {
				gameManager.ChangeCategory(label);
				// Choosing a category also closes the pop-up.
				categoryPopUp.IsOpen = false;
			}).transform.Find("Text").GetComponent<Text>();
		}
		Key("CategoryButton", null, label => popUpManager.ShowPopUp(categoryPopUp));
		texts.categoryAnimal = names[0];
		texts.categoryBody = names[1];
		texts.categoryClothing = names[2];
		texts.categoryEnglishCommons = names[3];
		texts.categoryFood = names[4];
		texts.categoryFurniture = names[5];
		texts.categoryIT = names[6];
		texts.categoryMusic = names[7];
		texts.categoryVehicle = names[8];
		texts.categoryWeather = names[9];
	}

	// what the menu and the game share: managers, camera, clouds and analytics
	static void Shared() {
		// Deactivated before the cloud templates are added beneath it, so those templates never
		// count as active.
		prefabs = Make("Prefabs");
		prefabs.SetActive(false);
		levelManager = Make("LevelManager").AddComponent<LevelManager>();
		popUpManager = Make("PopUpManager").AddComponent<PopUpManager>();
		Animated<PopUpWindow>(Make("BlackPanel"));
		Make("UnityAnalyticsIntegration").AddComponent<UnityAnalyticsIntegration>();

		GameObject camera = Make("Main Camera");
		CameraSizer sizer = camera.AddComponent<CameraSizer>();
		sizer.cameras = new[] { camera.AddComponent<Camera>() };
		sizer.minSizePortrait = new Vector2(640, 960);
		sizer.maxSizePortrait = new Vector2(1080, 1920);
		sizer.minSizeLandscape = new Vector2(960, 640);
		sizer.maxSizeLandscape = new Vector2(1920, 1080);
		sizer.scale = 0.01f;

		CloudFactory factory = Make("CloudFactory").AddComponent<CloudFactory>();
		// Two cloud templates, with boxes 2 by 1 (i = 0) and 3 by 1 (i = 1).
		factory.clouds = new GameObject[2];
		for (int i = 0; i < factory.clouds.Length; i++) {
			GameObject cloud = factory.clouds[i] = Make("Cloud", prefabs);
			cloud.tag = "Cloud";
			cloud.AddComponent<Cloud>();
			cloud.AddComponent<BoxCollider2D>().size = new Vector2(2 + i, 1);
		}
		// Two shredders stand at x = -13 and x = 13, y = 3.5, each a box 1 wide and 20 tall.
		foreach (int side in new[] {-1, 1}) {
			GameObject shredder = Make("Shredder");
			shredder.transform.position = new Vector3(13 * side, 3.5f);
			shredder.AddComponent<Shredder>();
			shredder.AddComponent<BoxCollider2D>().size = new Vector2(1, 20);
		}
	}

	/// <summary>
	/// The new object registers itself with the engine; with no parent, it sits at the root of the
	/// scene.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null) {
		GameObject o = new GameObject(name);
		if (parent != null) {
			o.transform.SetParent(parent.transform);
		}
		return o;
	}

	/// <summary>
	/// Always named "Text", which the category lookup in GameScreen relies on.
	/// </summary>
	static Text Label(GameObject parent, string text) {
		Text label = Make("Text", parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	// a button with its label; a click hands the label on
	static GameObject Key(string name, GameObject parent, System.Action<Text> onClick) {
		GameObject button = Make(name, parent);
		Text label = Label(button, name);
		// The listener closes over label, so every click hands on the same Text that was made
		// here.
		button.AddComponent<Button>().onClick.AddListener(() => onClick(label));
		return button;
	}

	/// <summary>
	/// The Animator is added first, so a T that looks it up in Awake finds it even when Awake runs
	/// at once, outside a scene build.
	/// </summary>
	static T Animated<T>(GameObject target) where T : Component, new() {
		target.AddComponent<Animator>();
		return target.AddComponent<T>();
	}
}
