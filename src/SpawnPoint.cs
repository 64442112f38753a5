/*
 * Marks each spawn point available on Awake, before any Start runs.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour {

	public bool available;

	void Awake () {
	
		available = true;

	}

}
