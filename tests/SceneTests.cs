/*
 * xUnit tests that build the example scene afresh with ExampleScene.Load, then drive its scripts
 * directly, through Commands lines, or by letting time pass with Engine.Frame and Commands.Wait.
 * The constructor empties PlayerPrefs before each test, and tests that need saved values write
 * them before loading the scene. Objects are looked up by name with Engine.Find, which returns the
 * first match in the hierarchy, so the scene's names must stay unique. Console output is captured
 * by swapping Console.Out, which is how played clips and logged exceptions are checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static Instances, and PlayerPrefs is one file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the scripts do in the example's scene, driven as the engine and the buttons drive it.
/// </summary>
public class SceneTests
{
	public SceneTests()
	{
		// xUnit creates a new instance for each test, so PlayerPrefs.txt is emptied before every
		// one.
		PlayerPrefs.DeleteAll();
	}

	static GameObject Find(string name)
	{
		return Engine.Find(name);
	}

	static T Get<T>(string name)
	{
		return Engine.Find(name).GetComponent<T>();
	}

	static bool Active(string name)
	{
		// activeSelf, so an object under an inactive parent still counts as active here.
		return Engine.Find(name).activeSelf;
	}

	static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			// Restored in finally, so an action that throws does not leave later output captured.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void ChosenLabAndModeStartTheGame()
	{
		ExampleScene.Load();
		LabSelect select = Get<LabSelect>("LabSelect");
		// From lab 0, left wraps to item 6, the last lab.
		select.SwitchLeft();
		Assert.True(Active("Pick6"));
		Assert.False(Active("Pick0"));
		select.SwitchRight();
		select.SwitchRight();
		// Two steps right go 6, 0, 1; Select then moves to the mode stage, where item 7 shows.
		select.Select();
		Assert.True(Active("Pick7"));
		Assert.False(Active("Pick1"));
		select.SwitchLeft();
		// Left from 7 wraps to 9, the last mode.
		Assert.True(Active("Pick9"));
		select.SwitchRight();
		// Right from 9 returns to 7, so Select opens lab 1 with mode 0, item 7 being the first
		// mode.
		select.Select();
		Assert.Equal(new[] { "Lab1" }, Enumerable.Range(0, 7).Select(i => "Lab" + i).Where(Active));
		Assert.Equal(new[] { "Mode0" }, Enumerable.Range(0, 3).Select(i => "Mode" + i).Where(Active));
		Assert.True(Active("Joystick"));
		Assert.False(Active("Select"));
		Assert.True(Active("Game"));
	}

	[Fact]
	public void BestTimeShowsSavedSecondsOrThirtyMinutes()
	{
		ExampleScene.Load();
		Assert.Equal("30:00", Get<UILabel>("BestScore").text);
		PlayerPrefs.SetInt("BestScore", 125);
		// Loaded again so the saved value is read: 125 seconds is 2 minutes 5 seconds, shown as
		// 02:05.
		ExampleScene.Load();
		Assert.Equal("02:05", Get<UILabel>("BestScore").text);
	}

	[Fact]
	public void LavaScrollsAndGrowsToItsBordersThenStops()
	{
		ExampleScene.Load();
		MoveTileTexture lava = Get<MoveTileTexture>("Lava");
		Material material = Get<Renderer>("Lava").material;
		lava.textureMoveDirection = new Vector2(1, -2);
		// The scale's x and z become the texture's tiling, checked below as 2 and 4.
		lava.transform.localScale = new Vector3(2, 2, 4);
		Engine.Frame(0.1f);
		// 0.5 after the first frame, then direction * speed 5 * 0.1 s
		Assert.Equal(1f, material.mainTextureOffset.x, 3);
		Assert.Equal(-0.5f, material.mainTextureOffset.y, 3);
		Assert.Equal(2f, material.mainTextureScale.x);
		Assert.Equal(4f, material.mainTextureScale.y);
		// In that one frame x and z each grew by 1, from 2 and 4, while y stays at its border.
		Assert.Equal(new Vector3(3, 2, 5), lava.transform.localScale);
		// Another second is enough for both to reach 10, which completes the growth.
		Commands.Wait(1);
		Assert.True(lava.growthComplete);
		Assert.Equal(new Vector3(10, 2, 10), lava.transform.localScale);
		// Once growth is complete the offset no longer moves.
		Vector2 offset = material.mainTextureOffset;
		Commands.Wait(0.5f);
		Assert.Equal(offset.x, material.mainTextureOffset.x);
	}

	[Fact]
	public void SpawnerShowsOneModelAndRespawnsAfterItsTime()
	{
		ExampleScene.Load();
		string[] models = { "Model0", "Model1", "Model2" };
		// Exactly one model shows, the one whose number the pick-up holds.
		string shown = models.Single(Active);
		Assert.Equal("Model" + Get<PickUpItem>("PickUp").NUM, shown);
		Assert.True(Active("PickUp"));
		PickUpItemsSpawn spawn = Get<PickUpItemsSpawn>("ItemSpawn");
		// UnSpawnItem hides the pick-up; while manualSpawner is set, 31 seconds pass without a
		// respawn.
		spawn.UnSpawnItem();
		spawn.manualSpawner = true;
		Commands.Wait(31);
		Assert.False(Active("PickUp"));
		// With timeToRespawn 30, the item is still gone 29.5 seconds after manualSpawner is
		// cleared and back one second later.
		spawn.manualSpawner = false;
		Commands.Wait(29.5f);
		Assert.False(Active("PickUp"));
		Assert.DoesNotContain(models, Active);
		Commands.Wait(1);
		Assert.True(Active("PickUp"));
		Assert.Single(models, Active);
	}

	[Fact]
	public void TakenItemGoesIntoTheInventoryAndHides()
	{
		ExampleScene.Load();
		int num = Get<PickUpItem>("PickUp").NUM;
		// A trigger from a collider other than the player's, here the wall's, leaves the take
		// button hidden.
		Find("PickUp").SendMessage("OnTriggerEnter", Get<Collider>("Wall"));
		Assert.False(Active("ButtonTake"));
		Commands.Run("enter PickUp");
		Assert.True(Active("ButtonTake"));
		Commands.Run("exit PickUp");
		Assert.False(Active("ButtonTake"));
		Commands.Run("enter PickUp");
		// Commands invokes TakeItem by reflection, as a button click would, and LabGame hands it
		// to the remembered pick-up.
		Commands.Run("call LabGame TakeItem");
		Assert.Equal(new[] { num, -1, -1 }, Get<Inventory>("Inventory").slots);
		Assert.False(Active("ButtonTake"));
		// The collider is switched off at once and back on within a second, while the pick-up and
		// its model stay hidden.
		Assert.False(Get<SphereCollider>("PickUp").enabled);
		Commands.Wait(1);
		Assert.True(Get<SphereCollider>("PickUp").enabled);
		Assert.False(Active("PickUp"));
		Assert.False(Active("Model" + num));
	}

	[Fact]
	public void FullInventoryRefusesTheItem()
	{
		ExampleScene.Load();
		Inventory inventory = Get<Inventory>("Inventory");
		// Fills all three slots, so the next AddItem finds no -1 slot and returns false.
		Assert.True(inventory.AddItem(0) && inventory.AddItem(1) && inventory.AddItem(2));
		Commands.Run("enter PickUp");
		Commands.Run("call LabGame TakeItem");
		// The refused item stays: the slots are unchanged, the button remains shown and the
		// pick-up keeps its collider.
		Assert.Equal(new[] { 0, 1, 2 }, inventory.slots);
		Assert.True(Active("ButtonTake"));
		Commands.Wait(1);
		Assert.True(Active("PickUp"));
		Assert.True(Get<SphereCollider>("PickUp").enabled);
	}

	[Fact]
	public void ClickedSlotShowsItsItemText()
	{
		ExampleScene.Load();
		Inventory inventory = Get<Inventory>("Inventory");
		inventory.AddItem(2);
		// AddItem put item 2 into slot 0, so Slot0 shows its text; slot 1 still holds -1, so its
		// text is empty.
		Get<ItemHelper>("Slot0").ClickItem();
		Assert.Equal(inventory.itemTexts[2], Get<UILabel>("ItemText").text);
		Get<ItemHelper>("Slot1").ClickItem();
		Assert.Equal("", Get<UILabel>("ItemText").text);
	}

	[Fact]
	public void TraderIsNearbyWhileThePlayerIsInItsTrigger()
	{
		ExampleScene.Load();
		Commands.Run("enter Trader");
		Assert.True(Inventory.Instance.isTraderNearby);
		Commands.Run("exit Trader");
		Assert.False(Inventory.Instance.isTraderNearby);
	}

	[Fact]
	public void PlayerAtZeroHealthEndsTheGameAndANewGameHeals()
	{
		ExampleScene.Load();
		Get<LabSelect>("LabSelect").LoadGame();
		Player player = Get<Player>("Player");
		// 70 of maxHP 100 leaves 30, a fill of 0.3.
		player.GetDamage(70);
		Assert.Equal(0.3f, Get<UI2DSprite>("HPBar").fillAmount, 3);
		Assert.True(Active("Game"));
		player.GetDamage(30);
		Assert.True(Active("EndGame"));
		Assert.False(Active("Game"));
		Assert.False(Active("Joystick"));
		// LabGame.Open calls Player.Init, which restores full health.
		Get<LabGame>("LabGame").Open(0, 0);
		Assert.Equal(100, player.curHP);
	}

	[Fact]
	public void BuyingSpendsCurrencyAndUnlocksTheListItem()
	{
		// Saved before loading, so the shop has the value when the scene wakes.
		PlayerPrefs.SetInt("shopcurrency", 250);
		ExampleScene.Load();
		Assert.Equal("250", Get<UILabel>("Currency").text);
		Assert.True(Active("Lock"));
		Get<ShopItem>("ShopItem0").ShowDialog();
		Assert.True(Active("Dialog"));
		Assert.Equal("100", Get<UILabel>("BuyPrice").text);
		// The purchase is checked by the success clip's line in the console output.
		Assert.Contains("plays success", Output(Get<ShopController>("Shop").DialogYes));
		Assert.False(Active("Dialog"));
		Assert.Equal("1", Get<UILabel>("ItemQuantity").text);
		Assert.Equal(1, PlayerPrefs.GetInt("shopitem_0_quantity", 0));
		// 250 less the price of 100 leaves 150, in the label and in PlayerPrefs.
		Assert.Equal("150", Get<UILabel>("Currency").text);
		Assert.Equal(150, PlayerPrefs.GetInt("shopcurrency", 0));
		Assert.False(Active("Lock"));
		Assert.Equal(1, PlayerPrefs.GetInt("shoplistitem_0", 0));
	}

	[Fact]
	public void ShortOfCurrencyTheShopDenies()
	{
		PlayerPrefs.SetInt("shopcurrency", 50);
		ExampleScene.Load();
		// 50 is less than the price of 100, so the deny clip plays and nothing changes.
		Get<ShopItem>("ShopItem0").ShowDialog();
		Assert.Contains("plays deny", Output(Get<ShopController>("Shop").DialogYes));
		Assert.True(Active("Dialog"));
		Assert.Equal(0, Get<ShopItem>("ShopItem0").currentQuantity);
		Assert.Equal(50, PlayerPrefs.GetInt("shopcurrency", 0));
		Assert.True(Active("Lock"));
		// a list item with no shop in the scene
		ShopController.Instance = null;
		// A ShopListItem on a new, active object wakes at once; turning it off must log no
		// exception, which Debug.LogException would print with its type name.
		Assert.DoesNotContain("Exception", Output(() => new GameObject("Alone").AddComponent<ShopListItem>().gameObject.SetActive(false)));
	}

	[Fact]
	public void ItemLocksAtMaxQuantityAndUsingItLowersIt()
	{
		PlayerPrefs.SetInt("shopcurrency", 1000);
		ExampleScene.Load();
		ShopItem item = Get<ShopItem>("ShopItem0");
		item.ShowDialog();
		// Four buys with maxQuantity 3 take only three, and 1000 less 300 leaves 700.
		for (int i = 0; i < 4; i++)
			Get<ShopController>("Shop").DialogYes();
		Assert.Equal(3, PlayerPrefs.GetInt("shopitem_0_quantity", 0));
		Assert.Equal(700, PlayerPrefs.GetInt("shopcurrency", 0));
		Assert.True(Active("ItemLock"));
		Assert.False(item.buyButton.isEnabled);
		// Four uses of three items stop the quantity at 0.
		for (int i = 0; i < 4; i++)
			item.UseItem();
		Assert.Equal(0, item.currentQuantity);
		Assert.Equal(0, PlayerPrefs.GetInt("shopitem_0_quantity", -1));
	}

	[Fact]
	public void ClearPrefsOnStartForgetsWhatWasSaved()
	{
		PlayerPrefs.SetInt("shopcurrency", 500);
		GameObject scene = ExampleScene.Build();
		// Set between Build and activation, before any script has woken.
		Get<ShopController>("Shop").clearPrefsOnStart = true;
		scene.SetActive(true);
		// No frame runs, so the prefs are cleared and the label is set on activation alone.
		Assert.Equal("0", Get<UILabel>("Currency").text);
		Assert.Equal(-1, PlayerPrefs.GetInt("shopcurrency", -1));
	}

	[Fact]
	public void SpawnPointsArePlacedAwayFromObstaclesAndCollected()
	{
		ExampleScene.Load();
		SpawnSystem spawns = Get<SpawnSystem>("SpawnSystem");
		// About 5.8 from the wall at (5, 0, 0), so this point is placed.
		spawns.CreateSpawnPoint(new Vector3(0, 0, 3));
		// within checkRadius of the wall's collider
		spawns.CreateSpawnPoint(new Vector3(5, 0, 1));
		// Only the first point was kept, and it sits under the SpawnSystem object.
		Assert.Equal(spawns.transform, spawns.spawnPointList.Single().transform.parent);
		spawns.CancelSpawnPointOnLine();
		// countSpawnPointOnLine 5 spaces the points from x 0 to 10 in steps of 10 / 4 = 2.5.
		spawns.CreateSpawnPointsOnLine(new Vector3(0, 0, 10));
		spawns.CreateSpawnPointsOnLine(new Vector3(10, 0, 10));
		Assert.Equal(new[] { 0, 2.5f, 5, 7.5f, 10 }, spawns.spawnPointList.Skip(1).Select(g => g.transform.position.x));
		// One point from before, five from the line and one more from the third click make 7.
		spawns.CreateSpawnPointsOnLine(new Vector3(0, 0, 20));
		Assert.Equal(7, spawns.spawnPointList.Count);
		// Activating the inactive GlobalSpawnSystem wakes it, and it finds all seven points
		// available.
		Find("GlobalSpawnSystem").SetActive(true);
		Assert.Equal(7, GlobalSpawnSystem.Instance.points.Count(p => p.available));
		spawns.HideSpawnPoint();
		Assert.All(spawns.spawnPointList, g => Assert.False(g.GetComponent<MeshRenderer>().enabled));
		GameObject first = spawns.spawnPointList[0];
		spawns.DeleteSelectedSpawnPoint(first);
		// False through Object's bool conversion: the point was destroyed without a frame passing.
		Assert.False(first);
		Assert.Equal(6, spawns.spawnPointList.Count);
		spawns.DeleteAllSpawns();
		Assert.Empty(spawns.spawnPointList);
		Assert.Empty(spawns.GetComponentsInChildren<SpawnPoint>());
	}

	[Fact]
	public void SoundPlayerOneShotLivesForItsClipAndUnknownClipsAreRefused()
	{
		ExampleScene.Load();
		SoundPlayer sound = SoundPlayer.Instance;
		// PlaySound makes an object named after the clip and logs its one-shot line.
		Assert.Contains("OneShotObject_success plays success once", Output(() => sound.PlaySound(Commands.Clip("success"))));
		GameObject shot = Find("OneShotObject_success");
		// The object is still there after 0.4 seconds of frames and destroyed by 0.5.
		Commands.Wait(0.4f);
		Assert.True(shot);
		Commands.Wait(0.1f);
		Assert.False(shot);
		// An unknown clip and a null clip are each logged, and neither creates an object.
		string log = Output(() => { sound.PlaySound(new AudioClip("ghost", 1)); sound.PlaySound(null); });
		Assert.Contains("Can't find audioclip with name : ghost", log);
		Assert.Contains("Audioclip not attached to script", log);
		Assert.Null(Find("OneShotObject_ghost"));
	}

	[Fact]
	public void SoundPlayerLoopsShareOneSourceOrPlayByName()
	{
		ExampleScene.Load();
		SoundPlayer sound = SoundPlayer.Instance;
		AudioSource loop = Get<AudioSource>("SoundLoop");
		sound.PlayLoopSound(Commands.Clip("success"));
		// A second loop request while one plays leaves the first clip on the shared source.
		sound.PlayLoopSound(Commands.Clip("deny"));
		Assert.True(loop.isPlaying && loop.loop);
		Assert.Equal("success", loop.clip.name);
		sound.StopLoopSound();
		Assert.False(loop.isPlaying);
		// A named loop gets its own object, LoopSoundObject_enemy.
		sound.PlayLoopSound(Commands.Clip("deny"), 0, "enemy");
		GameObject enemy = Find("LoopSoundObject_enemy");
		Assert.True(enemy.GetComponent<AudioSource>().isPlaying);
		// Mute reaches both shared sources but not the named one, pitch only the shared loop, and
		// volume both loops.
		sound.MuteSounds(true);
		sound.SetLoopPitch(2);
		sound.SetLoopVolume(0.5f);
		Assert.True(Get<AudioSource>("SoundOneShot").mute && loop.mute);
		Assert.False(enemy.GetComponent<AudioSource>().mute);
		Assert.Equal(new[] { 2f, 1f }, new[] { loop.pitch, enemy.GetComponent<AudioSource>().pitch });
		Assert.Equal(new[] { 0.5f, 0.5f }, new[] { loop.volume, enemy.GetComponent<AudioSource>().volume });
		sound.PlayLoopSound(Commands.Clip("success"), 0, "enemy");
		// Stopping the named loop destroys its object at the end of the next frame.
		sound.StopLoopSound("enemy");
		Engine.Frame(0.1f);
		Assert.False(enemy);
		Assert.Null(Find("LoopSoundObject_enemy"));
		// The loop is asked to start after 1 second; stopping it at 0.5 keeps it from starting.
		sound.PlayLoopSound(Commands.Clip("deny"), 1);
		Commands.Wait(0.5f);
		sound.StopLoopSound();
		Commands.Wait(1);
		Assert.False(loop.isPlaying);
		sound.PlayLoopSound(Commands.Clip("deny"), 1);
		// Nine frames of 0.1 are not enough; the tenth reaches the 1-second delay.
		Commands.Wait(0.9f);
		Assert.False(loop.isPlaying);
		Commands.Wait(0.1f);
		Assert.True(loop.isPlaying);
	}

	[Fact]
	public void TrainPlayerPlaysOneShotsOnItsSharedSource()
	{
		ExampleScene.Load();
		TrainAudioPlayer train = TrainAudioPlayer.Instance;
		// The train's one-shot plays on its shared source, so no separate object is made.
		Assert.Contains("TrainOneShot plays deny once", Output(() => train.PlaySound(Commands.Clip("deny"))));
		Assert.Null(Find("OneShotObject_deny"));
		train.PlayLoopSound(Commands.Clip("success"), 0, "wheels");
		Assert.True(Get<AudioSource>("LoopSoundObject_wheels").isPlaying);
		// Replaying under the same name and then stopping it leaves no object after one frame.
		train.PlayLoopSound(Commands.Clip("deny"), 0, "wheels");
		train.StopLoopSound("wheels");
		Engine.Frame(0.1f);
		Assert.Null(Find("LoopSoundObject_wheels"));
	}
}
