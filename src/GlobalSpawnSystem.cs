/*
 * On Awake, registers itself as Instance and gathers every SpawnPoint under spawnContainer into
 * points.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalSpawnSystem : MonoBehaviour {

	public static GlobalSpawnSystem Instance;

	public List<SpawnPoint> points;

	public Transform spawnContainer;

	// Use this for initialization
	void Awake () {
		Instance = this;
		InitSpawnPoints();
	}
	
	void Start () {
	
	}

	void InitSpawnPoints()
	{
		// filling all spawnpoints into array
		foreach (SpawnPoint spawn in spawnContainer.GetComponentsInChildren<SpawnPoint>())
		{
			// Appends to whatever points already holds; nothing is cleared first.
			points.Add(spawn);
		}
	}
}
