using UnityEngine;

/// <summary>
/// The game's settings, read from Resources/GameConfig. The debug screens change is2d and Theme
/// while the game runs.
/// </summary>
public class GameConfig : MonoBehaviour {

	public static GameConfig Instance { get; private set; }

	public int TotalFrames;
	public int AdsBall;
	public bool IsDebug;
	public bool is2d;
	public string Theme;
	public GameInfo currentGameInfo;

	void Awake() {
		Instance = this;
		JsonUtility.FromJsonOverwrite( Resources.Load<TextAsset>( "GameConfig" ).text, this );
		DontDestroyOnLoad( gameObject );
	}
}

[System.Serializable]
public class GameInfo {
	public string storeLink;
}
