/*
 * Plays a countX by countY sprite sheet while facing the main camera: Start scales the texture to
 * one frame and Update steps scrollSpeed frames per second.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour
{
	private float offsetX;
	private float offsetY;
	public float scrollSpeed = 10;
	public int countX = 4;
	public int countY = 4;

	private Vector2 singleTexSize;
	
	void Start ()
	{
		singleTexSize = new Vector2 (1.0f / countX, 1.0f / countY);
		renderer.material.mainTextureScale = singleTexSize;
	}

	void Update ()
	{
		if (   Camera.main != null  )
		{
			transform.LookAt(Camera.main.transform);
			
			float frame = Mathf.Floor (Time.time * scrollSpeed);
			
			offsetX = (frame / countX);
			
			// With 4 by 4 and frame 5: offsetX is 1.25 and offsetY is -(5-1)/4/4 = -0.25, one row
			// down.
			offsetY = -(frame - (frame % countX)) / countY / countX;
			
			renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
		}
	}
}
