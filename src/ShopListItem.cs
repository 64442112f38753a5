/*
 * List entry whose unlocked state persists under a key built from itemIndex. OnEnable makes it the
 * controller's current list item. With lockOnStart it locks unless saved as unlocked; without
 * lockOnStart it always unlocks and saves. Only the current list item drives the shared lock
 * overlay.
 */
using UnityEngine;

public class ShopListItem : MonoBehaviour {

	ShopController sc;

	public bool lockOnStart;
	
	public bool available;
	public int itemIndex;
	
	void OnEnable () {
		
		sc = ShopController.Instance;
		
		if (sc != null)
		{
			sc.SetListItem(this);
		}
		else
		{
			Debug.LogError("ShopController not found!");
		}
		
		available = PlayerPrefs.GetInt("shoplistitem_" + itemIndex, 0) == 1 ? true : false;
		
		if (lockOnStart && !available)
		{
			Lock();
		}
		else if (!lockOnStart)
		{
			Unlock();
		}
	}

	void OnDisable()
	{
		if (sc != null)
		{
			sc.CloseLockUI();
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void UpdateLockUI(bool flag)
	{
		if (sc != null && sc.currentListItem == this)
		{
			sc.UpdateLockUI(flag);
		}

	}

	public void Unlock()
	{
		available = true;
		PlayerPrefs.SetInt("shoplistitem_" + itemIndex, 1);
		UpdateLockUI(available);
	}
	
	public void Lock()
	{
		available = false;
		PlayerPrefs.SetInt("shoplistitem_" + itemIndex, 0);
		UpdateLockUI(available);
	}
}
