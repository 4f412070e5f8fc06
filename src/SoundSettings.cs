/*
 * Holds the four shared clips filled by Scenes.BuildStart, reached from any scene through
 * Instance.
 */
using UnityEngine;

public class SoundSettings : MonoBehaviour {

	public static SoundSettings Instance { get; private set; }

	public AudioClip open;
	public AudioClip close;
	public AudioClip beep;
	public AudioClip catch_;

	void Awake() {
		Instance = this;
		DontDestroyOnLoad( gameObject );
	}
}
