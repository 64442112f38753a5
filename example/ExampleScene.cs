// The start does the engine's part: no scene file or engine runs here, so this builds the one scene
// with the stand-in in stubs/, setting the fields as the scene would.
using System.Linq;
using UnityEngine;

public static class ExampleScene
{
	/// <summary>
	/// Builds the scene under an inactive root and returns that root: activating it loads the scene.
	/// </summary>
	public static GameObject Build()
	{
		// Destroys every root left by an earlier build and drops pending coroutines and destroys,
		// so each call starts from an empty scene and Engine.Find, which takes the first match by
		// name, sees only these objects.
		Engine.Reset();
		GameObject scene = new GameObject("Scene");
		// Deactivating the root first keeps every object added below it asleep, because
		// AddComponent sends Awake and OnEnable only to a live object; scripts wake when Load
		// activates the root, after all their fields here are set.
		scene.SetActive(false);

		LabSelect select = Add<LabSelect>("LabSelect", scene);
		select.selectContainer = Add("Select", select.gameObject);
		select.gameContainer = Add("Game", select.gameObject);
		select.endGameContainer = Add("EndGame", select.gameObject);
		// stage 0 shows the labs (items 0-6), stage 1 the modes (items 7-9)
		select.selectItems = Hidden("Pick", 10, select.selectContainer);
		// One entry for each stage, the lab stage first; each stage's current index starts at its
		// first item.
		select.minIndex = new int[] { 0, 7 };
		select.maxIndex = new int[] { 6, 9 };
		select.itemIndexes = new int[] { 0, 7 };

		LabGame game = Add<LabGame>("LabGame", scene);
		game.labs = Hidden("Lab", 7, game.gameObject);
		game.modes = Hidden("Mode", 3, game.gameObject);
		game.joystick = Hidden("Joystick", game.gameObject);

		GameUIController ui = Add<GameUIController>("GameUI", scene);
		ui.buttonTake = Hidden("ButtonTake", ui.gameObject);

		Player player = Add<Player>("Player", scene);
		// Commands finds this object by the name Player and sends its Collider as the argument of
		// the enter and exit trigger messages.
		player.gameObject.tag = "Player";
		player.gameObject.AddComponent<SphereCollider>();
		player.maxHP = 100;
		player.hpBar = Add<UI2DSprite>("HPBar", player.gameObject);

		Inventory inventory = Add<Inventory>("Inventory", scene);
		// Three slots to match the three texts and the three Slot objects; Inventory.Awake fills
		// each with -1 when the scene wakes.
		inventory.slots = new int[3];
		inventory.itemTexts = new string[] { "Item 0", "Item 1", "Item 2" };
		inventory.itemText = Add<UILabel>("ItemText", inventory.gameObject);
		for (int i = 0; i < 3; i++)
			Add<ItemHelper>("Slot" + i, inventory.gameObject).number = i;

		PickUpItemsSpawn itemSpawn = Add<PickUpItemsSpawn>("ItemSpawn", scene);
		itemSpawn.itemModels = Hidden("Model", 3, itemSpawn.gameObject);
		itemSpawn.timeToRespawn = 30;
		itemSpawn.pickUpItem = Add<PickUpItem>("PickUp", itemSpawn.gameObject);
		itemSpawn.pickUpItem.ItemSpawn = itemSpawn;
		itemSpawn.pickUpItem.gameObject.AddComponent<SphereCollider>();
		// The pick-up starts inactive; the tests find it active, with one model shown, after the
		// first frame.
		itemSpawn.pickUpItem.gameObject.SetActive(false);

		Add<ShopHelper>("Trader", scene).gameObject.AddComponent<SphereCollider>();

		ShopController shop = Add<ShopController>("Shop", scene);
		shop.currencyLabel = Add<UILabel>("Currency", shop.gameObject);
		shop.buyPriceLabel = Add<UILabel>("BuyPrice", shop.gameObject);
		shop.shopUI = Hidden("ShopUI", shop.gameObject);
		shop.dialogUI = Hidden("Dialog", shop.gameObject);
		shop.lockUI = Hidden("Lock", shop.gameObject);
		// Commands.Clip takes the clip from Resources/Sounds, or makes a one-second clip of that
		// name when there is none.
		shop.successSound = Commands.Clip("success");
		shop.denySound = Commands.Clip("deny");
		ShopItem item = Add<ShopItem>("ShopItem0", shop.gameObject);
		item.itemIndex = 0;
		item.price = 100;
		item.maxQuantity = 3;
		item.priceLabel = Add<UILabel>("ItemPrice", item.gameObject);
		item.quantityLabel = Add<UILabel>("ItemQuantity", item.gameObject);
		item.lockUI = Hidden("ItemLock", item.gameObject);
		item.buyButton = item.gameObject.AddComponent<UIButton>();
		item.unlockableItem = Add<ShopListItem>("ListItem0", shop.gameObject);
		item.unlockableItem.lockOnStart = true;

		SoundPlayer sound = Add<SoundPlayer>("SoundPlayer", scene);
		sound.oneShotSoundsSource = Add<AudioSource>("SoundOneShot", sound.gameObject);
		sound.loopSoundSource = Add<AudioSource>("SoundLoop", sound.gameObject);
		sound.sources = new AudioSource[] { sound.oneShotSoundsSource, sound.loopSoundSource };
		TrainAudioPlayer train = Add<TrainAudioPlayer>("TrainAudioPlayer", scene);
		train.oneShotSoundsSource = Add<AudioSource>("TrainOneShot", train.gameObject);
		train.loopSoundSource = Add<AudioSource>("TrainLoop", train.gameObject);
		train.sources = new AudioSource[] { train.oneShotSoundsSource, train.loopSoundSource };

		MoveTileTexture lava = Add<MoveTileTexture>("Lava", scene);
		lava.gameObject.AddComponent<MeshRenderer>();
		lava.transform.localScale = new Vector3(1, 2, 1);
		// The tests watch the scale's x and z grow to these borders; y already equals its border
		// of 2.
		lava.growthBorders = new Vector3(10, 2, 10);

		LoadBestScore bestScore = Add<LoadBestScore>("BestScore", scene);
		bestScore.bestScore = bestScore.gameObject.AddComponent<UILabel>();

		// a prefab is no scene object: it waits under an inactive holder
		GameObject prefab = Add("SpawnPoint", Hidden("Prefabs", scene));
		// These components stay asleep because their holder is inactive; a copy made from the
		// prefab with Instantiate wakes at once.
		prefab.AddComponent<SpawnPoint>();
		prefab.AddComponent<MeshRenderer>();
		SpawnSystem spawnSystem = Add<SpawnSystem>("SpawnSystem", scene);
		spawnSystem.spawnPointPrefab = prefab;
		spawnSystem.countSpawnPointOnLine = 5;
		spawnSystem.checkRadius = 1;
		// Bit 8 selects layer 8, the wall's: Physics.CheckSphere matches a collider when the mask
		// ANDed with 1 << layer is non-zero, here 256 & 256.
		spawnSystem.layerMaskObstacle = 1 << 8;
		GameObject wall = Add("Wall", scene);
		wall.layer = 8;
		wall.AddComponent<SphereCollider>();
		// With its sphere radius 0.5, the wall at (5, 0, 0) blocks any point within checkRadius 1
		// plus 0.5 of it.
		wall.transform.position = new Vector3(5, 0, 0);
		GlobalSpawnSystem global = Add<GlobalSpawnSystem>("GlobalSpawnSystem", scene);
		global.spawnContainer = spawnSystem.transform;
		// Kept inactive so it does not wake on load; a test activates it once spawn points exist
		// under the container.
		global.gameObject.SetActive(false);

		Add<LootArm>("LootArm", scene);
		return scene;
	}

	/// <summary>
	/// Loads the scene and runs its first frame.
	/// </summary>
	public static void Load()
	{
		// Activating the root wakes the whole tree, each object's components before its children;
		// the frame that follows runs Start and the first Update.
		Build().SetActive(true);
		Engine.Frame(Commands.Step);
	}

	static GameObject Add(string name, GameObject parent)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		return g;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		// The object is parented under the root before the component is added, so an inactive root
		// keeps the new script asleep.
		return Add(name, parent).AddComponent<T>();
	}

	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject g = Add(name, parent);
		g.SetActive(false);
		return g;
	}

	// inactive objects named prefix0, prefix1, ...
	static GameObject[] Hidden(string prefix, int count, GameObject parent)
	{
		// Names run from prefix0 to prefix followed by count minus 1, which is how the tests find
		// them, for instance Pick0 to Pick9 for a count of 10.
		return Enumerable.Range(0, count).Select(i => Hidden(prefix + i, parent)).ToArray();
	}
}
