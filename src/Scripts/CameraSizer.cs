/*
 * Sets the orthographic size of the listed cameras from the screen size, so the visible area stays
 * between min and max rectangles chosen by orientation. FindSize picks the portrait or landscape
 * bounds and scales the screen size by powers of two until it fits. SizeCameras turns the chosen
 * height into half-height times scale. Awake sizes the cameras once, and Update resizes them only
 * when the screen size changes. The zoom setter multiplies the stored size, so it relies on
 * SizeCameras having run first.
 */
using UnityEngine;

public class CameraSizer : MonoBehaviour {

	public static CameraSizer instance;
	public Camera[] cameras;
	
	public Vector2 minSizeLandscape;
	public Vector2 maxSizeLandscape;
	
	public Vector2 minSizePortrait;
	public Vector2 maxSizePortrait;

	/// <summary>
	/// Screen size used outside Play mode, for the editor gizmos.
	/// </summary>
	public Vector2 testSize = new Vector2(640,960);

	public float scale = 1;

	int prevScreenHeight;
	int prevScreenWidth;

	private float orthoSize;

	private float _zoom = 1;
	public float zoom { get {return _zoom ; } set {
			_zoom = value;
			for (int i = 0; i < cameras.Length; i++) {
				cameras[i].orthographicSize = orthoSize * zoom;
			}
		}	 
	}
	
	void OnDrawGizmos() {

		DrawRect(minSizePortrait, new Color(0,8,0,1));
		DrawRect(maxSizePortrait, new Color(0,1,0,1));
		
		DrawRect(minSizeLandscape, new Color(0,6,6,1));
		DrawRect(maxSizeLandscape, new Color(0,3,3,1));

		DrawRect (FindSize (), Color.red);
	}

	private void DrawRect(Vector2 size, Color c) {
		Gizmos.color = c;
		size /= 2;
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, size.y) * scale), transform.TransformPoint(new Vector3(size.x, size.y) * scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, -size.y) * scale), transform.TransformPoint(new Vector3(size.x, -size.y) * scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, size.y) * scale), transform.TransformPoint(new Vector3(-size.x, -size.y) * scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(size.x, size.y) * scale), transform.TransformPoint(new Vector3(size.x, -size.y) * scale));
	}

	private Vector2 FindSize() {
		Vector2 size = (Application.isPlaying) ? new Vector2(Screen.width, Screen.height) : testSize;
		
		if (size.x < size.y) {
			return FindSize (minSizePortrait, maxSizePortrait);
		} else {
			return FindSize (minSizeLandscape, maxSizeLandscape);
		}
	}

	private Vector2 FindSize(Vector2 min, Vector2 max) {
		Vector2 size = (Application.isPlaying) ? new Vector2(Screen.width, Screen.height) : testSize;
		// The fallback fits min height while keeping the screen's aspect. For example, a 640x960
		// screen with min (600,800) gives (533.3,800); since 533.3 < 600, it is widened to
		// (600,900).
		Vector2 normalSize = new Vector2(size.x * (min.y / size.y),min.y);
		if (normalSize.x < min.x) {
			normalSize = new Vector2(min.x,size.y * (min.x / size.x));
		}
		Vector2 returnSize = normalSize;
		// If the screen is taller than the fallback, halve the scale until both sides are within
		// max. If that drops below min, the fallback is kept.
		if (returnSize.y < size.y) {
			float i = 1;
			while(true) {
				returnSize.x = size.x * i;
				returnSize.y = size.y * i;
				if (returnSize.x > max.x || returnSize.y > max.y) {
					i /= 2;
				} else if (returnSize.x < min.x || returnSize.y < min.y) {
					returnSize = normalSize;
					break;
				} else {
					break;
				}
			}
		} else if (returnSize.y > size.y) {
			// If the screen is shorter than the fallback, double the scale until both sides reach
			// min. If that passes max, the fallback is kept.
			float i = 1;
			while(true) {
				returnSize.x = size.x * i;
				returnSize.y = size.y * i;
				if (returnSize.x < min.x || returnSize.y < min.y) {
					i *= 2;
				} else if (returnSize.x > max.x || returnSize.y > max.y) {
					returnSize = normalSize;
					break;
				} else {
					break;
				}
			}
		}
		return returnSize;
	}




	void Awake () {
		instance = this;
		SizeCameras ();
		prevScreenWidth = Screen.width;
		prevScreenHeight = Screen.height;
	}

	void SizeCameras() {
		Vector2 size = FindSize ();
		// An orthographic size is half the visible height, hence y / 2.
		orthoSize = (size.y / 2) * scale;
		
		for (int i = 0; i < cameras.Length; i++) {
			cameras[i].orthographicSize = orthoSize * zoom;
		}
	}
	
	void Update() {
		if (prevScreenWidth != Screen.width || prevScreenHeight != Screen.height) {
			SizeCameras();
			prevScreenWidth = Screen.width;
			prevScreenHeight = Screen.height;
		}
	}
	
}
