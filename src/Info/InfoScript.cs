/*
 * Shows the Info screen for the creature in PlayerSettings.activeCreature and handles its buttons.
 * Sharing hides the HUD, asks the photo camera to capture, restores the HUD in the callback, and
 * at the end of that frame sends the translated message, store link and screenshot path to native
 * share. Close goes back to the 2D or 3D hunt scene according to GameConfig.is2d.
 */
using System.Collections;
using UnityEngine;

namespace Info {
	public class InfoScript : MonoBehaviour {

		//====
		[SerializeField] private InfoThemelizer infoThemelizer;

		[SerializeField] private PhotoCamera.PhotoCamManager photoCamManager;
		[SerializeField] private NativeShare nativeShare;

		[SerializeField] private GameObject hudObj;

		//INIT
		void Start() {
			SetTheme();
		}
		//--------------------------------------------------------

		void SetTheme() { //checker
			int creatureIndex = PlayerSettings.activeCreature;
			// A negative activeCreature falls back to the first target so the array index stays
			// valid.
			if( creatureIndex < 0 ) { creatureIndex = 0; }//just checker

			TargetsTranslation.Target creature = ThemesManager.instance.TranslationTargets.targets[creatureIndex];

			infoThemelizer.Set( creature );
		}

		void Share() {
			string msg = ThemesManager.instance.TranslationMenu.shareMessage + " " + GameConfig.Instance.currentGameInfo.storeLink;
			// The path is fixed, so every share refers to the same screenshot.png under
			// persistentDataPath.
			string imgPath = Application.persistentDataPath + "/screenshot.png";
			nativeShare.Share( msg, imgPath, string.Empty, string.Empty );
		}

		//button=============================
		public void OnClose() {
			if( PlayerSettings.isSound ) {
				Sound.Instance.SoundPlay( SoundSettings.Instance.open );
			}

			string sceneName = GameConfig.Instance.is2d? "Hunt" : "Hunt3d";
			UnityEngine.SceneManagement.SceneManager.LoadScene( sceneName );
		}
		//-------------------------------------

		public void OnShare() {
			if( PlayerSettings.isSound ) {
				Sound.Instance.SoundPlay( SoundSettings.Instance.open );
			}

			// The HUD is hidden before the capture so the buttons are out of the picture;
			// CaptureCallback shows it again.
			hudObj.SetActive( false );
			photoCamManager.Capture( CaptureCallback );

		}
		public void OnCamera() {
			if( PlayerSettings.isSound ) {
				Sound.Instance.SoundPlay( SoundSettings.Instance.open );
			}

			UnityEngine.SceneManagement.SceneManager.LoadScene( "Camera" );

		}
		//===========================C

		//callback
		private void CaptureCallback() {
			hudObj.SetActive( true );

			StartCoroutine( share() );
		}
		//---

		IEnumerator share() {
			yield return new WaitForEndOfFrame();

			Share();
		}
	}
}
