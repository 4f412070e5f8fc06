using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace PhotoCamera {
	/// <summary>
	/// Writes the screen to persistentDataPath/screenshot.png, the file that the share sends.
	/// </summary>
	public class PhotoCamManager : MonoBehaviour {

		public void Capture( UnityAction callback ) {
			StartCoroutine( CaptureScreen( callback ) );
		}

		IEnumerator CaptureScreen( UnityAction callback ) {
			// The screen is read once the frame is drawn.
			yield return new WaitForEndOfFrame();

			ScreenCapture.CaptureScreenshot( Application.persistentDataPath + "/screenshot.png" );
			callback();
		}
	}
}
