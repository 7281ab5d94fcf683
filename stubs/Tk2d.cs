// Stand-in for the 2D Toolkit add-on: sprites with a host-set size, text meshes, a sprite animator that reports
// its clip's end, buttons that a tap over their collider presses, and the pixel camera's forced resolution.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public Vector3 scale = Vector3.one;

	/// <summary>The sprite's size in pixels at scale one, set by the host (its art is not here).</summary>
	public Vector3 size = new Vector3(100f, 100f, 0f);

	public Bounds GetBounds()
	{
		Vector3 s = transform.localScale;
		return new Bounds(Vector3.zero, new Vector3(size.x * scale.x * s.x, size.y * scale.y * s.y, size.z * scale.z * s.z));
	}

	internal override void OnAdded()
	{
		if (gameObject.renderer == null) gameObject.AddComponent<Renderer>();
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dAnimatedSprite : tk2dSprite
{
}

public class tk2dFontData : MonoBehaviour
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
	public tk2dFontData font;
	public Vector3 scale = Vector3.one;
	public Color color = new Color(1f, 1f, 1f, 1f);

	public void Commit() { }

	internal override void OnAdded()
	{
		if (gameObject.renderer == null) gameObject.AddComponent<Renderer>();
	}
}

public class tk2dSpriteAnimationClip
{
	public string name = "clip";

	/// <summary>Seconds the clip plays, set by the host.</summary>
	public float length = 0.2f;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
	[NonSerialized] public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	[NonSerialized] float playedFor = -1f;

	public void Play() { playedFor = 0f; }

	void Update()
	{
		if (playedFor < 0f) return;
		playedFor += Time.deltaTime;
		if (playedFor < clip.length) return;
		playedFor = -1f;
		if (AnimationCompleted != null) AnimationCompleted(this, clip);
	}
}

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public GameObject targetObject;
	public string messageName = string.Empty;
	[field: NonSerialized] public event ButtonHandlerDelegate ButtonDownEvent;
	[field: NonSerialized] public event ButtonHandlerDelegate ButtonUpEvent;
	[NonSerialized] bool pressed;

	/// <summary>"Fire1" down over this button's collider presses it; up raises ButtonUpEvent and sends messageName.</summary>
	void Update()
	{
		if (Input.GetButtonDown("Fire1") && UnderPointer())
		{
			pressed = true;
			if (ButtonDownEvent != null) ButtonDownEvent(this);
		}
		if (Input.GetButtonUp("Fire1") && pressed)
		{
			pressed = false;
			if (ButtonUpEvent != null) ButtonUpEvent(this);
			if (targetObject != null && messageName != string.Empty) targetObject.SendMessage(messageName);
		}
	}

	bool UnderPointer()
	{
		Camera camera = FindObjectOfType(typeof(Camera)) as Camera;
		RaycastHit hit;
		return camera != null && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == gameObject;
	}
}

public class tk2dCamera : MonoBehaviour
{
	public Vector2 forceResolution;
}
