using UnityEngine;

/// <summary>
/// Map camera control: two fingers zoom the orthographic size, one finger pans on XZ, and the
/// camera is clamped every frame.
/// </summary>
public class PinchZoom : MonoBehaviour {

	public Vector3 clampCamFirst, clampCamSecond;

	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.

	public float sensitivity = 1f;

	public float screenScale;

	public float minZoom = 7;
	/// <summary>
	/// Overwritten in Awake with the camera's starting size, so the map can never zoom out past its
	/// initial view.
	/// </summary>
	private float maxZoom = 1;

	public Camera mapCamera;

	private RectTransform rect;
	private Vector3 mouseStartPos;


	void Awake() {
		// Pans are scaled by screen height so a full-height drag moves the same world distance on
		// any resolution.
		screenScale = Screen.height;
		rect = GetComponent<RectTransform> ();
		maxZoom = mapCamera.orthographicSize;
	}

	void OnEnable() {
		// Recentres on the player each time the map opens, keeping the camera's own height.
		mapCamera.transform.position = Player.Instance.transform.position.XZ(mapCamera.transform.position);
	}

	void Update()
	{
		// If there are two touches on the device...
		if (Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in each frame.
			Vector2 prevTouchDeltaVec = touchZeroPrevPos - touchOnePrevPos;
			float prevTouchDeltaMag = prevTouchDeltaVec.magnitude;
			Vector2 touchDeltaVec = touchZero.position - touchOne.position;
			float touchDeltaMag = touchDeltaVec.magnitude;
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;


			Vector2 anchoredTemp = rect.anchoredPosition;
			// The anchored position is divided and then multiplied by the same scale, so it is
			// reapplied unchanged.
			Vector2 anchoredTempOrigin = anchoredTemp / rect.transform.localScale.x;


			// ... change the orthographic size based on the change in distance between the touches.
			mapCamera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed * sensitivity;

			// maxZoom holds the larger size (zoomed out) and minZoom the smaller; fingers moving
			// apart shrink the size and zoom in.
			if (mapCamera.orthographicSize > maxZoom) {
				mapCamera.orthographicSize = maxZoom;
			} else if (mapCamera.orthographicSize < minZoom) {
				mapCamera.orthographicSize = minZoom;
			}

			rect.anchoredPosition = anchoredTempOrigin * rect.transform.localScale.x;

		} else if (Input.touchCount == 1) {
			Touch touchZero = Input.GetTouch (0);
			Vector2 deltaMagnitude = touchZero.deltaPosition * sensitivity / screenScale;
			// Panning slows as the view zooms in: at half the starting size, a drag moves half as
			// far.
			deltaMagnitude *= mapCamera.orthographicSize / maxZoom;
			mapCamera.transform.position -= new Vector3(deltaMagnitude.x, 0, deltaMagnitude.y);
		}
		Vector3 pos = mapCamera.transform.position;
		// clampCamFirst must hold the lower X and Z bounds and clampCamSecond the upper.
		pos.x = Mathf.Clamp (pos.x, clampCamFirst.x, clampCamSecond.x);
		pos.z = Mathf.Clamp (pos.z, clampCamFirst.z, clampCamSecond.z);
		mapCamera.transform.position = pos;
	}
}
