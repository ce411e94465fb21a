using UnityEngine;

/// <summary>
/// Simple tool that moves its transform to the specified anchor point.
/// </summary>
[ExecuteInEditMode]
public class AnchorPoint : MonoBehaviour {


	public Camera uiCamera;

	
	/// <summary>
	/// Relative anchor point used to position the NGUI widgets.
	/// </summary>

	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	/// <summary>
	/// The screen point where this object will be anchored to.
	/// </summary>

	public Side side = Side.Center;

	/// <summary>
	/// Relative offset, the value of which depends on the parent anchors.
	/// </summary>

	public Vector3 relativeOffset = Vector3.zero;

	Transform mTrans;

	/// <summary>
	/// Cache the transform.
	/// </summary>

	void Awake ()
	{
		mTrans = transform;
	}

	/// <summary>
	/// Position the anchor to be at the right spot.
	/// </summary>

	void Update ()
	{
		if (uiCamera != null)
		{
			var pixelRect = uiCamera.pixelRect;

			// Uses the camera's pixel rect, not the whole screen, so anchors follow the camera's
			// viewport.
			float screenMidX = (pixelRect.xMin + pixelRect.xMax) * 0.5f;
			float screenMidY = (pixelRect.yMin + pixelRect.yMax) * 0.5f;
			float screenMidZ = relativeOffset.z;

			Vector3 screenPos = new Vector3(screenMidX, screenMidY, screenMidZ);

			// x and y are chosen separately; e.g. TopRight gives (xMax, yMax) and Left gives
			// (xMin, midY).
			if (side != Side.Center)
			{
				if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight) 
					screenPos.x = pixelRect.xMax;
				else if (side == Side.Top || side == Side.Center || side == Side.Bottom) 
					screenPos.x = screenMidX;
				else 
					screenPos.x = pixelRect.xMin;

				if (side == Side.Top || side == Side.TopRight || side == Side.TopLeft) 
					screenPos.y = pixelRect.yMax;
				else if (side == Side.Left || side == Side.Center || side == Side.Right) 
					screenPos.y = screenMidY;
				else 
					screenPos.y = pixelRect.yMin;
			}

			float screenWidth = pixelRect.width;
			float screenHeight = pixelRect.height;

			// Offsets are fractions of the viewport: 0.1 on an 800 px wide rect shifts 80 px.
			screenPos.x += relativeOffset.x * screenWidth;
			screenPos.y += relativeOffset.y * screenHeight;

			// With orthographic cameras the position is rounded to whole pixels before conversion.
			if (uiCamera.orthographic)
			{
				screenPos.x = Mathf.RoundToInt(screenPos.x);
				screenPos.y = Mathf.RoundToInt(screenPos.y);
			}

			screenPos = uiCamera.ScreenToWorldPoint(screenPos);
			// relativeOffset.z is both the depth used for the conversion and the final world z.
			screenPos.z = relativeOffset.z;
			// The transform is written only when the position changes.
			if (mTrans.position != screenPos) mTrans.position = screenPos;
		}
	}
}
