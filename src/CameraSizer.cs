/*
 * Fits orthographic cameras to the screen. FindSize picks portrait or landscape bounds from the
 * screen's shape, then scales the pixel size by powers of two until it lies within those bounds.
 * SizeCameras sets each camera to half of that height, times scale and zoom. Awake does this once,
 * and Update repeats it when the screen's width or height changes.
 */
using UnityEngine;

public class CameraSizer : MonoBehaviour {
	public static CameraSizer instance;

	public Camera[] cameras;
	public Vector2 minSizeLandscape;
    public Vector2 maxSizeLandscape;
    public Vector2 minSizePortrait;
    public Vector2 maxSizePortrait;

    int prevScreenHeight;
    int prevScreenWidth;

	public Vector2 testSize = new Vector2(640, 960);
	public float scale = 1;
	float orthoSize;

	float _zoom = 1;
	/// <summary>
	/// The setter multiplies the orthoSize cached by SizeCameras, so changing zoom scales the
	/// fitted size without fitting it again.
	/// </summary>
	public float zoom {
		get{ return _zoom; }
		set {
			_zoom = value;
			for (int i = 0; i < cameras.Length; i++) {
				cameras[i].orthographicSize = orthoSize * zoom;
			}
		}
	}

	void OnDrawGizmos() {
		DrawRect(minSizePortrait, new Color(0, 8, 0, 1));
		DrawRect(maxSizePortrait, new Color(0, 1, 0, 1));

		DrawRect(minSizeLandscape, new Color(0, 8, 0, 1));
		DrawRect(maxSizeLandscape, new Color(0, 1, 0, 1));

		Vector2 size = FindSize();
		DrawRect(new Vector2(size.x, size.y), Color.red);
		DrawRect(new Vector2(size.y, size.x), Color.red);
	}

	void DrawRect(Vector2 size, Color c) {
		Gizmos.color = c;
		size /= 2;
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, size.y)*scale), transform.TransformPoint(new Vector3(size.x, size.y)*scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, -size.y)*scale), transform.TransformPoint(new Vector3(size.x, -size.y)*scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, size.y)*scale), transform.TransformPoint(new Vector3(-size.x, -size.y)*scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(size.x, size.y)*scale), transform.TransformPoint(new Vector3(size.x, -size.y)*scale));
	}

	Vector2 FindSize() {
		Vector2 screenSize = Application.isPlaying ? new Vector2(Screen.width, Screen.height) : testSize;
		// A square screen falls into the landscape branch.
		if (screenSize.x < screenSize.y) {
			return FindSize(minSizePortrait, maxSizePortrait);
		} else {
			return FindSize(minSizeLandscape, maxSizeLandscape);
		}
	}

	/// <summary>
	/// Returns either the screen size times a power of two lying within min and max, or sourceSize
	/// if no such multiple is found. Example: screen 640x960 with min (320,480) and max (480,720)
	/// gives a sourceSize of (320,480). Because 480 &lt; 960, scale goes from 1 to 0.5, which gives
	/// (320,480), inside the bounds.
	/// </summary>
	Vector2 FindSize(Vector2 min, Vector2 max) {
		Vector2 screenSize = Application.isPlaying ? new Vector2(Screen.width, Screen.height) : testSize;
		//Start by using the minSize.y, find the X
		Vector2 sourceSize = new Vector2(screenSize.x * (min.y / screenSize.y), min.y);
		//If the minSize.y is too small (meaning the x is less that min.x), then fix it
		if (sourceSize.x < min.x) {
			// In the width-limited case, width becomes min.x and height follows the screen's
			// aspect ratio.
			sourceSize = new Vector2(min.x, screenSize.y * (min.x / screenSize.x));
		}

		Vector2 selectedSize = sourceSize;
		if (selectedSize.y < screenSize.y) {
			//Need to scale down, find min scale
			float scale = 1;
			// Halving stops at the first scale that exceeds max on neither axis.
			while (true) {
				selectedSize.x = screenSize.x * scale;
				selectedSize.y = screenSize.y * scale;
				if (selectedSize.x > max.x || selectedSize.y > max.y) {
					scale /= 2;
					continue;
				} else if (selectedSize.x < min.x || selectedSize.y < min.y) {
					//This shouldn't happen, but if it does fix the issue
					selectedSize = sourceSize;
					break;
				} else {
					break;
				}
			}
		}else if(selectedSize.y > screenSize.y) {
			//Need to scale up, find min scale
			float scale = 1;
			// Doubling stops at the first scale that reaches min on both axes.
			while (true) {
				selectedSize.x = screenSize.x * scale;
				selectedSize.y = screenSize.y * scale;
				if (selectedSize.x < min.x || selectedSize.y < min.y) {
					scale *= 2;
					continue;
				} else if (selectedSize.x > max.x || selectedSize.y > max.y) {
					//This shouldn't happen, but if it does fix the issue
					selectedSize = sourceSize;
					break;
				} else {
					break;
				}
			}
		}

		return selectedSize;
	}


	void Awake() {
		instance = this;
		SizeCameras();

		prevScreenWidth = Screen.width;
        prevScreenHeight = Screen.height;
    }

	void SizeCameras() {
		Vector2 size = FindSize();
		// Orthographic size is half the visible height, so a height of 480 with scale 1 gives 240.
		orthoSize = (size.y / 2) * scale;
		for (int i = 0; i < cameras.Length; i++) {
			cameras[i].orthographicSize = orthoSize * zoom;
		}
	}

    void Update() {
        // Checked every frame so that rotation or a window resize refits the cameras.
        if (prevScreenWidth != Screen.width || prevScreenHeight != Screen.height) {
			SizeCameras();

			prevScreenWidth = Screen.width;
            prevScreenHeight = Screen.height;
        }
    }
}
