// Stand-in for NGUI, written from the game's calls: widgets that hold what a screen would show,
// tweens that move their factor over time, the UI camera's touch state, the cursor, UIRoot
// broadcasts, Localization's language and the drag-and-drop roots. Nothing is drawn.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Most members just store what the game sets; UICamera.current and UIRoot.Broadcast search
/// Engine.objects for active objects on every call.
/// </summary>
public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UISprite : UIWidget {
	public UIAtlas atlas;
	public string spriteName;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UIAtlas : UnityEngine.Object {
}

public class UITweener : MonoBehaviour {
	public float duration = 1;
	public float tweenFactor;
	bool forward;

	public void Play(bool forward) {
		this.forward = forward;
	}
	void Update() {
		tweenFactor = Math.Clamp(tweenFactor + (forward ? 1 : -1) * Time.deltaTime / duration, 0, 1);
	}
}

public class UICamera : MonoBehaviour {
	public static int currentTouchID = -1;
	public static RaycastHit lastHit;
	public bool stickyPress;
	public static UICamera current => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<UICamera>()).FirstOrDefault(c => c != null && c.enabled);
}

public static class NGUITools {
	/// <summary>
	/// Empty here, unlike NGUI, which notifies the object's child widgets that their parent
	/// changed.
	/// </summary>
	public static void MarkParentAsChanged(GameObject go) {
	}
}

public static class UICursor {
	public static UIAtlas atlas;
	public static string spriteName;

	public static void Set(UIAtlas atlas, string spriteName) {
		UICursor.atlas = atlas;
		UICursor.spriteName = spriteName;
	}
	public static void Clear() => Set(null, null);
}

public class UIRoot : MonoBehaviour {
	public static void Broadcast(string method, object arg) {
		foreach (var g in Engine.objects.Where(g => g.activeInHierarchy && g.GetComponent<UIRoot>()).ToList()) g.BroadcastMessage(method, arg);
	}
}

public class Localization {
	public static Localization instance = new Localization();
	public string currentLanguage {
		get {
			string language = PlayerPrefs.GetString("Language");
			return language == "" ? "English" : language;
		}
		set => PlayerPrefs.SetString("Language", value);
	}
}

public class DragDropRoot : MonoBehaviour {
	public static Transform root;
	void Awake() {
		root = transform;
	}
}

public class DragDropContainer : MonoBehaviour {
}
