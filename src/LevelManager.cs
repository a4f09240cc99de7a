using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {
	public int itemCount;
	public GameObject levelObject;//当前解锁物件
	
	public UILabel[] keyNameLab;
	public UISprite[] keySpr;
	
	public List<UISprite> itemSlot = new List<UISprite>();//物品栏
	public List<int> itemSlotSave = new List<int>();//100为空
	public List<int> pickKeySave = new List<int>();//100为未拾取
	public List<int> useKeySave = new List<int>();//0为已使用
	
	public void PickKeyUp(int index) {
		pickKeySave[index] = 0;
		UseKeyPickKeyUp(index);
	}
	
	//钥匙放入第一个空格
	public void UseKeyPickKeyUp(int index) {
		int slot = itemSlotSave.IndexOf(100);
		itemSlotSave[slot] = index;
		itemSlot[slot].atlas = keySpr[index].atlas;
		itemSlot[slot].spriteName = keySpr[index].spriteName;
		itemSlot[slot].enabled = true;
		itemCount++;
	}
	
	// The slot empties in place; the others keep their positions.
	public void UseItemKey(int slot) {
		itemSlotSave[slot] = 100;
		itemSlot[slot].enabled = false;
		itemCount--;
	}
}
