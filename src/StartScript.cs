using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// First scene: sets up the configured theme, loads the saved progress and its language, then
/// opens the menu.
/// </summary>
public class StartScript : MonoBehaviour {

	void Start() {
		ThemesManager.instance.SetUpTheme( GameConfig.Instance.Theme );
		PlayerSettings.LoadPref();

		List<string> codeList = ThemesManager.instance.GetAllLanguageCodes;
		ThemesManager.instance.SetUpLanguage( codeList[PlayerSettings.language] );

		UnityEngine.SceneManagement.SceneManager.LoadScene( "Menu" );
	}
}
