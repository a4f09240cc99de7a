/*
 * Controls a six-piece picture lock. On enable it counts the needed pieces in the inventory and
 * opens the lock UI only if exactly six are found. PuzzleItemSlot and PuzzleStorgeSlot then pass
 * pieces through itemIndex, isWaitClick, unLockIndex and allItemIndex, and start Success when all
 * six are placed correctly. Success consumes the pieces, unlocks a diary entry and shuts the lock
 * down; ResetPuzzle returns the shared counters and slots to empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzleController : MonoBehaviour {
	public int getDiaryIndex = 7;
	
	public int pickPuzzleCount;
	public int itemIndex;
	public int unLockIndex;
	public int allItemIndex;
	public bool isWaitClick;
	public bool isSuccess;
	
	public Transform sucessTrs;//相机位置
	
	public UILabel successTips;
	public UILabel lostTips;
	public UILabel sixPuzzleTips;
	
	public GameObject puzzle;
	public GameObject diaryGo;
	
	public PuzzleItemSlot[] puzzleItemSlot;
	public PuzzleStorgeSlot[] puzzleStorgeSlot;
	public UISprite[] puzzleSpr;
	public UITweener unLockTwwner;
	
	public List<int> needKey = new List<int>();//需要的物品索引
	
	//drag
	public int progress;
	
	//获得脚本
	public DiaryManager diaryManager;
	private LevelManager levelManager;
	private GameController gameController;
	
	void OnEnable() {
		//获得脚本
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
		
		GetPuzzle();
	}
	
	void GetPuzzle() {
		if(OnItemPuzzleCount()) {
			unLockTwwner.Play(true);
		} else {
			gameController.ShowTips(sixPuzzleTips.text);
		}
	}
	
	//查询改变物品
	public bool OnItemPuzzleCount() {
		// Each inventory slot is compared with the first six needKey entries, so itemSlotSave and
		// needKey must be at least that long, and a duplicate on either side counts more than
		// once. pickPuzzleCount is zeroed only by ResetPuzzle, so six matches give true once, but
		// a second call adds another six for 12 and false.
		for (int i = 0; i<levelManager.itemSlot.Count ; i++) {
			//判断物品
			for (int j = 0; j<6; j++) {
				if(levelManager.itemSlotSave[i] == needKey[j]) {
					pickPuzzleCount ++;
				}
			}
		}
		//判断是否收集六个积木字母物品
		if(pickPuzzleCount == 6) {
			return true;
		} else {
			return false;
		}
	}
	
	//改变物品使用次数
	public void ChangePuzzleItemCount() {
		for (int i = 0; i<levelManager.itemSlot.Count ; i++) {
			//判断物品
			for (int j = 0; j<6; j++) {
				if(levelManager.itemSlotSave[i] == needKey[j]) {
					// A slot matching several needKey entries is used once per match.
					levelManager.UseItemKey(i);
				}
			}
		}
	}
	
	public IEnumerator Success() {
		unLockTwwner.Play(false);
		animation.Play("OpenTheDoor");
		
		StartCoroutine(GameTool.WaitAnimationCameraView(sucessTrs, animation["OpenTheDoor"].length + 2));
		
		yield return new WaitForSeconds(animation["OpenTheDoor"].length + 2);
		
		gameController.ShowTips(successTips.text);
		
		ChangePuzzleItemCount();//减少物品使用次数
		
		// 0 marks the diary entry as unlocked; it is also added and made current.
		diaryManager.diarySaveArray[getDiaryIndex] = 0;
		diaryManager.diary.Add(diaryManager.diaryPrefab[getDiaryIndex].transform);
		diaryManager.currentIndex = getDiaryIndex;
		
		isSuccess = true;
		//播放动画
		puzzle.SetActive(true);
		diaryGo.SetActive(false);
		//NGUI
		if(levelManager.levelObject.GetComponent<UseKeySchool>()) {
			levelManager.levelObject.GetComponent<UseKeySchool>().kgfMapIcon.SetVisibility(false);
			levelManager.useKeySave[12] = 0;
		}
		
		GameTool.MainCameraView();
		
		gameController.HideUnLockAnim(0);
		levelManager.levelObject.SetActive(false);
		levelManager.levelObject = null;
		
		this.enabled = false;
	}
	
	//重置
	public void ResetPuzzle() {
		pickPuzzleCount = 0;
 	 	// 10 is the value the slots treat as holding no piece.
 	 	itemIndex = 10;
 	 	unLockIndex = 0;
 	 	allItemIndex = 0;
 		isWaitClick = false;
		
		UICursor.Clear();
		
		//重置
		for (int i = 0; i<puzzleItemSlot.Length; i++) {
			puzzleItemSlot[i].icon.enabled = true;
			puzzleItemSlot[i].icon.atlas = puzzleSpr[i].atlas;
			puzzleItemSlot[i].icon.spriteName = puzzleSpr[i].spriteName;
			puzzleItemSlot[i].itemIndex = i;
			
			puzzleStorgeSlot[i].icon.enabled = false;
			puzzleStorgeSlot[i].icon.atlas = puzzleSpr[i].atlas;
			puzzleStorgeSlot[i].icon.spriteName = puzzleSpr[i].spriteName;
			puzzleStorgeSlot[i].tempIndex = 10;
		}
	}
}
