using UnityEngine;
using System.Collections.Generic;

public class DiaryManager : MonoBehaviour {
	public List<int> diarySaveArray = new List<int>();
	public List<Transform> diary = new List<Transform>();
	public GameObject[] diaryPrefab;
	public int currentIndex;
}
