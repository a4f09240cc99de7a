/*
 * Key pickup in the world: on start it takes its save index from its object name and shows its map
 * icon only when that save entry is 100 and shopManager.pointMapIsOpen is non-zero. When the
 * player walks into it, the key is stored in LevelManager and the object removed, or the
 * inventory-full tip is shown instead.
 */
using UnityEngine;

public class PickKey : MonoBehaviour {
	public int inLMIndex = 50; 
	
	public AudioClip pickClip;
	
	private LevelManager levelManager;
	private GameController gameController;
	public KGFMapIcon kgfMapIcon;
	
	void Start() {
		UpdateKGF();
	}
	
	public void UpdateKGF() {
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
		
		inLMIndex = GameTool.GetIndex(gameObject.name);
		
		kgfMapIcon = GetComponentInChildren<KGFMapIcon>();

		if(kgfMapIcon) {
			if(levelManager.pickKeySave[inLMIndex] == 100) {
				if(gameController.shopManager.pointMapIsOpen != 0) {
					kgfMapIcon.SetVisibility(true);
				} else {
					kgfMapIcon.SetVisibility(false);
				}
			} else {
				kgfMapIcon.SetVisibility(false);
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {
			// Both branches pause the game and hide the minimap in the main scene; with 8 items
			// the key is taken, with 9 only the full tip appears.
			if(levelManager.itemCount < 9) {
				levelManager.PickKeyUp(inLMIndex);
				AudioSource.PlayClipAtPoint(pickClip, transform.position);
				
				GameController.GamePause();
				
				if(gameController.gameScene == GameScene.MainGame) {
					gameController.HideMiniMap();
				}
				
				gameController.ShowTips(levelManager.keyNameLab[inLMIndex].text);
				
				if(kgfMapIcon) { kgfMapIcon.SetVisibility(false); }
				
				gameObject.SetActive(false);
			} else {
				gameController.ShowTips(gameController.itemIsFullLab.text);
				
				GameController.GamePause();
				if(gameController.gameScene == GameScene.MainGame) {	
					gameController.HideMiniMap();
				}
			}
		}
	}	
}
