using UnityEngine;

public class UseKeyPassport : MonoBehaviour {
	public int passportIndex;
	public int[] passportKey = new int[4];
	public UILabel[] passportLab;
	public string thisPointKey;
	public UISprite lightSpr;
	public Color[] lightColor;
	public UITweener unLockTweener;
	public MonoBehaviour operateScripts;
	
	// Each column runs 0..8 and wraps both ways; the label shows the digit Enter compares.
	public void AddPassport(int index) {
		passportKey[index] = (passportKey[index] + 1) % 9;
		passportLab[index].text = passportKey[index] + 1 + string.Empty;
	}
	
	public void RedPassport(int index) {
		passportKey[index] = (passportKey[index] + 8) % 9;
		passportLab[index].text = passportKey[index] + 1 + string.Empty;
	}
}
