/*
 * Tracks the device heading as a fraction of a turn.
 */
using UnityEngine;

namespace Hunt2d
{
	public class GyroScript : MonoBehaviour
	{
		private Gyroscope gyroscope;
		private float angle;

		public float Angle { get { return angle; } }

		private void Start()
		{
			if (SystemInfo.supportsGyroscope)
			{
				gyroscope = Input.gyro;
				gyroscope.enabled = true;
			}
			angle = 0;
		}

		private void Update()
		{
			if (SystemInfo.supportsGyroscope)
			{
				// The 90 degree turn about x is applied on top of the gyroscope attitude, and the
				// z angle divided by 360 gives Angle from 0 up to 1. Without a gyroscope, Angle
				// stays 0.
				gameObject.transform.rotation = gyroscope.attitude * Quaternion.Euler(90, 0, 0);
				angle = gameObject.transform.rotation.eulerAngles.z / 360.0f;
			}
		}
	}
}
