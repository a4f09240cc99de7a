/*
 * Sets up the start screen: Start maps the current localization language to an index, turns sound
 * on for a first run (FirstLoading of 0) or otherwise uses the saved Sound pref, applies it
 * through GameController and shows the matching label. SetLanguage maps the index back to a name
 * and broadcasts OnFont; Escape quits.
 */
using UnityEngine;

public class StartLevelManager : MonoBehaviour {
	public int firstLoading;
	public UILabel soundLab;
	public UILabel languageLab;
	public int languageIndex = 0;
	public UILabel[] soundLabArray;
	private bool isFirstLoad;
	public string languageName = string.Empty;
	void Start () {
		firstLoading = PlayerPrefs.GetInt ("FirstLoading");


		//Localization文本初始化
		languageName = Localization.instance.currentLanguage;

		if (languageName == "English") {
			languageIndex = 0;
		} else if (languageName == "Chinese"){
			languageIndex = 1;
		} else {
			// Any language other than English or Chinese maps to index 2, which SetLanguage turns
			// into Japanese.
			languageIndex = 2;
		}
		//声音初始化
		if(firstLoading == 0){//第一次进游戏，直接打开声音
			GameController.soundSave = 1;
		}else{
			GameController.soundSave = PlayerPrefs.GetInt ("Sound");
		}
		
		if (GameController.soundSave == 1) {
			GameController.SetSound (true);
			SetSoundUI (1);
		} else {
			GameController.SetSound (false);
			SetSoundUI(0);
		}
	}
	
	public void SetSoundUI(int index){
		// Element 0 is shown for sound on (1) and element 1 for any other value.
		if (index == 1) {
			soundLab.text = soundLabArray[0].text;
		}else{
			soundLab.text = soundLabArray[1].text;
		}
	}
	
	//语言点击事件，更改语言
	public void SetLanguage(){
		if (languageIndex == 0) {
			languageName = "English";
		}else if (languageIndex == 1){
			languageName = "Chinese";
		}else{
			languageName = "Japanese";
		}
		Localization.instance.currentLanguage = languageName;
		UIRoot.Broadcast("OnFont", this);
	}
	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}
