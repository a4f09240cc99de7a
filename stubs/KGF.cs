// Stand-in for KGF's map icons: only whether an icon shows on the minimap.
public class KGFMapIcon : UnityEngine.MonoBehaviour {
	public bool isVisible = true;

	public void SetVisibility(bool visible) {
		isVisible = visible;
	}
}
