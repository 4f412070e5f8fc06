using System;
using UnityEngine;

/// <summary>
/// The player's progress and options, kept in PlayerPrefs between runs.
/// </summary>
public static class PlayerSettings {

	public static bool isSound;
	public static int totalBall;
	// collection[i] is a target index, or -1 for a free slot; catched[i] counts its catches.
	public static int[] collection;
	public static int[] catched;
	public static int activeCreature;
	public static int activeFrame;
	public static bool[] isOpenFrames;
	public static DateTime[] countdownDT;
	public static int language;

	public static void SavePref() {
		PlayerPrefs.SetInt( "isSound", isSound ? 1 : 0 );
		PlayerPrefs.SetInt( "totalBall", totalBall );
		PlayerPrefs.SetString( "collection", string.Join( ",", collection ) );
		PlayerPrefs.SetString( "catched", string.Join( ",", catched ) );
		PlayerPrefs.SetInt( "activeCreature", activeCreature );
		PlayerPrefs.SetInt( "activeFrame", activeFrame );
		PlayerPrefs.SetString( "isOpenFrames", string.Join( ",", isOpenFrames ) );
		PlayerPrefs.SetString( "countdownDT", string.Join( ",", Array.ConvertAll( countdownDT, time => time.Ticks ) ) );
		PlayerPrefs.SetInt( "language", language );
	}

	/// <summary>
	/// The arrays are as long as the theme's targets and the config's frames, so the theme must
	/// be set up first.
	/// </summary>
	public static void LoadPref() {
		int totalTargets = ThemesManager.instance.TotalTargets;
		int totalFrames = GameConfig.Instance.TotalFrames;

		isSound = PlayerPrefs.GetInt( "isSound", 1 ) == 1;
		totalBall = PlayerPrefs.GetInt( "totalBall", 5 );
		collection = Array.ConvertAll( LoadArray( "collection", totalTargets, "-1" ), int.Parse );
		catched = Array.ConvertAll( LoadArray( "catched", totalTargets, "0" ), int.Parse );
		activeCreature = PlayerPrefs.GetInt( "activeCreature", -1 );
		activeFrame = PlayerPrefs.GetInt( "activeFrame", -1 );
		isOpenFrames = Array.ConvertAll( LoadArray( "isOpenFrames", totalFrames, "False" ), bool.Parse );
		countdownDT = Array.ConvertAll( LoadArray( "countdownDT", totalFrames, "0" ), ticks => new DateTime( long.Parse( ticks ) ) );
		language = PlayerPrefs.GetInt( "language", 0 );
	}

	public static void ClearPref() {
		PlayerPrefs.DeleteAll();
	}

	static string[] LoadArray( string key, int length, string defaultValue ) {
		string saved = PlayerPrefs.GetString( key, string.Empty );
		if( saved.Length > 0 ) {
			return saved.Split( ',' );
		}

		string[] values = new string[length];
		Array.Fill( values, defaultValue );
		return values;
	}
}
