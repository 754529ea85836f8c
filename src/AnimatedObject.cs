/*
 * Passes an animation-complete notice, with the animation's name, to an optional callback, and
 * lets the object destroy itself.
 */
using UnityEngine;

public delegate void OnAnimationCallback(string _animation);

public class AnimatedObject : MonoBehaviour {
	public OnAnimationCallback onAnimationCallback;

	public void OnAnimationComplete(string _animation) {
		if(onAnimationCallback != null) {
			onAnimationCallback(_animation);
		}
	}

	public void DestroyAnimatedObject() {
		Destroy(gameObject);
	}
}
