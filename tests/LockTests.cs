/*
 * Checks the main game's puzzles by driving MainGame through GameTests' command helpers: the ring
 * lock, the six-block door, the passport code and card, the bomb code and the animated sprite
 * sheet. Each test first picks up, triggers or clicks its way in, then checks tips, light colours,
 * slot contents, camera position and tween state. Timed waits let animations and delayed steps
 * finish before the checks run.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameTests;

/// <summary>The locks and effects of the main game.</summary>
public class LockTests {
	/// <summary>
	/// Each test gets empty prefs and a freshly loaded MainGame, since xUnit builds a new instance
	/// for each test.
	/// </summary>
	public LockTests() {
		PlayerPrefs.DeleteAll();
		Scenes.Load("MainGame");
	}

	static Vector3 Position(string name) => Obj(name).transform.position;

	[Fact]
	public void RingLockGivesTheKeyWhenRingsZeroToTwoArePlaced() {
		// The camera's starting position is kept so the test can check that the camera returns
		// there.
		var cameraHome = Position("MainCamera");
		Run("trigger Park Player");
		Assert.Equal("Controller", Get<Animation>("Park").playing);
		Assert.Equal(Position("ControllerView"), Position("MainCamera"));
		// After 2.5 s the park panel is fully shown.
		Run("wait 2.5");
		Assert.Equal(1, Get<UITweener>("ParkPanel").tweenFactor);
		// Rings 0, 1 and 2 are each selected through triggerIndex and dropped on the success
		// collider; the third light then turns green.
		foreach (var ring in "012") Run("set Park triggerIndex " + ring, "trigger Collider_Top Collider_Sucess");
		Assert.Equal(new Color(0, 1, 0), Get<UISprite>("LightUI_2").color);
		// Four seconds later key 10 goes into the first slot, the lock and its icon are hidden and
		// the camera is back home.
		Run("wait 4");
		Assert.Equal("Key 10", Text("TipsLab"));
		Assert.Equal("key10", Get<UISprite>("Slot_0").spriteName);
		Assert.False(Obj("Park").GetComponentInChildren<KGFMapIcon>().isVisible);
		Assert.False(Obj("Park").activeSelf);
		Assert.Equal(cameraHome, Position("MainCamera"));
	}

	[Fact]
	public void LostZoneResetAndReplay() {
		var cameraHome = Position("MainCamera");
		// Ring 1 is placed and then falls into the lost zone, which shows a tip.
		Run("trigger Park Player", "set Park triggerIndex 1", "trigger Collider_Top Collider_Sucess", "trigger Collider_Lost Collider_Lost");
		Assert.Equal("The ring fell", Text("TipsLab"));
		// The ring is moved away first, so the check proves ResetPark puts it back at RingStart_1.
		Obj("Ring_1").transform.position = new Vector3(5, 5, 5);
		Run("send Park ResetPark");
		Assert.Equal(new Color(1, 0, 0), Get<UISprite>("LightUI_1").color);
		Assert.Equal(Position("RingStart_1"), Position("Ring_1"));
		Assert.False(Get<ParkController>("Park").ringTriggerOpen[1]);
		// Replaying animation 0 leaves the camera home and the panel open after 1.5 s.
		Run("send Park PlayAnimation 0", "wait 1.5");
		Assert.Equal(cameraHome, Position("MainCamera"));
		Assert.Equal(1, Get<UITweener>("ParkPanel").tweenFactor);
	}

	[Fact]
	public void SixBlocksInTheirSlotsOpenTheSchool() {
		// Picking up Key_0 to Key_5 supplies the six blocks the school puzzle needs.
		Run(Enumerable.Range(0, 6).Select(i => "trigger Key_" + i + " Player").ToArray());
		Run("trigger School Player", "wait 1");
		Assert.Equal(1, Get<UITweener>("PuzzlePanel").tweenFactor);
		// Putting each Item_i into Storge_i plays the door animation. After 3.1 s the inventory is
		// empty, with itemCount 0 and every slot 100, and diary entry 7 is set to 0.
		foreach (var block in "012345") Run("click Item_" + block, "click Storge_" + block);
		Assert.Equal("OpenTheDoor", Get<Animation>("School").playing);
		Run("wait 3.1");
		Assert.Equal("The door is open", Text("TipsLab"));
		var level = Get<LevelManager>("LevelManager");
		Assert.Equal(0, level.itemCount);
		Assert.All(level.itemSlotSave, slot => Assert.Equal(100, slot));
		Assert.Equal(0, Get<DiaryManager>("DiaryManager").diarySaveArray[7]);
		Assert.False(Obj("School").activeSelf);
		Assert.True(Obj("OpenDoor").activeSelf);
	}

	[Fact]
	public void NoBlocksTipThenWrongSlotLostAndReset() {
		// With no blocks picked up, the school only shows a tip.
		Run("trigger School Player");
		Assert.Equal("Find the six blocks first", Text("TipsLab"));
		// Selecting Item_1 after Item_0 leaves Item_1 visible.
		Run("click Item_0", "click Item_1");
		Assert.True(Get<UISprite>("Item_1").enabled);
		Run("click Storge_1", "click Item_1", "click Storge_0");
		// Filling all six slots in this order gives the wrong-order tip.
		foreach (var block in "2345") Run("click Item_" + block, "click Storge_" + block);
		Assert.Equal("Wrong order", Text("TipsLab"));
		// ResetPuzzle shows the blocks again, empties the slots, sets tempIndex back to 10 and
		// clears the cursor sprite.
		Run("send School ResetPuzzle");
		Assert.True(Get<UISprite>("Item_0").enabled);
		Assert.False(Get<UISprite>("Storge_1").enabled);
		Assert.Equal(10, Get<PuzzleStorgeSlot>("Storge_1").tempIndex);
		Assert.Null(UICursor.spriteName);
	}

	[Fact]
	public void PassportCode() {
		// Digit_A reads 1 after nine Up presses and Digit_C reads 9 after one Down press; a wrong
		// code lights red.
		foreach (var step in Enumerable.Repeat("click Btn_Arrow_A_Up", 9)) Run(step);
		Assert.Equal("1", Text("Digit_A"));
		Run("click Btn_Arrow_B_Up", "click Btn_Arrow_B_Up", "click Btn_Arrow_C_Down", "click Enter");
		Assert.Equal("9", Text("Digit_C"));
		Assert.Equal(new Color(1, 0, 0), Get<UISprite>("PassportLight").color);
		// The corrected code lights green, enables the gate tween and hides UnLockItem.
		Run("click Btn_Arrow_C_Down", "click Btn_Arrow_C_Down", "click Btn_Arrow_C_Down", "click Btn_Arrow_C_Down", "click Btn_Arrow_D_Up", "click Enter");
		Assert.Equal(new Color(0, 1, 0), Get<UISprite>("PassportLight").color);
		Assert.True(Get<UITweener>("Gate").enabled);
		Assert.False(Obj("UnLockItem").activeSelf);
	}

	[Fact]
	public void PassportCardDragsIntoAContainerOrBack() {
		// While dragged, the card moves under DragDropRoot and follows the drag to (30,0,0).
		Run("press Card true", "drag Card 0 0", "drag Card 30 0");
		Assert.Equal("DragDropRoot", Obj("Card").transform.parent.name);
		Assert.Equal(new Vector3(30, 0, 0), Position("Card"));
		// A release with no target lands in Container_0, a release over Container_1 lands there,
		// and the collider is enabled again.
		Run("press Card false");
		Assert.Equal("Container_0", Obj("Card").transform.parent.name);
		Run("press Card true", "drag Card 0 0", "press Card false Container_1");
		Assert.Equal("Container_1", Obj("Card").transform.parent.name);
		Assert.True(Get<Collider>("Card").enabled);
	}

	[Fact]
	public void BombCode() {
		// Eleven digits plus Enter leave the bomb, and so does a wrong twelfth digit; Reset shows
		// "0", and the right twelve digits hide the bomb and UnLockItem.
		foreach (var digit in "12345678912") Run("click Input_" + digit);
		Run("click Bomb_Enter");
		Assert.True(Obj("Bomb").activeSelf);
		Run("click Input_4", "click Bomb_Enter");
		Assert.Equal("123456789124", Text("BombCode"));
		Assert.True(Obj("Bomb").activeSelf);
		Run("click Bomb_Reset");
		Assert.Equal("0", Text("BombCode"));
		foreach (var digit in "123456789123") Run("click Input_" + digit);
		Run("click Bomb_Enter");
		Assert.False(Obj("Bomb").activeSelf);
		Assert.False(Obj("UnLockItem").activeSelf);
	}

	[Fact]
	public void SpriteSheetFacesTheCameraAndSteps() {
		// A scale of 0.25 means four frames across. after.x*4 % 1 == 0 checks that the offset sits
		// on a frame edge, for example 0.75*4=3. The rotation must face the camera.
		var material = Get<Renderer>("Fire").material;
		Assert.Equal(0.25f, material.mainTextureScale.x);
		Run("wait 0.25");
		var before = material.GetTextureOffset("_MainTex");
		Run("wait 0.5");
		var after = material.GetTextureOffset("_MainTex");
		Assert.NotEqual(before, after);
		Assert.Equal(0, after.x * 4 % 1);
		Assert.Equal(Quaternion.LookRotation(Position("MainCamera") - Position("Fire")), Obj("Fire").transform.rotation);
	}
}
