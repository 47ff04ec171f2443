/*
 * Makes the character a one-time hint button. Clicking it during a game asks GameManager for a
 * hint and greys the sprite, and Update restores full brightness whenever no hint is in use.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour {
	
	GameManager gameManager;
	Animator _animator;
	SpriteRenderer spriteCowgirl;
	
	// Use this for initialization
	void Start () {
		
		_animator = GetComponent<Animator>();
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		spriteCowgirl = gameObject.GetComponent<SpriteRenderer> ();
	}
	
	void Update() {

		if(!gameManager.HintUsed()) { 
			spriteCowgirl.color = new Color32(240, 240, 240, 255);
		}
	}
	
	void OnMouseDown()
	{			
		if(!gameManager.IsGameEnds() && !gameManager.HintUsed()) {
			gameManager.UseHint ();
			spriteCowgirl.color = new Color32(165, 165, 165, 255);
		}
	}
}
