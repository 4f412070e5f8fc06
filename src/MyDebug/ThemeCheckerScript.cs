/*
 * Debug theme picker: it lists folder names under Resources/Themes beside the data path and spawns
 * a copy of the template button for each. Picking one sets the theme, clears and reloads the
 * player prefs, sets the language from the saved index and returns to the menu.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace MyDebug {
	public class ThemeCheckerScript : MonoBehaviour {

		[SerializeField] private GameObject originButton;
		[SerializeField] private RectTransform parentRT;

		//INIT
		void Start() {
			List<string> themeNames = GetThemeName();
			SpawnButton( themeNames );
		}
		//---

		List<string> GetThemeName() {
			List<string> names = new List<string>();

			// A missing folder leaves the list empty, so no buttons are spawned.
			string themePath = Application.dataPath + "/Resources/Themes/";
			DirectoryInfo directoryInfo = new DirectoryInfo( themePath );

			if( directoryInfo.Exists ) {
				DirectoryInfo[] directories = directoryInfo.GetDirectories();

				foreach( DirectoryInfo folder in directories ) {
					names.Add( folder.Name );
				}
			}
			return names;
		}

		void SpawnButton( List<string> themeNameList ) {
			foreach( string element in themeNameList ) {

				GameObject button = Instantiate( originButton, parentRT );

				Button themeButton = button.GetComponent<Button>();
				Text text = button.GetComponentInChildren<Text>();

				// Each iteration captures its own foreach variable, so every button passes its own
				// theme name.
				themeButton.onClick.AddListener( () => OnNewGame( element ) );
				text.text = element;

				button.name = element;
				button.SetActive( true );
			}
		}

		void SetLanguage() {
			List<string> codeList = ThemesManager.instance.GetAllLanguageCodes;
			// PlayerSettings.language is an index into the code list, so it must be below the
			// list's count.
			string code = codeList[PlayerSettings.language];
			ThemesManager.instance.SetUpLanguage( code );
		}

		//callback
		public void OnBack() {
			UnityEngine.SceneManagement.SceneManager.LoadScene( "Menu" );
		}

		void OnNewGame( string gameName ) {
			GameConfig.Instance.Theme = gameName;
			ThemesManager.instance.SetUpTheme( GameConfig.Instance.Theme );

			// Prefs are cleared and reloaded before SetLanguage, so the language index it reads is
			// the one after the reset.
			PlayerSettings.ClearPref();
			PlayerSettings.LoadPref();

			SetLanguage();

			UnityEngine.SceneManagement.SceneManager.LoadScene( "Menu" );
		}
	}
}
