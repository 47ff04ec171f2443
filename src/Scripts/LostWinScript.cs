/*
 * Exposes the Animator's IsVisible flag as a property and sets it false in Awake, which runs
 * before GameManager sets it in Start.
 */
using UnityEngine;

public class LostWinScript : MonoBehaviour {
	
	Animator _animator;

	public bool IsVisible {
		get {
			return _animator.GetBool("IsVisible");
		}
		set {
			_animator.SetBool("IsVisible", value);
		}
	}
	
	public void Awake() {
		_animator = GetComponent<Animator>();
		_animator.SetBool("IsVisible", false);
	}
}
