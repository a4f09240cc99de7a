using UnityEngine;

public class UIEventCarDriver : MonoBehaviour {
	public ShopManager shopManager;
	public UILabel fireLab;
	
	public void SetFire() {
		fireLab.text = shopManager.bulletCount + string.Empty;
	}
}
