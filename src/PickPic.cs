/*
 * Collectible picture in the scene, tied to a save slot whose index comes from its object name.
 * UpdateKGF decides from that slot and the shop flags whether the object and its map icon show,
 * and touching it as the player counts the pickup, marks the slot collected and hides it.
 */
using UnityEngine;

public class PickPic : MonoBehaviour {
	public PicturesManager picturesManager;
	public GameController gameController;
	public AudioClip pickClip;
	KGFMapIcon kgfMapIcon;
	public int thisIndex=100;
	void Start(){
		UpdateKGF();
	}
	public void UpdateKGF(){
		thisIndex=GameTool.GetIndex(gameObject.name);
		kgfMapIcon=GetComponentInChildren<KGFMapIcon>();
		if(kgfMapIcon){
			// A slot value of 100 means not yet collected. Only then can the picture show:
			// pictureIsOpen gates the object, and pictureMapIsOpen gates only the map icon.
			if(picturesManager.picturesSaveArray[thisIndex]==100){
				if(gameController.shopManager.pictureIsOpen!=0){
					gameObject.SetActive(true);
					if(gameController.shopManager.pictureMapIsOpen!=0){
						kgfMapIcon.SetVisibility(true);
					}
					else{
						kgfMapIcon.SetVisibility(false);
					}
				}
				else{
					gameObject.SetActive(false);
					kgfMapIcon.SetVisibility(false);
				}
			}
			else{
				gameObject.SetActive(false);
				kgfMapIcon.SetVisibility(false);
			}
		}			
	}
	void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			AudioSource.PlayClipAtPoint(pickClip,transform.position);
			picturesManager.picturesCount++;
			// Setting the slot to 0 marks it collected, so a later UpdateKGF keeps this picture
			// hidden.
			picturesManager.picturesSaveArray[thisIndex]=0;
			gameController.SetPicCount();
			if(kgfMapIcon){
				kgfMapIcon.SetVisibility(false);
			}
			gameObject.SetActive(false);
		}
	}
}
