/*
 * Draws the radar. The sector sweeps all the time, and while a creature point is shown and the
 * radar is active, the frame pulses from scale 1 to 1.5 and beeps at each restart. SetPoint places
 * the point from a turn fraction and a distance.
 */
using UnityEngine;

namespace Hunt2d
{
	public class RadarScript : MonoBehaviour
	{
		[SerializeField]
		private RectTransform sectorRT;

		[SerializeField]
		private GameObject pointObj;

		[SerializeField]
		private RectTransform pointRT;

		[SerializeField]
		private RectTransform frameRT;

		private bool isActive;

		private bool isVisual;
		private float frameScale;

		private void Start()
		{
			isActive = true;
			isVisual = false;
			frameScale = 1.0f;
		}
		
		private void Update()
		{
			if (isActive && isVisual)
			{
				// At 0.5 per second, one pulse lasts about a second.
				frameScale += Time.deltaTime * 0.5f;
				if (frameScale > 1.5f)
				{
					frameScale = 1.0f;
					if(PlayerSettings.isSound)
					{
						Sound.Instance.SoundPlay(SoundSettings.Instance.beep);
					}
				}
				frameRT.localScale = new Vector3(frameScale, frameScale, frameScale);
			}
			// The sweep keeps turning at 25 degrees a second even when the radar is inactive.
			sectorRT.Rotate(Vector3.forward, Time.deltaTime * 25);
		}

		public void SetActive(bool value)
		{
			isActive = value;
		}

		public void ShowPoint(bool isVisual)
		{
			this.isVisual = isVisual;
			pointObj.SetActive (isVisual);

			if(!isVisual)
			{
				// Hiding the point resets the pulse so the next one starts at scale 1.
				frameScale = 1.0f;
				frameRT.localScale = new Vector3(frameScale, frameScale, frameScale);
			}
		}

		public void SetPoint(float angle, float distance)
		{
			// Angle 0 points up and 0.25 points right, since sine gives X and cosine gives Y;
			// distance 0.5 at 0.25 puts the point half the sector height to the right.
			float correctAngle = Mathf.PI * 2 * angle;
			float X = distance * Mathf.Sin(correctAngle);
			float Y = distance * Mathf.Cos(correctAngle);
			float scale = sectorRT.rect.height;
			Vector2 pos = new Vector2(X * scale, Y * scale);
			pointRT.anchoredPosition = pos;
		}
	}
}
