/*
 * Main menu: on Start it applies the theme texts and background, and each button plays the open
 * sound when sound is on and then loads its scene or opens the settings popup.
 */
using UnityEngine;

namespace Menu {
	public class MenuScript : MonoBehaviour {

		//Themelizer
		[SerializeField] private MenuThemelizer menuThemelizer;

		//INIT
		void Start() {
			SetTheme();
		}
		//-------------------------------

		void SetTheme() {
			menuThemelizer.Set();
		}

		//buttons-------------------------------------
		public void OnSettings() {
			if( PlayerSettings.isSound ) {
				Sound.Instance.SoundPlay( SoundSettings.Instance.open );
			}

			PopUpWindows.PopUpManager.Instance.Show
			( WindowSettings.Instance.SettingsPref, PopUpWindows.PopUpAnimator.Direction.FromUp, SettingsCallback );
		}
		public void OnHunt() {
			if( PlayerSettings.isSound ) {
				Sound.Instance.SoundPlay( SoundSettings.Instance.open );
			}

			// The hunt scene is chosen by GameConfig.is2d: "Hunt" when true, "Hunt3d" otherwise.
			string sceneName = GameConfig.Instance.is2d ? "Hunt" : "Hunt3d";
			UnityEngine.SceneManagement.SceneManager.LoadScene( sceneName );
		}
		public void OnCollection() {
			if( PlayerSettings.isSound ) {
				Sound.Instance.SoundPlay( SoundSettings.Instance.open );
			}

			UnityEngine.SceneManagement.SceneManager.LoadScene( "Collection" );
		}
		public void OnFrames() {
			if( PlayerSettings.isSound ) {
				Sound.Instance.SoundPlay( SoundSettings.Instance.open );
			}

			UnityEngine.SceneManagement.SceneManager.LoadScene( "Frames" );
		}
		//--------------------------------------------
		//=Callback
		void SettingsCallback( int value ) {
			// The theme is applied again whatever value the popup returns, so texts pick up any
			// language or theme change made there.
			SetTheme();
		}
	}
}
