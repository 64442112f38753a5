using UnityEngine;

/// <summary>
/// Holds an item number in each slot (-1 for an empty slot) and shows the text of a clicked slot's item.
/// </summary>
public class Inventory : MonoBehaviour {

	public static Inventory Instance;

	public bool isTraderNearby;

	public int[] slots;
	// one text for each item number
	public string[] itemTexts;
	public UILabel itemText;

	void Awake () {
		Instance = this;

		for (int i=0; i<slots.Length; i++)
		{
			slots[i] = -1;
		}
	}

	public bool AddItem(int num)
	{
		for (int i=0; i<slots.Length; i++)
		{
			if (slots[i] == -1)
			{
				slots[i] = num;
				return true;
			}
		}

		// every slot is full
		return false;
	}

	public void ClickItem(int slot)
	{
		itemText.text = slots[slot] == -1 ? "" : itemTexts[slots[slot]];
	}
}
