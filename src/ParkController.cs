/*
 * Runs one unlock view: enabling it plays the "Controller" clip with the camera held on
 * controllerTrs, then slides the unlock UI in. TriggerChild reports each ring landing through
 * DragSuccess, and once the first three ring flags are set it starts WaitPlayEndAnaimation. That
 * ending hands the key to LevelManager, restores the main game view and disables this component.
 * StartUnLock must have run first, because it fills the levelManager and gameController references
 * that the ending uses.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Ring-placement lock. Each ring placed on its target turns its light to the second colour. Once
/// rings 0–2 are all in place, the lock is marked successful and its ending runs.
/// </summary>
public class ParkController : MonoBehaviour {
	
	public int triggerIndex =5;
	public int pickKeyIndex;//钥匙索引
	public Transform[] startPosition;
	public GameObject[] ringGoArray;
	public GameObject controller;
	public GameObject wireRed;
	public GameObject wireGreen;
	public GameObject ring;
	public GameObject ball;
	
	public GameObject[] lightRed;
	public GameObject[] lightGreen;
	public UISprite[] lightUI;
	public Color[] lightColor;
	
	//相机位置
	public Transform controllerTrs;
	public Transform animationTrsBall;
	
	public UITweener unLockTweener;//解锁动画
	
	//bool值
	public bool isTrigger;
	/// <summary>
	/// One flag per ring, set by DragSuccess and cleared by ResetPark; TriggerChild checks only
	/// entries 0 to 2.
	/// </summary>
	public bool[] ringTriggerOpen;
	public bool isSuccess;
	
	//获得脚本
	private LevelManager levelManager;
	private GameController gameController;
		
	void OnEnable() {	
		StartCoroutine(StartUnLock());
	}
	
	IEnumerator StartUnLock() {
		//得到脚本
		levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		
		animation.Play("Controller");
		
		StartCoroutine(GameTool.WaitAnimationCameraView(controllerTrs, animation["Controller"].length));
		
		//等待动画播放完播放解锁动画
		yield return new WaitForSeconds(animation["Controller"].length);
		
		unLockTweener.Play(true);
	}
	
	//重置游戏
	public void ResetPark() {
		// lightRed sets the loop count, so lightGreen, lightUI, ringGoArray, startPosition and
		// ringTriggerOpen need at least as many entries; lightColor[0] is the unsolved colour.
		for (int i = 0; i<lightRed.Length; i++) {
			lightRed[i].SetActive(true);
			lightGreen[i].SetActive(false);
			
			lightUI[i].color = lightColor[0];
			
			ringGoArray[i].transform.position = startPosition[i].position;
			
			ringTriggerOpen[i] = false;
		}
		triggerIndex = 5;
		isTrigger = false;
	}
	
	public IEnumerator PlayAnimation(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		GameTool.MainCameraView();
		
		unLockTweener.Play(true);
	}
	
	public IEnumerator WaitPlayEndAnaimation(float waitTime) {
		//游戏正确播放解锁动画
		yield return new WaitForSeconds(0.5f);
		
		unLockTweener.Play(false);
		
		animation.Play("OpenUp");
		
		StartCoroutine(GameTool.WaitAnimationCameraView(animationTrsBall, animation["OpenUp"].length +2));
		
		// The extra 2 seconds over the clip length matches the duration passed to the camera
		// helper above, so the key is handed over only after that hold ends.
		yield return new WaitForSeconds(animation["OpenUp"].length +2);
		
		//关闭钥匙
		ball.SetActive(false);
		
		levelManager.UseKeyPickKeyUp(pickKeyIndex);
		//提示获得钥匙
		gameController.ShowTips(levelManager.keyNameLab[pickKeyIndex].text);
		//关闭NGUI物件
		if (levelManager.levelObject.GetComponent<UseKey>()) {
			levelManager.levelObject.GetComponent<UseKey>().kgfMapIcon.SetVisibility(false);
			levelManager.useKeySave[levelManager.levelObject.GetComponent<UseKey>().thisUKIndex] = 0;
		}
		
		GameTool.MainCameraView();
		
		gameController.HideUnLockAnim(0);
		gameController.ShowMiniMap();
		levelManager.levelObject.SetActive(false);
		levelManager.levelObject = null;
		
		this.enabled = false;
	}
	
	//成功放置圆环
	public void DragSuccess(int index) {
		lightUI[index].color = lightColor[1];
		 if(!ringTriggerOpen[index]) {
			ringTriggerOpen[index] = true;
		}
	}
}
