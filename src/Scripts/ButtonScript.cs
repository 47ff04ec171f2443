/*
 * Lets the game re-enable a letter button and rewind its press animation, disable it, or play the
 * press animation without a real click.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonScript : MonoBehaviour {

	Animator _animator;
	Button _button;
	
	void Start () {
	
		_animator = GetComponent<Animator> ();
		_button = GetComponent<Button> ();
	}

	public void Reset() {
		if (_button != null) {
			_button.interactable = true;
		}
		if (_animator != null) {
			// The Reset trigger fires only from the Pressed state.
			if (_animator.GetCurrentAnimatorStateInfo (0).IsName ("Pressed")) {
				_animator.SetTrigger ("Reset");
			}
		}
	}

	public void DisableButton() {
		_button.interactable = false;
	}

	public void SimulatePressed() {
		_animator.SetTrigger ("Pressed");
	}
}
