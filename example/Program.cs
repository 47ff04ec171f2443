// Unity's part, as its player does it: loads WelcomeScreen, then runs a frame after each typed command
// (click NAME, wait SECONDS, screen W H, gizmos) and prints the screen, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// One frame lasts 1/30 s, so "wait 2" runs round(2 / (1/30)) = 60 frames, and a wait under 1/60 s
// rounds to 0 and runs none.
const float frame = 1 / 30f;
Scenes.Register();
// LoadLevel only marks the scene as pending; the zero-length frame that follows loads it at its
// end, so the first Print already lists the welcome screen with Time.time still 0.
Application.LoadLevel("WelcomeScreen");
Engine.Frame(0);
Print();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) {
	// Splitting into at most two parts keeps spaces in the argument, so "click Category Text"
	// finds the object named Category Text.
	string[] words = line.Trim().Split(' ', 2);
	string argument = words.Length > 1 ? words[1] : "";
	int frames = 1;
	if (words[0] == "click") {
		GameObject target = GameObject.Find(argument);
		Button button = target == null ? null : target.GetComponent<Button>();
		if (button != null && button.interactable) {
			button.onClick.Invoke();
		} else if (target != null) {
			target.SendMessage("OnMouseDown");
		} else {
			Console.WriteLine("nothing named " + argument);
		}
	} else if (words[0] == "wait") {
		frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / frame);
	} else if (words[0] == "screen") {
		Screen.width = int.Parse(argument.Split(' ')[0]);
		Screen.height = int.Parse(argument.Split(' ')[1]);
	} else if (words[0] == "gizmos") {
		// A copy of the list is walked, so handlers that add or remove objects leave the walk
		// undisturbed.
		Engine.objects.ToList().ForEach(o => o.SendMessage("OnDrawGizmos"));
	} else {
		Console.WriteLine("commands: click NAME, wait SECONDS, screen W H, gizmos");
	}
	// Commands other than wait run exactly one frame; the loop also stops early once the game
	// quits.
	for (int i = 0; i < frames && !Engine.quit; i++) {
		Engine.Frame(frame);
	}
	Print();
}

// one line for each active object that shows something
void Print() {
	Console.WriteLine("== " + Application.loadedLevelName);
	foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
		Text text = o.GetComponent<Text>();
		SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
		Button button = o.GetComponent<Button>();
		Animator animator = o.GetComponent<Animator>();
		Camera camera = o.GetComponent<Camera>();
		string shows = (text != null ? " \"" + text.text + "\" " + text.color : "")
			+ (sprite != null ? " " + sprite.color : "")
			+ (button != null && !button.interactable ? " disabled" : "")
			+ (animator != null ? string.Concat(animator.parameters.Select(p => " " + p.Key + "=" + p.Value)) : "")
			+ (camera != null ? " size " + camera.orthographicSize.ToString("0.##", CultureInfo.InvariantCulture) : "")
			+ (o.tag == "Cloud" ? " at " + o.transform.position : "");
		// An object is printed only if some part above gave text; a white Text reading Play shows
		// as "Play" #FFFFFFFF.
		if (shows != "") {
			Console.WriteLine((o.transform.parent != null ? o.transform.parent.gameObject.name + "/" : "") + o.name + ":" + shows);
		}
	}
}
