/*
 * Keeps five GameObject prefab fields on an object that survives scene loads; Instance points to
 * whichever copy ran Awake last.
 */
using UnityEngine;

/// <summary>
/// The popup prefabs that PopUpWindows.PopUpManager.Show opens.
/// </summary>
public class WindowSettings : MonoBehaviour {

	public static WindowSettings Instance { get; private set; }

	public GameObject FrameGetPref;
	public GameObject FrameNewPref;
	public GameObject BallGetPref;
	public GameObject BallGotPref;
	public GameObject SettingsPref;

	void Awake() {
		Instance = this;
		DontDestroyOnLoad( gameObject );
	}
}
