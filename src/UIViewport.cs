using UnityEngine;

/// <summary>
/// Attaching this camera to a panel will allow you to create an orthographic or perspective
/// camera that can render the game view into the specified area of the screen.
/// Can be used for things like mini-maps, live map feeds, 3D UI, and so on.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	Camera mCam;

	void Start ()
	{
		mCam = camera;

		// Falls back to the main camera when no source camera is assigned.
		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen points are in pixels from the bottom-left. Example: topLeft (100,500),
			// bottomRight (300,200) on a 1000×1000 screen gives rect (0.1, 0.2, 0.2, 0.3).
			Rect rect = new Rect(a.x / Screen.width, b.y / Screen.height, (b.x - a.x) / Screen.width, (a.y - b.y) / Screen.height);
			
			// Orthographic size scales with the viewport height: fullSize 1 and height 0.3 give
			// 0.3.
			float screenSize = fullSize * rect.height;
			
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != screenSize) mCam.orthographicSize = screenSize;
		}
	}
}
