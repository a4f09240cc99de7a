/*
 * Makes an NGUI widget draggable: pressing claims a sticky press, dragging reparents it under
 * DragDropRoot.root and moves it, and releasing drops it under the DragDropContainer last hit or
 * back under its previous parent.
 */
using UnityEngine;

public class PassportDrag : MonoBehaviour {
	Transform mTrans;
	bool mIsDragging = false;
	bool mSticky = false;
	
	public Transform mParent;
	
	public int thisIndex;
	public DragDropContainer container;

	void OnDrag (Vector2 delta) 
	{
		if (enabled && UICamera.currentTouchID > -2)
		 {
			// The first drag event only reparents and discards its delta; later events add the
			// delta to localPosition.
			if(!mIsDragging)
			{
				mIsDragging = true;
				mParent = mTrans.parent;
				mTrans.parent = DragDropRoot.root;
				NGUITools.MarkParentAsChanged(gameObject);
			}
			else 
				mTrans.localPosition += (Vector3)delta;
		}
	}
	void OnPress (bool isPressed)
	 {
		if (enabled)
		{
			// This will ensure that dragging still works when the finger is over a different widget
			if (isPressed)
			 {
				if (!UICamera.current.stickyPress)
				 {
					mSticky = true;
					UICamera.current.stickyPress = true;
				}
			}
			else if (mSticky) 
			{
				mSticky = false;
				UICamera.current.stickyPress = false;
			}
			
			mIsDragging = false;
			
			Collider col = collider;
			
			// Disabling its own collider while held lets the release raycast hit the widget
			// underneath.
			if (col != null)
				col.enabled = !isPressed;
				
			if (!isPressed)
				Drop();
		}
	}
	void Drop ()
	 {
		Collider col = UICamera.lastHit.collider;
		container = col != null ? col.gameObject.GetComponent<DragDropContainer>() : null;
		
		if (container != null)
		 {
			mTrans.parent = container.transform;
		}
		else mTrans.parent = mParent;
		
		NGUITools.MarkParentAsChanged(gameObject);
	}
	void Awake()
	 {
		mTrans = transform;
		// container must be set before Awake runs; Drop later replaces it with the container hit,
		// or with null.
		mParent = container.transform;
	}
}
