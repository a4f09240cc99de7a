/*
 * Drop target for a held piece: an empty slot takes the piece, counts it as correct when the piece
 * index equals storgerIndex, and after the sixth placement starts Success or shows the failure
 * tip.
 */
using UnityEngine;

public class PuzzleStorgeSlot : MonoBehaviour {
	public UISprite icon;
	
	public int storgerIndex;
	public int tempIndex;

	public PuzzleController puzzleController;

	private GameController gameController;

	void OnEnable() {
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();

		icon.enabled = false;
		tempIndex = 10;
	}

	void OnClick() {
		if(tempIndex == 10 && puzzleController.isWaitClick) {
			tempIndex = puzzleController.itemIndex;
			puzzleController.itemIndex = 10;
			
			if(storgerIndex == tempIndex) {
				puzzleController.allItemIndex ++;	
			}
			
			icon.enabled = true;
			icon.atlas = puzzleController.puzzleSpr[tempIndex].atlas;
			icon.spriteName = puzzleController.puzzleSpr[tempIndex].spriteName;
			
			puzzleController.isWaitClick = false;
			
			UICursor.Clear();
			
			// After six placements, for example five correct ones leave allItemIndex at 5 and
			// bring up the failure tip.
			if(puzzleController.unLockIndex == 6) {
				if(puzzleController.allItemIndex == 6) {
					StartCoroutine(puzzleController.Success());
				} else {
					gameController.ShowTips(puzzleController.lostTips.text);
				}
			}
		}
	}
}
