/*
 * Sets Inventory's isTraderNearby while a Player-tagged collider is inside this trigger and clears
 * it on exit.
 */
using UnityEngine;

public class ShopHelper : MonoBehaviour {

	private LabGame GS;
	private Inventory inv;

	void Start () {
		GS = LabGame.Instance;
		inv = Inventory.Instance;
	}

	void OnTriggerEnter (Collider col)
	{		
		if (col.CompareTag("Player"))
		{
			inv.isTraderNearby = true;
		}
	}
	
	void OnTriggerExit (Collider col)
	{		
		if (col.CompareTag("Player"))
		{
			inv.isTraderNearby = false;
		}
	}
}
