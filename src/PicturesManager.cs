/*
 * Keeps one int per picture, where 100 means not collected, and stores the list in PlayerPrefs as
 * comma-separated text under "PicturesSave". In the main game OnEnable gathers the picture
 * objects, and ReadPicturesData refreshes collected ones through PickPic and counts them. In the
 * UI panel, Start shows a sprite for each collected picture and removes the lock of each
 * six-picture group that has any collected picture.
 */
using UnityEngine;
using System.Collections.Generic;

public class PicturesManager : MonoBehaviour {
	public GameScene gameScene;
	public Transform picturesParent;
	public List<GameObject> picturesGo=new List<GameObject>();
	public List<UISprite> picturesSpr=new List<UISprite>();
	public List<int> picturesSaveArray=new List<int>();
	public int picturesCount;
	public GameObject[] lockArray;
	public UITweener[] picturesTweenerArray;
	public GameController gameController;
	void OnEnable(){
		if(gameScene==GameScene.MainGame){
			// ReadPicturesData indexes picturesGo with the same index as picturesSaveArray, so
			// child order must match slot order.
			foreach (Transform t in GameTool.GetChildList(picturesParent)){
				picturesGo.Add(t.gameObject);
			}
		}
	}
	void Start(){
		if(gameScene==GameScene.UIPanel){
			foreach(UISprite uiSpr in picturesSpr){
				uiSpr.enabled=false;
			}
			ReadPicturesData();
			if(IsOpenItems(0))	lockArray[0].SetActive(false);
			if(IsOpenItems(6))	lockArray[1].SetActive(false);
			if(IsOpenItems(12))	lockArray[2].SetActive(false);
			if(IsOpenItems(18))	lockArray[3].SetActive(false);
			if(IsOpenItems(24))	lockArray[4].SetActive(false);
			if(IsOpenItems(30))	lockArray[5].SetActive(false);
		}
		else{
			gameController=GameObject.FindWithTag("GameController").GetComponent<GameController>();
		}
	}
	/// <summary>
	/// A group of six slots from startIndex is open if any one of them is not 100. For example,
	/// startIndex 6 checks slots 6 to 11, so the list needs at least startIndex+6 entries.
	/// </summary>
	public bool IsOpenItems(int startIndex){
		bool isOpen=false;
		for(int i=0;i<6;i++){
			if(picturesSaveArray[i+startIndex]!=100)	isOpen=true;
		}
		return isOpen;
	}
	public void WritePicturesData(){
		string tempStr=string.Empty;
		for(int i=0;i<picturesSaveArray.Count;i++){
			// Every value gets a trailing comma, so [100,0] becomes "100,0,". Split then yields an
			// extra empty last element that the read loop never reaches.
			tempStr+=picturesSaveArray[i]+",";
		}
		PlayerPrefs.SetString("PicturesSave",tempStr);
	}
	public void ReadPicturesData(){
		string str=PlayerPrefs.GetString("PicturesSave");
		// A missing or empty key resets every slot to 100 and saves that at once.
		if(str.Length<=0){
			for(int i=0;i<picturesSaveArray.Count;i++){
				picturesSaveArray[i]=100;
			}
			WritePicturesData();
		}
		else{
			string[] tempStr=str.Split(',');
			for(int i=0;i<picturesSaveArray.Count;i++){
				// The saved text must hold at least as many values as the list, or indexing
				// tempStr throws.
				picturesSaveArray[i]=int.Parse(tempStr[i]);
				if(picturesSaveArray[i]!=100){
					if(gameScene==GameScene.UIPanel){
						picturesSpr[i].enabled=true;
					}
					else if(gameController.shopManager.pictureIsOpen!=0){
						picturesGo[i].GetComponent<PickPic>().UpdateKGF();
						picturesCount++;
						gameController.SetPicCount();
					}
				}
			}
		}
	}
}
