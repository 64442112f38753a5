/*
 * Shows one random model from itemModels together with its pickup. Automatic spawners count down
 * respawnTimer while nothing is shown, and manual ones spawn only when SpawnItem is called.
 */
using UnityEngine;

public class PickUpItemsSpawn : MonoBehaviour {

	public GameObject itemModel;
	public GameObject[] itemModels;
	public PickUpItem pickUpItem;

	public bool manualSpawner;
	
	public bool isSpawn = false;
		
	public float timeToRespawn = 30f;
	private float respawnTimer = 0;
	
	void Update ()
	{
		if (!manualSpawner)
		{
			if (!isSpawn)
			{
				UpdateTimer();
			}
		}
	}
	
	void UpdateTimer ()
	{
		// The timer starts at 0, so an automatic spawner spawns on its first Update.
		if (respawnTimer > 0)
		{
				respawnTimer -= Time.deltaTime;
		}
		else
		{		
			SpawnItem();
			respawnTimer = timeToRespawn;
		}
	}

	public void SpawnItem ()
	{
		isSpawn = true;
		int rand = Random.Range(0, itemModels.Length);
		itemModel = itemModels[rand];
		itemModel.SetActive(true);
		// The random model index doubles as the item number the pickup gives the inventory.
		pickUpItem.NUM = rand;

		pickUpItem.gameObject.SetActive(true);
	}
	
	public void UnSpawnItem ()
	{
		respawnTimer = timeToRespawn;
		isSpawn = false;

		itemModel.SetActive(false);
		pickUpItem.gameObject.SetActive(false);
	}
	
}
