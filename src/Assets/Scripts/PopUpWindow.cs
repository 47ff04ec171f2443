/*
 * Opens and closes a pop-up by keeping its IsOpen flag on the object's Animator.
 */
using UnityEngine;

public class PopUpWindow : MonoBehaviour {

	Animator _animator;

	public bool IsOpen {
		get {
			return _animator.GetBool("IsOpen");
		}
		set {
			_animator.SetBool("IsOpen", value);
		}
	}

	public void Awake() {
		_animator = GetComponent<Animator>();
	}
}
