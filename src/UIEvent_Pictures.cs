/*
 * Each picture-group button, when clicked, plays its group's tween only if at least one picture in
 * that group is collected. The button's object name picks the group: A to F map to groups starting
 * at slots 0, 6, 12, 18, 24 and 30, and to tweeners 0 to 5.
 */
using UnityEngine;

public class UIEvent_Pictures : MonoBehaviour {
	PicturesManager picturesManager;
	void Start(){
		picturesManager=GameObject.Find("PicturesManager").GetComponent<PicturesManager>();
	}
	void OnClick(){
		// Any other object name matches no case, so the click does nothing.
		switch(gameObject.name){
			case "Btn_Picture_A":
				if(picturesManager.IsOpenItems(0)){
					picturesManager.picturesTweenerArray[0].Play(true);
				}
				break;
			case "Btn_Picture_B":
				if(picturesManager.IsOpenItems(6)){	
					picturesManager.picturesTweenerArray[1].Play(true);
				}
				break;
			case "Btn_Picture_C":
				if(picturesManager.IsOpenItems(12)){	
					picturesManager.picturesTweenerArray[2].Play(true);
				}
				break;
			case "Btn_Picture_D":
				if(picturesManager.IsOpenItems(18)){	
					picturesManager.picturesTweenerArray[3].Play(true);
				}
				break;
			case "Btn_Picture_E":
				if(picturesManager.IsOpenItems(24)){	
					picturesManager.picturesTweenerArray[4].Play(true);
				}
				break;
			case "Btn_Picture_F":
				if(picturesManager.IsOpenItems(30)){	
					picturesManager.picturesTweenerArray[5].Play(true);
				}
				break;
		}
	}
}
