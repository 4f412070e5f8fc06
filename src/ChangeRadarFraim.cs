/*
 * Pulses this object's scale from 7 to 9 at 2 units per second, so one cycle lasts about a second,
 * and beeps at each restart when sound is on.
 */
using UnityEngine;

public class ChangeRadarFraim : MonoBehaviour {
	[SerializeField]
	private RectTransform frameRT;

	private float frameScale;

	void Start () {
		frameScale = 7.0f;
	}
	
	void Update () {
		frameScale += Time.deltaTime * 2;
		if (frameScale > 9.0f)
		{
			frameScale = 7.0f;
			if(PlayerSettings.isSound)
			{
				Sound.Instance.SoundPlay(SoundSettings.Instance.beep);
			}
		}
		transform.localScale = new Vector3(frameScale, frameScale, frameScale);
	}
}
