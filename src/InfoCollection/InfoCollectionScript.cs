/*
 * Shows the detail screen for the creature in PlayerSettings.activeCreature, opened from the
 * collection, and handles its buttons. Sharing hides the HUD, captures through the photo camera,
 * restores the HUD in the callback and, at the end of that frame, sends the translated message,
 * store link and screenshot path to native share. Close returns to the Collection scene.
 */
using System.Collections;
using UnityEngine;

namespace InfoCollection {
	public class InfoCollectionScript : MonoBehaviour {

		//====
		[SerializeField] private InfoCollectionThemelizer infoCollectionThemelizer;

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
			// A negative activeCreature is replaced by 0 so the targets array is indexed in range.
			if( creatureIndex < 0 ) { creatureIndex = 0; }//just checker

			TargetsTranslation.Target creature = ThemesManager.instance.TranslationTargets.targets[creatureIndex];

			infoCollectionThemelizer.Set( creature );
		}

		void Share() {
			string msg = ThemesManager.instance.TranslationMenu.shareMessage + " " + GameConfig.Instance.currentGameInfo.storeLink;
			string imgPath = Application.persistentDataPath + "/screenshot.png";
			nativeShare.Share( msg, imgPath, string.Empty, string.Empty );
		}

		//button=============================
		public void OnClose() {
			if( PlayerSettings.isSound ) {
				Sound.Instance.SoundPlay( SoundSettings.Instance.open );
			}

			UnityEngine.SceneManagement.SceneManager.LoadScene( "Collection" );
		}
		//-------------------------------------

		public void OnShare() {
			if( PlayerSettings.isSound ) {
				Sound.Instance.SoundPlay( SoundSettings.Instance.open );
			}

			// Hidden so the buttons stay out of the capture; CaptureCallback turns the HUD back
			// on.
			hudObj.SetActive( false );
			photoCamManager.Capture( CaptureCallback );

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
