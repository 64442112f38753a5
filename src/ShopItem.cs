/*
 * Buyable shop entry whose owned quantity lives in PlayerPrefs under a key built from itemIndex.
 * OnEnable reloads the quantity and locks the entry once it reaches maxQuantity. Buy spends
 * currency through ShopController, saves the new count and unlocks the linked ShopListItem, while
 * UseItem spends one unit. Lock and Unlock only flip availability and refresh the lock overlay,
 * the buy button and, optionally, the labels.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {

	ShopController sc;

	public ShopListItem unlockableItem;

	public bool available;
	public int itemIndex;

	public int currentQuantity;
	public int maxQuantity = 9;
	public int price = 100;
	public UILabel priceLabel;
	public UILabel quantityLabel;

	public bool hideQuantityOnDisable;

	public GameObject lockUI;
	public UIButton buyButton;

	void OnEnable () {

		if (buyButton == null)
			buyButton = GetComponent<UIButton>();
		
		// get new quantity
		currentQuantity = PlayerPrefs.GetInt("shopitem_" + itemIndex + "_quantity", 0);
		
		// now set available
		available = (currentQuantity >= 0 && currentQuantity < maxQuantity) ? true : false;
		
		// With maxQuantity 9, a saved count of 9 locks the entry, while 0 through 8 leave it
		// buyable.
		if (!available)
		{
			Lock();
		}
		else
		{
			Unlock();
		}
		
		UpdatePriceLabel();
	}

	void Awake () {
	
	}

	void Start () {

		sc = ShopController.Instance;
					
		if (sc == null)
		{
			Debug.LogError("ShopController not found!");
		}
	}

	void Update () {
	
	}

	public void SetListItemIndex()
	{
		// Gives the list item this index, so its saved unlock key uses the same number.
		unlockableItem.itemIndex = itemIndex;
	}

	void UpdateQuantityLabel()
	{
		if (quantityLabel)
			quantityLabel.text = currentQuantity.ToString();
	}

	void UpdatePriceLabel()
	{
		if (priceLabel)
			priceLabel.text = price.ToString();
	}

	public void ShowDialog()
	{
		sc.SetShopItem(this);
		sc.ShowDialog();
	}

	public void Buy()
	{
		if (available)
		{
			if (sc.CanBuy(price))
			{
				if (currentQuantity < maxQuantity)
				{
					currentQuantity++;
					PlayerPrefs.SetInt("shopitem_" + itemIndex + "_quantity", currentQuantity);
					sc.AddCurrency(-price);
					UpdateQuantityLabel();

					// Reaching the cap locks at once, so the next Buy returns early.
					if (currentQuantity==maxQuantity)
					{
						Lock();
					}

					// unlock item in list
					if (unlockableItem !=null)
					{
						if (!unlockableItem.available)
							unlockableItem.Unlock();
					}
				}
			}
		}
	}

	public void Unlock()
	{
		available = true;
		UpdateQuantityLabel();
		UpdateLockUI(available);
	}

	public void Lock()
	{
		available = false;
		UpdateLockUI(available);
	}

	void UpdateLockUI(bool flag)
	{
		// lock or unlock item UI
		if (lockUI != null)
		{
			lockUI.SetActive(!flag);
		}

		// disable / enable button in shop
		if (buyButton != null)
		{
			buyButton.isEnabled = flag;
		}

		if (hideQuantityOnDisable)
		{
			if (quantityLabel)
				quantityLabel.gameObject.SetActive(flag);
			if (priceLabel)
				priceLabel.gameObject.SetActive(flag);
		}
	}

	// called when itemslot used
	public void UseItem()
	{
		// Never goes below zero; using an item does not call Unlock, so a capped entry reopens
		// only on the next OnEnable.
		if (currentQuantity > 0)
		{
			currentQuantity--;
			UpdateQuantityLabel();
			PlayerPrefs.SetInt("shopitem_" + itemIndex + "_quantity", currentQuantity);
		}
	}

}
