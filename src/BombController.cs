using UnityEngine;

public class BombController : MonoBehaviour {
	public string password;
	public string inputPassword = string.Empty;
	public UILabel passwordLab;
	public UITweener unLockTweener;
	
	public void InputPassword(int number) {
		inputPassword += number;
		passwordLab.text = inputPassword;
	}
	
	//拆除炸弹
	public void Success() {
		unLockTweener.Play(false);
		GameObject.FindWithTag("GameController").GetComponent<GameController>().HideUnLockItem();
		gameObject.SetActive(false);
	}
}
