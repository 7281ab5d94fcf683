/*
 * Plays the attached sprite animation once on Start and destroys the game object when the clip
 * finishes.
 */
using UnityEngine;

public class BaseAnimationController : MonoBehaviour {
	
	tk2dSpriteAnimator spriteAnimator;
	
	void Start () {
		spriteAnimator = GetComponent<tk2dSpriteAnimator>();
		spriteAnimator.AnimationCompleted = AnimationCompleted;
		spriteAnimator.Play();
	}
		
	void Update () {
	}
	
	void AnimationCompleted(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) 
	{
		Destroy (gameObject);
	}

}
