using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Loads the current theme from Resources/Themes/NAME: its background, one sprite a target in
/// Targets/, and a folder of translations a language in Translations/.
/// </summary>
public class ThemesManager : MonoBehaviour {

	public static ThemesManager instance;

	private string theme;

	public MenuTranslation TranslationMenu { get; private set; }
	public TargetsTranslation TranslationTargets { get; private set; }

	public int TotalTargets { get { return TranslationTargets.targets.Length; } }

	public List<string> GetAllLanguageCodes {
		get {
			DirectoryInfo translations = new DirectoryInfo( Application.dataPath + "/Resources/Themes/" + theme + "/Translations/" );
			return translations.GetDirectories().Select( folder => folder.Name ).OrderBy( name => name ).ToList();
		}
	}

	void Awake() {
		instance = this;
		DontDestroyOnLoad( gameObject );
	}

	/// <summary>
	/// Starts in the theme's first language, so TotalTargets is known before a language is chosen.
	/// </summary>
	public void SetUpTheme( string name ) {
		theme = name;
		SetUpLanguage( GetAllLanguageCodes[0] );
	}

	public void SetUpLanguage( string code ) {
		TranslationMenu = LoadTranslation<MenuTranslation>( code + "/Menu" );
		TranslationTargets = LoadTranslation<TargetsTranslation>( code + "/Targets" );
	}

	T LoadTranslation<T>( string name ) {
		TextAsset text = Resources.Load<TextAsset>( "Themes/" + theme + "/Translations/" + name );
		return JsonUtility.FromJson<T>( text.text );
	}

	public Sprite LoadBackground() {
		return Resources.Load<Sprite>( "Themes/" + theme + "/Background" );
	}

	public Sprite LoadSprite( string image ) {
		return Resources.Load<Sprite>( "Themes/" + theme + "/Targets/" + image );
	}
}

[System.Serializable]
public class MenuTranslation {
	public string logo;
	public string hunt;
	public string collection;
	public string frames;
	public string photo;
	public string make_photo;
	public string shareMessage;
}

[System.Serializable]
public class TargetsTranslation {
	public Target[] targets;

	[System.Serializable]
	public class Target {
		public string name;
		public string description;
		public string image;
	}
}
