/*
 * One kept AudioSource plays one clip at a time, and each SoundPlay swaps the clip before playing
 * it.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

	public static Sound Instance { get; private set; }

	private AudioSource source;

	void Awake() {
		Instance = this;
		source = gameObject.AddComponent<AudioSource>();
		DontDestroyOnLoad( gameObject );
	}

	public void SoundPlay( AudioClip clip ) {
		source.clip = clip;
		source.Play();
	}
}
