/*
 * Registers every transform under this pattern object with the item spawn manager when the object
 * wakes. Before registering, it moves all of them onto the spawn depth, except the pieces with the
 * gold names listed below.
 */
using System;
using UnityEngine;

public class AllItemsPatternController : MonoBehaviour
{
    private ItemSpawnManager spawnManager;

	// Use this for initialization
	void Awake()
	{
        this.spawnManager = GameObject.Find("game_manager").GetComponent<ItemSpawnManager>();
		// The result includes this object's own transform, so the pattern root is also moved to
		// the spawn depth and registered.
		Transform[] items = this.GetComponentsInChildren<Transform>();
		foreach (Transform i in items)
		{
            if (!this.IsGoldBarChildren(i))
            {
                i.position = new Vector3(i.position.x, i.position.y, GameContstants.SPAWN_ITEM_Z);
            }
            this.spawnManager.AddItem(i.gameObject);
		}
	}

	private bool IsGoldBarChildren(Transform transform)
	{
		string name = transform.gameObject.name;
		return name.Equals("gold_1") || name.Equals("gold_2") || name.Equals("gold_3") || name.Equals("gold_bar_1") || name.Equals("gold_bar_2") || name.Equals("gold_bar_3");
	}
	
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
