/*
 * Shows the device camera feed on this object's RawImage. Start opens a WebCamTexture at screen
 * size and plays it, Update turns and reshapes the image to match the feed each frame, and
 * OnDestroy stops the feed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundCamera : MonoBehaviour {
	private RawImage image;
	private WebCamTexture cam;
	private AspectRatioFitter arf;
	
	void Start () {
		arf = GetComponent<AspectRatioFitter> ();
		image = GetComponent<RawImage> ();	
		cam = new WebCamTexture (Screen.width, Screen.height);
		image.texture = cam;
		cam.Play();
	}
	
	void Update () {
		// Frames are skipped while the width is under 100, before the feed reports its real size.
		if (cam.width < 100)
		{
			return;
		}
		float cwNeeded = -cam.videoRotationAngle;
		if (cam.videoVerticallyMirrored)
		{
			cwNeeded += 180;
		}
		image.rectTransform.localEulerAngles = new Vector3(0, 0, cwNeeded);
		 
		float videoAspectRatio = (float)cam.width / cam.height;
		arf.aspectRatio = videoAspectRatio;
	}

	void OnDestroy () {
		if (cam != null)
		{
			cam.Stop();
		}
	}
}
