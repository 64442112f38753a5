/*
 * Empty component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class LootArm : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
