/*
 * Shared base for spawned items. Start looks up the spawn manager and sound store on the
 * "game_manager" object. The helpers use those to unregister and destroy items, remove the trigger
 * collider, and reapply a custom scale. Subclasses must provide appear and vanish animations.
 */
using UnityEngine;

public abstract class AbstractItemController : MonoBehaviour {
	
	protected float normalScale = 1f;
	protected ItemSpawnManager itemSpawnManager;
	protected IngameMusicStore ingameMusic;
	
	
	protected void Start () {
		GameObject levelObject = GameObject.Find("game_manager");
		this.itemSpawnManager = levelObject.GetComponent<ItemSpawnManager>();
		this.ingameMusic = levelObject.GetComponent<IngameMusicStore>();
	}

	protected void DestroyItem()
	{
		// Unregistering before Destroy keeps the spawn manager's list from holding a destroyed
		// object.
		itemSpawnManager.RemoveItem(gameObject);
		Destroy (gameObject);
	}

	protected void DestroyItem(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		
		itemSpawnManager.RemoveItem(go);
		Destroy (go);
	}

	protected void DestroyCollider()
	{
		if (gameObject.collider != null)
		{
			Destroy(gameObject.collider);			
		}
	}

	protected void ResetScale ()
	{
		// Skipped at the default scale of 1.
		if (normalScale != 1f)
		{
			transform.localScale = new Vector3(normalScale, normalScale, normalScale);
		}
	}

    public abstract void AnimateAppear();
    public abstract void AnimateVanish();
}
