/*
 * Bubble that pops when asked. PlayBubbleAnimation plays the animation and then destroys the
 * bubble; item controllers call it after unparenting the bubble from the collected item.
 */
using UnityEngine;

public class BubbleController : MonoBehaviour {
	
	tk2dSpriteAnimator spriteAnimator;
	
	void Start () {
		spriteAnimator = GetComponent<tk2dSpriteAnimator>();
	}
	
	public void PlayBubbleAnimation()
	{
		spriteAnimator.AnimationCompleted = BubbleAnimationDone;
		spriteAnimator.Play();
	}
	
	private void BubbleAnimationDone(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		if(gameObject != null)
		{
			Destroy(this.gameObject);
		}
	}
}
