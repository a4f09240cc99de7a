/*
 * Clicking lifts this slot's piece onto the cursor and marks the slot empty, unless it is already
 * empty or another piece is held.
 */
using UnityEngine;

public class PuzzleItemSlot : MonoBehaviour {
	public UISprite icon;
	
	public int itemIndex;

	public PuzzleController puzzleController;
	
	void OnClick() {
		if(itemIndex != 10 && !puzzleController.isWaitClick) {
			puzzleController.unLockIndex ++;
			
			UICursor.Set(icon.atlas,icon.spriteName);
			
			puzzleController.itemIndex = itemIndex;
			itemIndex = 10;
			icon.enabled = false;
		
			puzzleController.isWaitClick = true;
		}
		
		
	}
}
