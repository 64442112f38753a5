using UnityEngine;

/// <summary>
/// Opens the lab and mode chosen on the select screen, shows or hides the joystick, and keeps the item
/// that the take button picks up.
/// </summary>
public class LabGame : MonoBehaviour {

	public static LabGame Instance;

	public GameObject[] labs;
	public GameObject[] modes;
	public GameObject joystick;

	private PickUpItem pickItem;

	void Awake () {
		Instance = this;
	}

	public void Open(int lab, int mode)
	{
		for (int i=0; i<labs.Length; i++)
		{
			labs[i].SetActive(i == lab);
		}

		for (int i=0; i<modes.Length; i++)
		{
			modes[i].SetActive(i == mode);
		}

		joystick.SetActive(true);
		// A new game starts at full health.
		Player.Instance.Init();
	}

	public void HideJoystick()
	{
		joystick.SetActive(false);
	}

	public void SetPickItem(PickUpItem item)
	{
		pickItem = item;
		GameUIController.Instance.ButtonTakeSetActive(item != null);
	}

	// the take button's handler
	public void TakeItem()
	{
		pickItem.PickItem();
	}
}
