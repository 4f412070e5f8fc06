/*
 * Debug settings buttons: two close the popup and open a checker scene, and the third only sets
 * the 2D or 3D hunt flag that the menu and Info scenes read.
 */
using UnityEngine;

namespace MyDebug {
	public class SettingsDebugScript : MonoBehaviour {

		public void OnChooseGame() {
			PopUpWindows.PopUpManager.Instance.Close();
			UnityEngine.SceneManagement.SceneManager.LoadScene( "ThemeChecker" );
		}

		public void OnTargetChecker() {
			PopUpWindows.PopUpManager.Instance.Close();
			UnityEngine.SceneManagement.SceneManager.LoadScene( "TargetChecker" );
		}

		public void OnHunt( bool is2D ) {
			GameConfig.Instance.is2d = is2D;
		}

	}
}
