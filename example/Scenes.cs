using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes' layout, as a scene file would hold it: objects with the names, tags and Inspector
/// values that the scripts look up, built inactive and then activated.
/// </summary>
public static class Scenes {
	static GameObject root;
	static UIAtlas atlas = new UIAtlas { name = "Placeholder" };
	static AudioClip pickClip = new AudioClip { name = "Pick" };

	public static void Load(string scene) {
		Engine.Clear();
		root = new GameObject("Scene");
		root.SetActive(false);
		if (scene == "Start") Start();
		else if (scene == "UIPanel") UIPanel();
		else MainGame(Enum.Parse<GameScene>(scene));
		root.SetActive(true);
		Engine.Frame();
	}

	static GameObject Go(string name, Transform parent = null) {
		var go = new GameObject(name);
		go.transform.parent = parent ?? root.transform;
		return go;
	}
	static T Add<T>(string name, Transform parent = null) where T : Component, new() => Go(name, parent).AddComponent<T>();
	static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();
	static GameObject Hidden(GameObject go) {
		go.SetActive(false);
		return go;
	}
	static UILabel Label(string name, string text) {
		var label = Add<UILabel>(name);
		label.text = text;
		return label;
	}
	static UISprite Sprite(string name, string spriteName, GameObject go = null) {
		var sprite = (go ?? Go(name)).AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}
	static Transform View(string name, float x, float y, float z) {
		var view = Go(name).transform;
		view.position = new Vector3(x, y, z);
		return view;
	}
	static void Clips(GameObject go, params string[] names) {
		var animation = go.AddComponent<Animation>();
		foreach (var clip in names) animation.clips[clip] = new AnimationState { length = 1 };
	}
	static KGFMapIcon Icon(GameObject owner) => Add<KGFMapIcon>("Icon", owner.transform);

	static ShopManager Shop(GameScene scene, GameController gameController) {
		var shop = Add<ShopManager>("ShopManager");
		shop.gameScene = scene;
		shop.gameController = gameController;
		shop.gold = 5000;
		shop.car = Many(4, i => Hidden(Go("Car_" + i)));
		shop.carPrice = new[] { 0, 1000, 3000, 8000 };
		shop.carHp = new[] { 100, 150, 200, 300 };
		shop.carBuyIndex = new int[4];
		shop.carNameLabArray = Many(4, i => Label("CarName_" + i, "Car " + "ABCD"[i]));
		shop.carNameLab = Label("CarNameLab", "");
		shop.carPriceLab = Label("CarPriceLab", "");
		shop.carHpLab = Label("CarHpLab", "");
		shop.goldLab = Label("GoldLab", "");
		shop.goldCountLab = Label("GoldCountLab", "");
		shop.priceLab = Many(10, i => Label("PriceLab_" + i, ""));
		var buttons = ("Btn_BuyCar Btn_Pic Btn_BuyPicMap Btn_BuyLevelMap Btn_Next Btn_Pre Btn_Bullet250 Btn_Bullet500 Btn_Life10 Btn_Life50 "
			+ "Btn_Save10 Btn_Save50 Btn_StoreBack Btn_ShopBack Btn_Shop Btn_Store Btn_FaceBook Btn_Twitter Btn_WB Btn_RenbeviaGame Btn_Drive")
			.Split(' ').Select(name => Add<UIEventShop>(name).gameObject).ToArray();
		shop.buyCarBtnGo = buttons[0];
		shop.buyPicBtnGo = buttons[1];
		shop.buyPicMapBtnGo = buttons[2];
		shop.buyLevelBtnGO = buttons[3];
		shop.faceBookRoot = Go("FaceBookReward");
		shop.twitterRoot = Go("TwitterReward");
		shop.wbRoot = Go("WBReward");
		shop.shopTweener = Add<UITweener>("Shop");
		shop.storeTweener = Add<UITweener>("Store");
		shop.isLoadingTweener = Add<UITweener>("Loading");
		foreach (var price in "0.99 1.99 2.99 3.99 4.99 6.99 8.99 9.99 19.99 29.99".Split(' '))
			Add<UIEventStore>("Btn_" + price).shopManager = shop;
		return shop;
	}

	static void Start() {
		Add<UIRoot>("UIRoot");
		var start = Add<StartLevelManager>("StartLevelManager");
		start.soundLab = Label("SoundLab", "");
		start.languageLab = Label("LanguageLab", "");
		start.soundLabArray = new[] { Label("SoundOn", "Sound: On"), Label("SoundOff", "Sound: Off") };
		Shop(GameScene.Start, null);
	}

