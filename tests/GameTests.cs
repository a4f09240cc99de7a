/*
 * Drives whole scenes through text commands and checks the start menu, car shop, coin store,
 * picture gallery and in-game pickups by reading labels, active flags, tween factors and saved
 * PlayerPrefs strings. Each test loads a scene, runs commands such as click, wait, set, send,
 * trigger and key, then reads objects back from Engine.objects by name. The static helpers find
 * objects and components and capture console output, and LockTests imports them too. Saved state
 * matters: several tests write PlayerPrefs, reload a scene and expect the values to be read back.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The start menu, shop, coin store, gallery and pickups, driven as the example drives the scenes.</summary>
public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with no saved Language,
	/// SaveGame, ShopData or PicturesSave.
	/// </summary>
	public GameTests() {
		PlayerPrefs.DeleteAll();
	}

	internal static void Run(params string[] commands) {
		foreach (var command in commands) Commands.Run(command);
	}
	/// <summary>
	/// Matches the exact name and takes the first hit; First throws when nothing matches, so a
	/// renamed object fails the test right here.
	/// </summary>
	internal static GameObject Obj(string name) => Engine.objects.First(g => g.name == name);
	internal static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();
	internal static string Text(string name) => Get<UILabel>(name).text;
	internal static ShopManager Shop => Get<ShopManager>("ShopManager");
	/// <summary>
	/// Swaps Console.Out for a StringWriter while the commands run, then puts the old writer back,
	/// so link clicks can be counted in the returned text.
	/// </summary>
	internal static string Output(params string[] commands) {
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		Run(commands);
		Console.SetOut(console);
		return output.ToString();
	}

	/// <summary>
	/// Records the argument of an OnFont message; the language test adds it to UIRoot to prove
	/// SetLanguage sends OnFont with itself as the argument.
	/// </summary>
	class FontReceiver : MonoBehaviour {
		public object sender;
		void OnFont(object sender) {
			this.sender = sender;
		}
	}

	[Fact]
	public void SoundOnAtFirstStartThenRestored() {
		// On a first start the sound is On at volume 1; after SetSound(false) a reload reads Off
		// and volume 0, so the choice outlives the scene.
		Scenes.Load("Start");
		Assert.Equal("Sound: On", Text("SoundLab"));
		Assert.Equal(1, AudioListener.volume);
		GameController.SetSound(false);
		Scenes.Load("Start");
		Assert.Equal("Sound: Off", Text("SoundLab"));
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void LanguageReadAppliedKeptAndBroadcast() {
		// "Chinese" maps to index 1, and index 2 is saved as "Japanese" and read back as 2 on the
		// next load.
		Localization.instance.currentLanguage = "Chinese";
		Scenes.Load("Start");
		Assert.Equal(1, Get<StartLevelManager>("StartLevelManager").languageIndex);
		var receiver = Obj("UIRoot").AddComponent<FontReceiver>();
		Run("set StartLevelManager languageIndex 2", "send StartLevelManager SetLanguage");
		Assert.Equal("Japanese", PlayerPrefs.GetString("Language"));
		Assert.Same(Get<StartLevelManager>("StartLevelManager"), receiver.sender);
		Scenes.Load("Start");
		Assert.Equal(2, Get<StartLevelManager>("StartLevelManager").languageIndex);
	}

	[Fact]
	public void EscapeQuits() {
		Scenes.Load("Start");
		Run("key Escape");
		Assert.True(Application.quitRequested);
	}

	[Theory]
	[InlineData("Start")]
	[InlineData("MainGame")]
	public void ShopOpensAndCloses(string scene) {
		Scenes.Load(scene);
		// The one-second wait lets the tween finish, so a tweenFactor of 1 means fully open and 0
		// fully closed.
		Run("click Btn_Shop", "wait 1");
		Assert.Equal(1, Get<UITweener>("Shop").tweenFactor);
		// With empty prefs the shop shows 5000 gold and car 0 with price 0 and HP 100, and the buy
		// button is hidden for that car.
		Assert.Equal(new[] { "5000", "Car A", "0", "100" }, new[] { "GoldLab", "CarNameLab", "CarPriceLab", "CarHpLab" }.Select(Text));
		Assert.True(Obj("Car_0").activeSelf);
		Assert.True(Obj("Btn_Pic").activeSelf && Obj("Btn_BuyPicMap").activeSelf && Obj("Btn_BuyLevelMap").activeSelf);
		Assert.False(Obj("Btn_BuyCar").activeSelf);
		Run("click Btn_ShopBack", "wait 1");
		Assert.Equal(0, Get<UITweener>("Shop").tweenFactor);
		Assert.False(Obj("Car_0").activeSelf);
		// In MainGame, closing the shop refreshes FireLab, which reads 0 because no bullets were
		// bought.
		if (scene == "MainGame") Assert.Equal("0", Text("FireLab"));
	}

	[Fact]
	public void BrowseCarsWithinBounds() {
		Scenes.Load("Start");
		// Previous at index 0 keeps carIndex at 0.
		Run("click Btn_Shop", "click Btn_Pre");
		Assert.Equal(0, Shop.carIndex);
		Run("click Btn_Next");
		Assert.Equal(new[] { "Car B", "1000", "150" }, new[] { "CarNameLab", "CarPriceLab", "CarHpLab" }.Select(Text));
		Assert.True(Obj("Btn_BuyCar").activeSelf);
		Assert.True(Obj("Car_1").activeSelf && !Obj("Car_0").activeSelf);
		// From index 1, three Next presses would reach 4, but the index stops at 3, the last of
		// four cars.
		Run("click Btn_Next", "click Btn_Next", "click Btn_Next");
		Assert.Equal(3, Shop.carIndex);
		Assert.Equal("Car D", Text("CarNameLab"));
		Run("click Btn_Pre", "click Btn_Pre", "click Btn_Pre");
		Assert.Equal("Car A", Text("CarNameLab"));
		Assert.False(Obj("Btn_BuyCar").activeSelf);
	}

	[Fact]
	public void BuyCarWithEnoughGold() {
		Scenes.Load("Start");
		// Car B costs 1000, so 5000 drops to 4000; ShopData then starts with the ownership flags
		// 1,1,0,0, and the buy button stays hidden when the car is shown again.
		Run("click Btn_Shop", "click Btn_Next", "click Btn_BuyCar");
		Assert.Equal("4000", Text("GoldLab"));
		Assert.False(Obj("Btn_BuyCar").activeSelf);
		Assert.StartsWith("1,1,0,0,", PlayerPrefs.GetString("ShopData"));
		Run("click Btn_Pre", "click Btn_Next");
		Assert.False(Obj("Btn_BuyCar").activeSelf);
	}

	[Fact]
	public void BuyCarWithoutGoldOpensStore() {
		Scenes.Load("Start");
		// The first wait gives the store time to become ready. Car D costs more than 5000, so gold
		// and its ownership flag stay unchanged and the coin store opens instead.
		Run("wait 0.5", "click Btn_Shop", "click Btn_Next", "click Btn_Next", "click Btn_Next", "click Btn_BuyCar", "wait 1");
		Assert.Equal(5000, Shop.gold);
		Assert.Equal(0, Shop.carBuyIndex[3]);
		Assert.Equal(1, Get<UITweener>("Store").tweenFactor);
		Run("click Btn_StoreBack");
		Assert.True(Obj("Car_3").activeSelf);
	}

	[Fact]
	public void BuySuppliesAndShowThemOnTheHud() {
		Scenes.Load("MainGame");
		// Saves start at 10, so the buys give 10+10+50=70 saves, 250+500=750 bullets and 10+50=60
		// lives. SaveGame changes at once, but BulletCountLab only updates when the shop closes.
		Run("click Btn_Shop", "click Btn_Bullet250", "click Btn_Bullet500", "click Btn_Life10", "click Btn_Life50", "click Btn_Save10", "click Btn_Save50");
		Assert.Equal(5000 + 50 + 90 + 100 + 450 + 100 + 450, Shop.gold);
		Assert.Equal("750,60,70,0,0,0,0", PlayerPrefs.GetString("SaveGame"));
		Assert.Equal("0", Text("BulletCountLab"));
		Run("click Btn_ShopBack");
		Assert.Equal(new[] { "750", "60", "70", "750" }, new[] { "BulletCountLab", "LifeCountLab", "SaveCountLab", "FireLab" }.Select(Text));
		Assert.True(Obj("Gun").activeSelf);
	}

	[Fact]
	public void GunStaysUnarmedWithTwoBulletsOrFewer() {
		Scenes.Load("MainGame");
		Run("click Btn_Shop", "click Btn_ShopBack");
		// With nothing bought the bullet count is 0 and the gun stays hidden.
		Assert.False(Obj("Gun").activeSelf);
	}

	[Fact]
	public void BuyUnlocksAndShowThemOnClose() {
		Scenes.Load("MainGame");
		Assert.False(Obj("Pic_0").activeSelf);
		Assert.False(Obj("Pic_0").GetComponentInChildren<KGFMapIcon>().isVisible);
		// The fifth to seventh SaveGame fields are the picture, picture-map and level-map unlocks;
		// each buy hides its button, and closing the shop shows the pictures, their count and the
		// map icons.
		Run("click Btn_Shop", "click Btn_Pic", "click Btn_BuyPicMap", "click Btn_BuyLevelMap");
		Assert.Equal("0,0,10,0,1,1,1", PlayerPrefs.GetString("SaveGame"));
		Assert.False(Obj("Btn_Pic").activeSelf || Obj("Btn_BuyPicMap").activeSelf || Obj("Btn_BuyLevelMap").activeSelf);
		Run("click Btn_ShopBack");
		Assert.True(Obj("Pic_0").activeSelf && Obj("PicLab").activeSelf);
		Assert.Equal("0/36", Text("PicCountLab"));
		Assert.True(Obj("Pic_0").GetComponentInChildren<KGFMapIcon>().isVisible);
		Assert.True(Obj("Key_0").GetComponentInChildren<KGFMapIcon>().isVisible);
	}

	[Fact]
	public void LinksOpenEveryTimeAndRewardOnce() {
		Scenes.Load("Start");
		// FaceBook opens on both clicks, but the total of 5300 allows only one reward for it;
		// ShopData ends with three flags that the link clicks set.
		string output = Output("click Btn_FaceBook", "click Btn_FaceBook", "click Btn_Twitter", "click Btn_WB", "click Btn_RenbeviaGame", "click Btn_Drive");
		Assert.Equal(2, output.Split("facebook.com").Length - 1);
		Assert.Contains("twitter.com", output);
		Assert.Contains("Weibo.com", output);
		Assert.Contains("studio.example", output);
		Assert.Contains("amazon.com", output);
		Assert.Equal(5300, Shop.gold);
		Assert.EndsWith(",1,1,1", PlayerPrefs.GetString("ShopData"));
	}

	[Fact]
	public void ShopDataReadBackAtNextStart() {
		Scenes.Load("MainGame");
		Run("click Btn_Shop", "click Btn_Next", "click Btn_BuyCar", "click Btn_Bullet250", "click Btn_Life10", "click Btn_Pic", "click Btn_FaceBook");
		// The reload must restore the counts, the car index, the unlock and click flags, the
		// claimed-reward marker and the bullet label.
		Scenes.Load("MainGame");
		Assert.Equal(new[] { 250, 10, 10, 1, 1, 0, 0 }, new[] { Shop.bulletCount, Shop.lifeCount, Shop.saveCount, Shop.carIndex, Shop.pictureIsOpen, Shop.pictureMapIsOpen, Shop.pointMapIsOpen });
		Assert.Equal(new[] { 1, 1, 0, 0 }, Shop.carBuyIndex);
		Assert.Equal(new[] { 1, 0, 0 }, new[] { Shop.clickFaceBook, Shop.clickTwitter, Shop.clickWB });
		Assert.False(Obj("FaceBookReward").activeSelf);
		Assert.True(Obj("TwitterReward").activeSelf);
		Assert.False(Obj("Btn_Pic").activeSelf);
		Assert.Equal("250", Text("BulletCountLab"));
	}

	[Fact]
	public void TutorialsNeitherReadsNorWrites() {
		// Tutorials starts with 0 bullets despite the saved 250, and its purchase leaves the saved
		// string unchanged.
		PlayerPrefs.SetString("SaveGame", "250,10,10,0,0,0,0");
		Scenes.Load("Tutorials");
		Assert.Equal(0, Shop.bulletCount);
		Run("click Btn_Shop", "click Btn_Bullet250");
		Assert.Equal(250, Shop.bulletCount);
		Assert.Equal("250,10,10,0,0,0,0", PlayerPrefs.GetString("SaveGame"));
	}

	[Fact]
	public void CoinStoreOpensOnceReady() {
		Scenes.Load("Start");
		// A Store click right after load is ignored even after a wait, yet the price labels are
		// already filled.
		Run("click Btn_Store", "wait 1");
		Assert.Equal(0, Get<UITweener>("Store").tweenFactor);
		Assert.Equal("$0.99", Text("PriceLab_0"));
		Assert.Equal("$29.99", Text("PriceLab_9"));
		// Opened from the shop, the store hides the car preview, and going back shows it again.
		Run("click Btn_Shop", "click Btn_Store", "wait 1");
		Assert.Equal(1, Get<UITweener>("Store").tweenFactor);
		Assert.False(Obj("Car_0").activeSelf);
		Run("click Btn_StoreBack", "wait 1");
		Assert.Equal(0, Get<UITweener>("Store").tweenFactor);
		Assert.True(Obj("Car_0").activeSelf);
	}

	[Fact]
	public void StoreIgnoredWhileLoading() {
		Scenes.Load("Start");
		// With isLoading set, the store stays shut even after the readiness wait.
		Run("wait 0.5", "set ShopManager isLoading true", "click Btn_Store", "wait 1");
		Assert.Equal(0, Get<UITweener>("Store").tweenFactor);
	}

	[Theory]
	[InlineData("Start")]
	[InlineData("MainGame")]
	public void BuyCoinsAnswersUnpaid(string scene) {
		Scenes.Load(scene);
		// Without payment the purchase is still running after 0.2 s with the loading overlay up;
		// 0.5 s later it has ended and gold is unchanged.
		Run("wait 0.5", "click Btn_0.99", "wait 0.2");
		Assert.True(Shop.isBuyying);
		Assert.True(Get<UITweener>("Loading").tweenFactor > 0);
		Run("wait 0.5");
		Assert.False(Shop.isBuyying);
		Assert.Equal(5000, Shop.gold);
	}

	[Fact]
	public void PaidPurchaseAddsThePackOnlyOnceAtATime() {
		Scenes.Load("Start");
		// Two clicks are sent before any time passes, yet gold rises by a single pack of 18200 to
		// 23200, and the overlay closes afterwards.
		Unibiller.pays = true;
		Obj("Btn_29.99").SendMessage("OnClick");
		Obj("Btn_0.99").SendMessage("OnClick");
		Run("wait 1");
		Assert.Equal(5000 + 18200, Shop.gold);
		Assert.Equal("23200", Text("GoldCountLab"));
		Assert.Equal(0, Get<UITweener>("Loading").tweenFactor);
	}

	[Fact]
	public void GalleryShowsCollectedPicturesAndOpensTheirPages() {
		// PicturesSave holds 36 values, and 0 marks a collected picture, so only Picture_7 shows;
		// Page_A stays closed while Page_B opens.
		PlayerPrefs.SetString("PicturesSave", string.Join(",", Enumerable.Range(0, 36).Select(i => i == 7 ? 0 : 100)));
		Scenes.Load("UIPanel");
		Assert.True(Get<UISprite>("Picture_7").enabled);
		Assert.False(Get<UISprite>("Picture_6").enabled);
		Assert.True(Obj("Lock_A").activeSelf);
		Assert.False(Obj("Lock_B").activeSelf);
		Run("click Btn_Picture_A", "click Btn_Picture_B", "wait 1");
		Assert.Equal(0, Get<UITweener>("Page_A").tweenFactor);
		Assert.Equal(1, Get<UITweener>("Page_B").tweenFactor);
	}

	[Fact]
	public void PicturePickup() {
		// Pictures are unlocked but the picture-map flag is 0, so the icons stay hidden; a pickup
		// raises the count and writes 0 into slot 4.
		PlayerPrefs.SetString("SaveGame", "0,0,10,0,1,0,0");
		Scenes.Load("MainGame");
		Assert.True(Obj("Pic_4").activeSelf);
		Assert.False(Obj("Pic_4").GetComponentInChildren<KGFMapIcon>().isVisible);
		Run("trigger Pic_4 Player");
		Assert.Equal("1/36", Text("PicCountLab"));
		Assert.Equal(0, Get<PicturesManager>("PicturesManager").picturesSaveArray[4]);
		Assert.False(Obj("Pic_4").activeSelf);
		// Deactivating the icon object and sending UpdateKGF does not stop the next pickup.
		Obj("Pic_5").GetComponentInChildren<KGFMapIcon>().gameObject.SetActive(false);
		Run("send Pic_5 UpdateKGF", "trigger Pic_5 Player");
		Assert.Equal("2/36", Text("PicCountLab"));
		Assert.False(Obj("Pic_5").activeSelf);
	}

	[Fact]
	public void KeyPickupAndFullInventory() {
		// The level-map flag makes key icons visible. A pickup names the key, puts sprite key6 in
		// the first slot and hides the key and its icon; with itemCount forced to 9 the next key
		// is refused.
		PlayerPrefs.SetString("SaveGame", "0,0,10,0,0,0,1");
		Scenes.Load("MainGame");
		Assert.True(Obj("Key_6").GetComponentInChildren<KGFMapIcon>().isVisible);
		Run("trigger Key_6 Player");
		Assert.Equal("Key 6", Text("TipsLab"));
		Assert.Equal("key6", Get<UISprite>("Slot_0").spriteName);
		Assert.True(Get<UISprite>("Slot_0").enabled);
		Assert.False(Obj("Key_6").activeSelf);
		Run("set LevelManager itemCount 9", "trigger Key_7 Player");
		Assert.Equal("Inventory full", Text("TipsLab"));
		Assert.True(Obj("Key_7").activeSelf);
		Assert.False(Obj("Key_6").GetComponentInChildren<KGFMapIcon>().isVisible);
	}
}
