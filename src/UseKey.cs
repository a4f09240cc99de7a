using UnityEngine;

public class UseKey : MonoBehaviour {
	public int thisUKIndex;
	public KGFMapIcon kgfMapIcon;
	public MonoBehaviour unLockScripts;
	
	//进入解锁区域，启动解锁脚本
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {
			GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().levelObject = gameObject;
			unLockScripts.enabled = true;
		}
	}
}
