/*
 * Drives the game without a window: each test resets the shared state, loads a scene, steps engine
 * frames by hand, clicks objects by name, then checks texts, colors, animator parameters and saved
 * PlayerPrefs. The helpers turn seconds into fixed 0.1-second frames and pick letters from the
 * hidden word, so the tests work whichever word the game draws. Console output is captured to see
 * what the ad and analytics services print. PlayerPrefs, Engine.quit, Screen and Console are
 * static and shared, which is why test parallelization is switched off for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the game, played through the scenes that the program's start builds, as the example plays them
public class JobsTests {

	/// <summary>
	/// xUnit builds a new instance before every test, so this reset runs each time: saved language,
	/// category, statistics and the hint screen flag from an earlier test are cleared, and a
	/// 640x960 portrait window is set, which the camera test's 4.8 size depends on.
	/// </summary>
	public JobsTests() {
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		Engine.quit = false;
		Screen.width = 640;
		Screen.height = 960;
	}

	/// <summary>
	/// The language is saved before loading so the scene's scripts read it when they start; the two
	/// frames of zero elapsed time let the new objects run before the test acts, without advancing
	/// any timer.
	/// </summary>
	static void Load(string scene, string language = null) {
		if (language != null) {
			PlayerPrefs.SetString("language", language);
		}
		Application.LoadLevel(scene);
		Engine.Frame(0);
		Engine.Frame(0);
	}

	/// <summary>
	/// Seconds become 0.1-second frames: 1.9 gives 19 frames and 0.5 gives 5; rounding keeps a
	/// float product just under a whole number from losing a frame.
	/// </summary>
	static void Wait(float seconds) {
		for (int i = 0; i < Math.Round(seconds * 10); i++) {
			Engine.Frame(0.1f);
		}
	}

	/// <summary>
	/// UI buttons fire onClick only while interactable, so a used letter key does nothing; objects
	/// without a Button, such as Cowgirl or HintScreen, get OnMouseDown instead, and one 0.1-second
	/// frame follows so the click's effects run.
	/// </summary>
	static void Click(string name) {
		GameObject target = GameObject.Find(name);
		Button button = target.GetComponent<Button>();
		if (button == null) {
			target.SendMessage("OnMouseDown");
		} else if (button.interactable) {
			button.onClick.Invoke();
		}
		Engine.Frame(0.1f);
	}

	static Text TextOf(string name) {
		return GameObject.Find(name).GetComponent<Text>();
	}

	/// <summary>
	/// Reads the caption held by the object's child named "Text".
	/// </summary>
	static string Label(string name) {
		return GameObject.Find(name).transform.Find("Text").GetComponent<Text>().text;
	}

	static Animator AnimatorOf(string name) {
		return GameObject.Find(name).GetComponent<Animator>();
	}

	/// <summary>
	/// Word joins the RealLetter of each tile tagged "Letter" in the order the search returns them,
	/// spaces included.
	/// </summary>
	static PasswordElement[] Tiles() {
		return GameObject.FindGameObjectsWithTag("Letter").Select(o => o.GetComponent<PasswordElement>()).ToArray();
	}

	static string Word() {
		return string.Concat(Tiles().Select(t => t.RealLetter));
	}

	/// <summary>
	/// Letters A to Z absent from the word, in alphabet order, so clicking them in turn gives one
	/// miss each; for BREAD they start C, F, G, H.
	/// </summary>
	static string Misses() {
		return string.Concat("ABCDEFGHIJKLMNOPQRSTUVWXYZ".Where(c => !Word().Contains(c)));
	}

	/// <summary>
	/// Console output is swapped for a StringWriter only while the action runs, then the previous
	/// writer is put back.
	/// </summary>
	static string Printed(Action action) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		action();
		Console.SetOut(console);
		return output.ToString();
	}

	[Fact]
	public void SplashLoadsTheMenuAfterTwoSeconds() {
		Load("WelcomeScreen");
		Wait(1.9f);
		Assert.Equal("WelcomeScreen", Application.loadedLevelName);
		Wait(0.1f);
		Assert.Equal("MainMenuScreen", Application.loadedLevelName);
	}

	[Fact]
	public void LanguageButtonsSetThePlayTextAndAreRestored() {
		Load("MainMenuScreen");
		Assert.Equal("PLAY", Label("PlayButton"));
		Click("PL");
		Assert.Equal("GRAJ", Label("PlayButton"));
		Assert.Equal("#FFFFFF64", GameObject.Find("EN").GetComponent<Image>().color.ToString());
		Assert.Equal("#FFFFFFFF", GameObject.Find("PL").GetComponent<Image>().color.ToString());
		Load("MainMenuScreen");
		Assert.Equal("GRAJ", Label("PlayButton"));
		Assert.Equal("Version 1.0", TextOf("AboutMeVersion").text);
	}

	[Fact]
	public void PlayOpensTheBlackPanelAndLoadsTheGameASecondLater() {
		Load("MainMenuScreen");
		Click("PlayButton");
		Assert.True(GameObject.Find("BlackPanel").GetComponent<PopUpWindow>().IsOpen);
		Wait(0.8f);
		Assert.Equal("MainMenuScreen", Application.loadedLevelName);
		Wait(0.1f);
		Assert.Equal("GameScreen", Application.loadedLevelName);
	}

	[Fact]
	public void QuitEndsTheProgram() {
		Load("MainMenuScreen");
		Click("QuitButton");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PopUpsOpenAndClose() {
		Load("MainMenuScreen");
		Click("InfoButton");
		Assert.True(AnimatorOf("InfoPopUp").GetBool("IsOpen"));
		Click("InfoButton");
		Assert.False(AnimatorOf("InfoPopUp").GetBool("IsOpen"));
		Load("GameScreen");
		Click("CategoryButton");
		Assert.True(AnimatorOf("CategoryPopUp").GetBool("IsOpen"));
		Click("FOOD");
		Assert.False(AnimatorOf("CategoryPopUp").GetBool("IsOpen"));
	}

	[Fact]
	public void NewPuzzleShowsTheSavedCategoryAndHidesItsWord() {
		PlayerPrefs.SetString("category_EN", "FOOD");
		PlayerPrefs.SetString("FOOD", "2_3");
		Load("GameScreen", "EN");
		Assert.Equal("FOOD", TextOf("Category Text").text);
		Assert.Equal("2/3", TextOf("WinLostText").text);
		Assert.Contains(Word(), new[] {"BREAD", "CHEESE", "PANCAKE", "APPLE PIE"});
		foreach (PasswordElement tile in Tiles()) {
			Text text = tile.GetComponent<Text>();
			Assert.Equal(tile.RealLetter == " " ? " " : "_", text.text);
			Assert.Equal(tile.RealLetter == " " ? "#FFFFFFFF" : "#FFDE00FF", text.color.ToString());
		}
	}

	[Fact]
	public void GuessingEveryLetterWinsAndCountsTheGame() {
		Load("GameScreen", "EN");
		string letter = Word().Substring(0, 1);
		Click(letter);
		Assert.All(Tiles().Where(t => t.RealLetter == letter), t => Assert.Equal(letter, t.GetComponent<Text>().text));
		Assert.False(GameObject.Find(letter).GetComponent<Button>().interactable);
		foreach (char c in Word().Replace(" ", "").Distinct()) {
			Click(c.ToString());
		}
		Assert.True(AnimatorOf("YouWin").GetBool("IsVisible"));
		Assert.True(AnimatorOf("Replay").GetBool("IsVisible"));
		Assert.Equal(0, AnimatorOf("Ufo").GetInteger("Step"));
		Assert.All(GameObject.FindGameObjectsWithTag("Button"), b => Assert.False(b.GetComponent<Button>().interactable));
		Assert.Equal("1/1", TextOf("WinLostText").text);
		Assert.Equal("1_1", PlayerPrefs.GetString("ANIMAL"));
	}

	[Fact]
	public void TheSeventhMissLosesAndShowsTheWordInRed() {
		Load("GameScreen", "EN");
		string misses = Misses();
		for (int i = 0; i < 6; i++) {
			Click(misses.Substring(i, 1));
		}
		Assert.Equal(6, AnimatorOf("Piggy").GetInteger("Step"));
		Assert.False(AnimatorOf("YouLost").GetBool("IsVisible"));
		Click(misses.Substring(6, 1));
		Assert.True(AnimatorOf("YouLost").GetBool("IsVisible"));
		Assert.All(Tiles().Where(t => t.RealLetter != " "), t => Assert.Equal("#FF0000FF", t.GetComponent<Text>().color.ToString()));
		Assert.Equal("0/1", TextOf("WinLostText").text);
	}

	[Fact]
	public void APlainKeyFindsItsPolishLetters() {
		Load("GameScreen", "PL");
		Click("Z");
		Assert.Contains("Ż", Word());
		Assert.All(Tiles().Where(t => t.RealLetter == "Ż" || t.RealLetter == "Z"), t => Assert.False(t.IsHidden));
		Assert.Equal(0, AnimatorOf("Ufo").GetInteger("Step"));
	}

	[Fact]
	public void ASecondClickOfAUsedLetterChangesNothing() {
		Load("GameScreen", "EN");
		Button key = GameObject.Find(Misses().Substring(0, 1)).GetComponent<Button>();
		key.onClick.Invoke();
		key.onClick.Invoke();
		Assert.Equal(1, AnimatorOf("Ufo").GetInteger("Step"));
	}

	[Fact]
	public void TheHintRevealsALetterOnceAGame() {
		Load("GameScreen", "EN");
		Click("Cowgirl");
		PasswordElement[] hinted = Tiles().Where(t => !t.IsHidden && t.RealLetter != " ").ToArray();
		string letter = hinted[0].RealLetter;
		Assert.All(hinted, t => Assert.Equal("#77FB69FF", t.GetComponent<Text>().color.ToString()));
		Assert.Equal(letter, Label("SpeechBubble"));
		Assert.True(AnimatorOf("SpeechBubble").GetCurrentAnimatorStateInfo(0).IsName("UseHint"));
		Assert.True(AnimatorOf(letter).GetCurrentAnimatorStateInfo(0).IsName("Pressed"));
		Assert.False(GameObject.Find(letter).GetComponent<Button>().interactable);
		Assert.Equal("#A5A5A5FF", GameObject.Find("Cowgirl").GetComponent<SpriteRenderer>().color.ToString());
		Click("Cowgirl");
		Assert.Equal(hinted.Length, Tiles().Count(t => !t.IsHidden && t.RealLetter != " "));
		Click("Replay");
		Assert.Equal("#F0F0F0FF", GameObject.Find("Cowgirl").GetComponent<SpriteRenderer>().color.ToString());
	}

	[Fact]
	public void NoHintAfterTheGameEnds() {
		Load("GameScreen", "EN");
		foreach (char c in Misses().Take(7)) {
			Click(c.ToString());
		}
		Click("Cowgirl");
		Assert.Equal("", Label("SpeechBubble"));
		Assert.Equal("#F0F0F0FF", GameObject.Find("Cowgirl").GetComponent<SpriteRenderer>().color.ToString());
	}

	[Fact]
	public void ChangingCategoryShowsItsOwnSavedNumbers() {
		PlayerPrefs.SetString("FOOD", "3_5");
		Load("GameScreen", "EN");
		Click("FOOD");
		Assert.Equal("FOOD", TextOf("Category Text").text);
		Assert.Equal("3/5", TextOf("WinLostText").text);
		Assert.Contains(Word(), new[] {"BREAD", "CHEESE", "PANCAKE", "APPLE PIE"});
		Assert.Equal("FOOD", PlayerPrefs.GetString("category_EN"));
		Click("BODY");
		Assert.Equal("0/0", TextOf("WinLostText").text);
	}

	[Fact]
	public void ReplayResetsTheGameAndShowsAnAdEveryTenGames() {
		Load("GameScreen", "EN");
		foreach (char c in Misses().Take(7)) {
			Click(c.ToString());
		}
		Click("Replay");
		Assert.False(AnimatorOf("YouLost").GetBool("IsVisible"));
		Assert.False(AnimatorOf("Replay").GetBool("IsVisible"));
		Assert.Equal(0, AnimatorOf("Ufo").GetInteger("Step"));
		Assert.All(GameObject.FindGameObjectsWithTag("Button"), b => Assert.True(b.GetComponent<Button>().interactable));
		Assert.All(Tiles().Where(t => t.RealLetter != " "), t => Assert.True(t.IsHidden));
		Assert.DoesNotContain("Ad shown", Printed(() => {
			for (int i = 0; i < 8; i++) {
				Click("Replay");
			}
		}));
		Assert.Contains("Ad shown", Printed(() => Click("Replay")));
	}

	[Fact]
	public void TheHintScreenStaysHiddenOnceClicked() {
		Load("GameScreen", "PL");
		Assert.Equal("podpowiedź", TextOf("CowgirlHintText").text);
		Click("HintScreen");
		Assert.Null(GameObject.Find("HintScreen"));
		Load("GameScreen");
		Assert.Null(GameObject.Find("HintScreen"));
	}

	[Fact]
	public void GameTextsFollowTheLanguage() {
		Load("GameScreen", "PL");
		Assert.Equal("MEBLE", Label("FURNITURE"));
		Assert.Equal("WYGRAŁEŚ", Label("YouWin"));
		Load("GameScreen", "EN");
		Assert.Equal("FURNITURE", Label("FURNITURE"));
		Assert.Equal("YOU LOST", Label("YouLost"));
	}

	[Fact]
	public void CloudsComeMoveAndAreShredded() {
		// After 1.1 seconds exactly one cloud exists; over 30 more seconds the count stays between
		// 1 and 11, and the first cloud is eventually removed from the engine.
		Load("MainMenuScreen");
		Wait(1.1f);
		GameObject first = GameObject.FindGameObjectsWithTag("Cloud").Single();
		float x = first.transform.position.x;
		Wait(0.5f);
		Assert.NotEqual(x, first.transform.position.x);
		for (int i = 0; i < 30; i++) {
			Wait(1);
			Assert.InRange(GameObject.FindGameObjectsWithTag("Cloud").Length, 1, 11);
		}
		Assert.DoesNotContain(first, Engine.objects);
	}

	[Fact]
	public void TheCameraFitsTheWindow() {
		Load("MainMenuScreen");
		Camera camera = GameObject.Find("Main Camera").GetComponent<Camera>();
		Assert.Equal(4.8f, camera.orthographicSize, 3);
		Screen.width = 1920;
		Screen.height = 1080;
		Engine.Frame(0.1f);
		Assert.Equal(5.4f, camera.orthographicSize, 3);
		Assert.Contains("Gizmo #FF0000FF (-9.60, 5.40) - (9.60, 5.40)", Printed(() => camera.gameObject.SendMessage("OnDrawGizmos")));
	}

	[Fact]
	public void AnalyticsEventsAreSent() {
		string printed = Printed(() => {
			Load("MainMenuScreen");
			Click("PL");
		});
		Assert.Contains("Analytics started", printed);
		Assert.Contains("Analytics event checkLanguage: language=PL", printed);
	}
}
