using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class GameTool {
	static bool isViewing;
	static Vector3 cameraPosition;
	static Quaternion cameraRotation;
	
	// "Key_12" gives 12.
	public static int GetIndex(string name) {
		return int.Parse(name.Substring(name.LastIndexOf('_') + 1));
	}
	
	public static List<Transform> GetChildList(Transform parent) {
		List<Transform> list = new List<Transform>();
		foreach (Transform t in parent) {
			list.Add(t);
		}
		return list;
	}
	
	//相机移到动画视角并停留
	public static IEnumerator WaitAnimationCameraView(Transform view, float time) {
		Transform cameraTrs = Camera.main.transform;
		if (!isViewing) {
			isViewing = true;
			cameraPosition = cameraTrs.position;
			cameraRotation = cameraTrs.rotation;
		}
		cameraTrs.position = view.position;
		cameraTrs.rotation = view.rotation;
		yield return new WaitForSeconds(time);
	}
	
	//相机回到原位
	public static void MainCameraView() {
		Camera.main.transform.position = cameraPosition;
		Camera.main.transform.rotation = cameraRotation;
		isViewing = false;
	}
}