	static void UIPanel() {
		var manager = Add<PicturesManager>("PicturesManager");
		manager.gameScene = GameScene.UIPanel;
		manager.picturesSpr = Many(36, i => Sprite("Picture_" + i, "picture" + i)).ToList();
		manager.picturesSaveArray = Enumerable.Repeat(100, 36).ToList();
		manager.lockArray = Many(6, i => Go("Lock_" + "ABCDEF"[i]));
		manager.picturesTweenerArray = Many(6, i => Add<UITweener>("Page_" + "ABCDEF"[i]));
		foreach (var page in "ABCDEF") Add<UIEvent_Pictures>("Btn_Picture_" + page);
		Shop(GameScene.UIPanel, null);
	}

	static void MainGame(GameScene scene) {
		var game = Add<GameController>("GameController");
		game.gameObject.tag = "GameController";
		game.gameScene = scene;
		game.itemIsFullLab = Label("ItemIsFullLab", "Inventory full");
		game.bulletCountLab = Label("BulletCountLab", "");
		game.lifeCountLab = Label("LifeCountLab", "");
		game.saveCountLab = Label("SaveCountLab", "");
		game.picCountLab = Label("PicCountLab", "");
		game.tipsLab = Label("TipsLab", "");
		game.tipsTweener = Add<UITweener>("Tips");
		game.picLabGo = Go("PicLab");
		game.miniMap = Go("MiniMap");
		game.gun = Go("Gun");
		game.unLockItem = Go("UnLockItem");
		game.unLockAnim = new[] { Go("UnLockAnim") };
		var player = Go("Player");
		player.tag = "Player";
		player.AddComponent<Collider>();
		var camera = Go("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();
		camera.transform.position = new Vector3(0, 10, -10);

		// The shop comes first: it reads the saved flags before the pickups start.
		var shop = game.shopManager = Shop(scene, game);
		var pictures = Go("Pictures");
		var manager = game.picturesManager = Add<PicturesManager>("PicturesManager");
		manager.gameScene = GameScene.MainGame;
		manager.picturesParent = pictures.transform;
		manager.picturesSaveArray = Enumerable.Repeat(100, 36).ToList();
		manager.gameController = game;
		for (int i = 0; i < 36; i++) {
			var pic = Add<PickPic>("Pic_" + i, pictures.transform);
			pic.picturesManager = manager;
			pic.gameController = game;
			pic.pickClip = pickClip;
			Icon(pic.gameObject);
		}

		// Keys 0 to 5 are the six blocks, 10 is the ring lock's prize; 0 to 9 lie in the world.
		var level = Add<LevelManager>("LevelManager");
		level.gameObject.tag = "LevelManager";
		level.keyNameLab = Many(11, i => Label("KeyName_" + i, i < 6 ? "Block " + "ABCDEF"[i] : "Key " + i));
		level.keySpr = Many(11, i => Sprite("KeySpr_" + i, "key" + i));
		level.pickKeySave = Enumerable.Repeat(100, 11).ToList();
		level.itemSlot = Many(9, i => Sprite("Slot_" + i, "")).ToList();
		level.itemSlot.ForEach(slot => slot.enabled = false);
		level.itemSlotSave = Enumerable.Repeat(100, 9).ToList();
		level.useKeySave = Enumerable.Repeat(100, 13).ToList();
		var keys = Go("Keys");
		for (int i = 0; i < 10; i++) {
			Add<PickKey>("Key_" + i, keys.transform).pickClip = pickClip;
			Icon(keys.transform.GetChild(i).gameObject);
		}

		shop.picMapUpdateKGF = pictures;
		shop.guideUpdateKGF = keys;
		shop.diaryUpdateKGF = Go("Diaries");
		shop.savePointUpdateKGF = Go("SavePoints");
		var driver = Add<UIEventCarDriver>("Btn_Fire");
		driver.shopManager = shop;
		driver.fireLab = Label("FireLab", "");
		shop.gunUpdate = driver.gameObject;

		Park();
		School();
		Passport();
		Bomb();
		var fire = Go("Fire");
		fire.AddComponent<Renderer>();
		fire.AddComponent<UVAnimation>();
	}

	static void Park() {
		var park = Go("Park");
		var control = park.AddComponent<ParkController>();
		control.enabled = false;
		var useKey = park.AddComponent<UseKey>();
		useKey.kgfMapIcon = Icon(park);
		useKey.unLockScripts = control;
		Clips(park, "Controller", "OpenUp");
		control.pickKeyIndex = 10;
		control.startPosition = Many(3, i => View("RingStart_" + i, i, 0, 0));
		control.ringGoArray = Many(3, i => View("Ring_" + i, i, 0, 0).gameObject);
		control.lightRed = Many(3, i => Go("LightRed_" + i));
		control.lightGreen = Many(3, i => Hidden(Go("LightGreen_" + i)));
		control.lightUI = Many(3, i => Sprite("LightUI_" + i, "light"));
		control.lightColor = new[] { new Color(1, 0, 0), new Color(0, 1, 0) };
		control.ringTriggerOpen = new bool[3];
		control.controllerTrs = View("ControllerView", 0, 5, 20);
		control.animationTrsBall = View("BallView", 0, 2, 25);
		control.unLockTweener = Add<UITweener>("ParkPanel");
		control.ball = Go("Ball", park.transform);
		var lostTips = Label("ParkLostTips", "The ring fell");
		foreach (var ring in control.ringGoArray) {
			foreach (var name in new[] { "Collider_Top", "Collider_Lost" }) {
				var trigger = Add<TriggerChild>(name, ring.transform);
				trigger.parkController = control;
				trigger.lostTips = lostTips;
				trigger.gameObject.AddComponent<Collider>();
			}
		}
		Go("Collider_Sucess", park.transform).AddComponent<Collider>();
		Go("Collider_Lost", park.transform).AddComponent<Collider>();
	}

	static void School() {
		var school = Go("School");
		var puzzle = school.AddComponent<PuzzleController>();
		puzzle.enabled = false;
		var useKey = school.AddComponent<UseKeySchool>();
		useKey.thisUKIndex = 12;
		useKey.kgfMapIcon = Icon(school);
		useKey.unLockScripts = puzzle;
		Clips(school, "OpenTheDoor");
		puzzle.sucessTrs = View("DoorView", 10, 2, 30);
		puzzle.successTips = Label("PuzzleSuccessTips", "The door is open");
		puzzle.lostTips = Label("PuzzleLostTips", "Wrong order");
		puzzle.sixPuzzleTips = Label("SixPuzzleTips", "Find the six blocks first");
		puzzle.puzzle = Hidden(Go("OpenDoor"));
		puzzle.diaryGo = Go("DiaryPickUp");
		puzzle.unLockTwwner = Add<UITweener>("PuzzlePanel");
		puzzle.needKey = Enumerable.Range(0, 6).ToList();
		puzzle.puzzleSpr = Many(6, i => Sprite("PuzzleSpr_" + i, "block" + i));
		puzzle.puzzleItemSlot = Many(6, i => {
			var slot = Add<PuzzleItemSlot>("Item_" + i);
			slot.icon = Sprite(null, "block" + i, slot.gameObject);
			slot.itemIndex = i;
			slot.puzzleController = puzzle;
			return slot;
		});
		puzzle.puzzleStorgeSlot = Many(6, i => {
			var slot = Add<PuzzleStorgeSlot>("Storge_" + i);
			slot.icon = Sprite(null, "block" + i, slot.gameObject);
			slot.storgerIndex = i;
			slot.puzzleController = puzzle;
			return slot;
		});
		var diary = puzzle.diaryManager = Add<DiaryManager>("DiaryManager");
		diary.diarySaveArray = Enumerable.Repeat(100, 8).ToList();
		diary.diaryPrefab = Many(8, i => Go("DiaryPage_" + i));
	}

	static void Passport() {
		var passport = Add<UseKeyPassport>("Passport");
		passport.passportLab = Many(4, i => Label("Digit_" + "ABCD"[i], "1"));
		passport.thisPointKey = "1352";
		passport.lightSpr = Sprite("PassportLight", "light");
		passport.lightColor = new[] { Color.white, new Color(1, 0, 0), new Color(0, 1, 0) };
		passport.unLockTweener = Add<UITweener>("PassportPanel");
		var gate = Add<UITweener>("Gate");
		gate.enabled = false;
		passport.operateScripts = gate;
		foreach (var column in "ABCD")
			foreach (var way in new[] { "Up", "Down" }) Add<UIEventPassport>("Btn_Arrow_" + column + "_" + way).useKeyPassprot = passport;
		Add<UIEventPassport>("Enter").useKeyPassprot = passport;
		Add<DragDropRoot>("DragDropRoot");
		var containers = Many(2, i => View("Container_" + i, 100 * i, 0, 0).gameObject.AddComponent<DragDropContainer>());
		foreach (var container in containers) container.gameObject.AddComponent<Collider>();
		var card = Add<PassportDrag>("Card", containers[0].transform);
		card.container = containers[0];
		card.gameObject.AddComponent<Collider>();
	}

	static void Bomb() {
		var bomb = Add<BombController>("Bomb");
		bomb.password = "123456789123";
		bomb.passwordLab = Label("BombCode", "0");
		bomb.unLockTweener = Add<UITweener>("BombPanel");
		foreach (var name in "Input_1 Input_2 Input_3 Input_4 Input_5 Input_6 Input_7 Input_8 Input_9 Bomb_Enter Bomb_Reset".Split(' '))
			Add<UIEventInput>(name).bombController = bomb;
	}
}
