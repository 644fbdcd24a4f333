using UnityEngine;

/// <summary>
/// This script will resize the camera's viewport according to the specified bounds.
/// Typically this script is, as the name suggests, attached to a camera with its projection
/// mode set to orthogonal.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera	sourceCamera;
	public Transform	topLeft;
	public Transform	bottomRight;
	public float	fullSize = 1f;

	Camera		mCam;

	/// <summary>
	/// Cache cameras.
	/// </summary>

	void Start ()
	{
		mCam = GetComponent<Camera>();

		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}
	
	/// <summary>
	/// Update the viewport rect as necessary.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 pt1 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 pt2 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rect is normalized with its origin at bottom-left, so bottomRight supplies
			// y and topLeft.y minus bottomRight.y gives the height.
			Rect rect = new Rect(
				pt1.x / Screen.width,
				pt2.y / Screen.height,
				(pt2.x - pt1.x) / Screen.width,
				(pt1.y - pt2.y) / Screen.height);

			// Scales the orthographic size with viewport height; fullSize 1 and a height of 0.5
			// give 0.5.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
