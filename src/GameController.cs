using UnityEngine;

public class GameController : MonoBehaviour {
	public static int soundSave;
	
	public GameScene gameScene;
	public ShopManager shopManager;
	public PicturesManager picturesManager;
	
	public UILabel itemIsFullLab;
	public UILabel bulletCountLab, lifeCountLab, saveCountLab;
	public UILabel tipsLab;
	public UITweener tipsTweener;
	public UILabel picCountLab;
	public GameObject picLabGo;
	public GameObject miniMap;
	public GameObject gun;
	public GameObject unLockItem;
	public GameObject[] unLockAnim;
	
	//声音开关，保存到下次启动
	public static void SetSound(bool isOpen) {
		soundSave = isOpen ? 1 : 0;
		AudioListener.volume = soundSave;
		PlayerPrefs.SetInt("Sound", soundSave);
		PlayerPrefs.SetInt("FirstLoading", 1);
	}
	
	public static void GamePause() {
		Time.timeScale = 0;
	}
	
	public void ShowTips(string text) {
		tipsLab.text = text;
		tipsTweener.Play(true);
	}
	
	public void HideMiniMap() {
		miniMap.SetActive(false);
	}
	
	public void ShowMiniMap() {
		miniMap.SetActive(true);
	}
	
	public void HideUnLockAnim(int index) {
		unLockAnim[index].SetActive(false);
	}
	
	public void HideUnLockItem() {
		unLockItem.SetActive(false);
	}
	
	public void SetPicCount() {
		picCountLab.text = picturesManager.picturesCount + "/" + picturesManager.picturesSaveArray.Count;
	}
	
	public void SetBulletLab() {
		bulletCountLab.text = shopManager.bulletCount + string.Empty;
	}
	
	public void SetLife() {
		lifeCountLab.text = shopManager.lifeCount + string.Empty;
	}
	
	public void SetSave() {
		saveCountLab.text = shopManager.saveCount + string.Empty;
	}
	
	public void EnabledGun(bool isEnabled) {
		gun.SetActive(isEnabled);
	}
}
