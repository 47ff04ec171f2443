/*
 * Sets the two hint captions at start from the stored language: Polish for PL and English for EN.
 * With any other value, including none, the captions are left as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintScreenScript : MonoBehaviour {

	string language;
	Text cowgirlHint;
	Text categoryHint;
	// Use this for initialization
	void Start () {
		language = PlayerPrefs.GetString ("language");
		cowgirlHint = gameObject.transform.Find ("CowgirlHintText").GetComponent<Text> ();
		categoryHint = gameObject.transform.Find ("CategoryHintText").GetComponent<Text> ();

		if (language.Equals ("PL")) {
			cowgirlHint.text = "podpowiedź";
			categoryHint.text = "zmień kategorię";
		} else if (language.Equals ("EN")) {
			cowgirlHint.text = "use hint";
			categoryHint.text = "change category";
		}
	}	
}
