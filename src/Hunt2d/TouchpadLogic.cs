/*
 * Reads touchpad gestures as ball throws. Start registers with TouchpadController, a press near
 * the bottom center counts as touching the ball, and the release direction relative to that press
 * becomes a throw angle passed to the callback from Init.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Hunt2d
{
	public class TouchpadLogic : MonoBehaviour
	{
		[SerializeField]
		private TouchpadController touchpadController;

		private Vector2 pressDownPos;

		private UnityAction onBallTouch;
		private UnityAction<float> onThrow;
		private bool isInited;
		
		private void Start()
		{
			touchpadController.Init(OnPointerDown, OnPointerUp, OnDrag);
			pressDownPos = Vector2.zero;
		}

		public void Init(UnityAction onBallTouch, UnityAction<float> onThrow)
		{
			this.onBallTouch = onBallTouch;
			this.onThrow = onThrow;
			isInited = true;
		}

		private void OnPointerDown(Vector2 cursor)
		{
			// The ball zone is x within 0.15 of center and y below 0.3, in the pad's scaled units.
			if (isInited && cursor.x > -0.15f && cursor.x < 0.15f && cursor.y < 0.3f)
			{
				pressDownPos = cursor;
				onBallTouch();
			}
		}
		
		private void OnPointerUp(Vector2 cursor)
		{
			if (isInited)
			{
				float x = cursor.x - pressDownPos.x;
				float y = cursor.y - pressDownPos.y;
				// Atan2(x, y) measures clockwise from straight up, and dividing by pi gives a
				// value from -1 to 1.
				float resultRadian = Mathf.Atan2 (x, y) / Mathf.PI;
				// This maps the value to a fraction of a turn: a swipe up and right gives 0.125,
				// and a swipe up and left gives -0.25, which becomes 0.875.
				float resultAngle = resultRadian > 0? resultRadian / 2: 1 + resultRadian / 2;
				onThrow(resultAngle);
			}
		}

		private void OnDrag(Vector2 cursor)
		{
			if (isInited)
			{
			}
		}
	}
}
