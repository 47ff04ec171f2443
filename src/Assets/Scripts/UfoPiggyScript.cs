/*
 * Drives the UFO animation through the Animator's Step integer, which is reset to 0 on Start.
 */
using UnityEngine;

public class UfoPiggyScript : MonoBehaviour {

    Animator _animator;
	void Start () {
        _animator = this.GetComponent<Animator>();
        _animator.SetInteger("Step", 0);
	}

    public void AnimateUfoBasedOnStep(int step)
    {
        // Skips calls made before Start caches the Animator.
        if( _animator != null) {
            _animator.SetInteger("Step", step);
        }
        
    }
}
