/*
 * Trigger on a pickup that registers itself with LabGame as the current pickable item while the
 * player is inside. PickItem adds item NUM to Inventory. Only if the inventory accepts it does the
 * pickup disable its collider and, after one second, ask its spawner to hide it.
 */
using UnityEngine;
using System.Collections;

public class PickUpItem : MonoBehaviour {

	private LabGame GS;
	public PickUpItemsSpawn ItemSpawn;



	public int NUM;

	// Use this for initialization
	void Start () {
		GS = LabGame.Instance;
	}

	void OnTriggerEnter (Collider col)
	{		
		if (col.CompareTag("Player"))
		{
			LabGame.Instance.SetPickItem(this);
		}
	}

	void OnTriggerExit (Collider col)
	{		
		if (col.CompareTag("Player"))
		{	
			LabGame.Instance.SetPickItem(null);
		}
	}

	public void PickItem ()
	{
		bool result = Inventory.Instance.AddItem(NUM);

		if (!result)
			return;

		GameUIController.Instance.ButtonTakeSetActive(false);
		GetComponent<SphereCollider>().enabled = false;
		StartCoroutine(UnSpawnItem_Cor());
	}

	IEnumerator UnSpawnItem_Cor()
	{
		yield return new WaitForSeconds(1);
		GetComponent<SphereCollider>().enabled = true;
		ItemSpawn.UnSpawnItem();
	}

}
