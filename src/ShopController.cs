/*
 * Central shop state as a singleton: it loads saved currency on Awake, tracks the selected list
 * and shop items, and confirms purchases through the dialog. Awake also has each child ShopItem
 * copy its index to its list item and adds a 2D audio source for feedback sounds.
 */
using UnityEngine;

public class ShopController : MonoBehaviour {

	public static ShopController Instance;

	public bool clearPrefsOnStart;
	public int currency;
	public UILabel currencyLabel;
	public UILabel buyPriceLabel;

	public ShopListItem currentListItem;
	public ShopItem currentShopItem;

	public GameObject shopUI;
	public GameObject dialogUI;
	public GameObject lockUI;

	public AudioClip successSound;
	public AudioClip denySound;
	public AudioSource aSource;

	// Use this for initialization
	void Awake () {
		Instance = this;
		if (clearPrefsOnStart)
		{
			// Wipes every PlayerPrefs key, including quantities and unlocks stored by other
			// classes, before currency is read.
			PlayerPrefs.DeleteAll();
		}
		currency = PlayerPrefs.GetInt("shopcurrency", 0);
		UpdateCurrencyUI();
		InitShopItems();
		InitAudioSource();
	}

	void Start () {
	}

	void Update () {
	
	}

	void InitShopItems()
	{
		ShopItem[] items = GetComponentsInChildren<ShopItem>();

		for (int i=0; i<items.Length; i++)
		{
			items[i].SetListItemIndex();
		}
	}

	void InitAudioSource()
	{
		aSource = gameObject.AddComponent<AudioSource>();
		// A spatialBlend of 0 plays clips as flat 2D, unaffected by listener position.
		aSource.spatialBlend = 0;
	}

	public void AddCurrency(int value)
	{
		currency += value;
		// Saves on every change, including the negative values ShopItem.Buy passes when spending.
		SaveCurrency();
		UpdateCurrencyUI();
	}

	public void UpdateLockUI(bool flag)
	{
		lockUI.SetActive(!flag);
	}
	
	public void CloseLockUI()
	{
		lockUI.SetActive(false);
	}

	public void SetListItem(ShopListItem item)
	{
		if (currentListItem != item)
		{
			currentListItem = item;
		}
	}

	public void SetShopItem(ShopItem item)
	{
		if (currentShopItem != item)
		{
			currentShopItem = item;
			buyPriceLabel.text = currentShopItem.price.ToString();
		}
	}

	public void ShowDialog()
	{
		dialogUI.SetActive(true);
	}

	public void CloseDialog()
	{
		dialogUI.SetActive(false);
	}

	public void DialogYes()
	{
		// Checked here to choose between the success and deny sounds; Buy itself also checks
		// price, availability and quantity.
		if (CanBuy(currentShopItem.price))
		{
			CloseDialog();
			currentShopItem.Buy();
			UpdateCurrencyUI();
			PlaySound(successSound);
		}
		else
		{
			PlaySound(denySound);
		}
	}

	public void ShowShop()
	{
		shopUI.SetActive(true);
	}

	public void CloseShop()
	{
		shopUI.SetActive(false);
	}

	public void UpdateCurrencyUI()
	{
		currencyLabel.text = currency.ToString();
	}

	public bool CanBuy(int price)
	{
		if (currency >= price)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void PlaySound(AudioClip clip)
	{
		aSource.PlayOneShot(clip);
	}

	public void SaveCurrency()
	{
		PlayerPrefs.SetInt("shopcurrency", currency);
	}
}
