/*
 * Collision reporter for the ring lock: a "Collider_Top" hitting "Collider_Sucess" marks the ring
 * at triggerIndex placed and, once rings 0 to 2 are all placed, starts the ending on
 * ParkController; a "Collider_Lost" hitting either named collider sets isTrigger and shows the
 * failure tip.
 */
using UnityEngine;

public class TriggerChild : MonoBehaviour {
	//提醒
	public UILabel lostTips;
	
	public ParkController parkController;
	
	void OnTriggerEnter(Collider other) {	//成功触发
		if(gameObject.name  == "Collider_Top" && other.name == "Collider_Sucess") {		
			parkController.DragSuccess(parkController.triggerIndex);
			if(parkController.ringTriggerOpen[0] && parkController.ringTriggerOpen[1] && parkController.ringTriggerOpen[2]) {
			 	parkController.isSuccess = true;
			 	parkController.StartCoroutine(parkController.WaitPlayEndAnaimation(0));
			}
		}
		
		//失败提示（只能播放一次提示）
		if(gameObject.name == "Collider_Lost") {
			if(other.name == "Collider_Lost" ||other.name == "Collider_Sucess") {
				parkController.isTrigger = true;
				
				GameController gameController =GameObject.FindWithTag("GameController").GetComponent<GameController>(); 
				gameController.ShowTips(lostTips.text);	
			}
		}
	}
}
