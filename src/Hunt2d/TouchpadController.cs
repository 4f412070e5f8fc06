/*
 * Turns pointer events on the touchpad rect into positions scaled by its size and forwards down,
 * up and drag to the callbacks set by Init. Events that arrive before Init still update
 * lastPosition but call nothing. Drag reports are thinned to moves of more than 0.025 since the
 * last reported point.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Hunt2d
{
	public class TouchpadController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
	{
		[SerializeField]
		private RectTransform touchpadRT;

		private UnityAction<Vector2> onDownCallback;
		private UnityAction<Vector2> onUpCallback;
		private UnityAction<Vector2> onDragCallback;
		private bool isInited;

		private Vector2 lastPosition = Vector2.zero;
		
		public void Init(UnityAction<Vector2> onDownCallback, UnityAction<Vector2> onUpCallback, UnityAction<Vector2> onDragCallback)
		{
			this.onDownCallback = onDownCallback;
			this.onUpCallback = onUpCallback;
			this.onDragCallback = onDragCallback;
			
			isInited = true;
		}

		private Vector2 ConvertNormalizePosition(PointerEventData eventData)
		{
			Vector2 pos;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(touchpadRT, eventData.position, eventData.pressEventCamera, out pos);
			// The local point is divided by the rect size. With a centered pivot, the pad spans
			// -0.5 to 0.5 on each axis, so a point 60 px right of center on a 200 px wide pad
			// gives x 0.3.
			float x = pos.x / (touchpadRT.rect.width);
			float y = pos.y / (touchpadRT.rect.height);
			Vector2 posNorm = new Vector2(x, y);
			return posNorm;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			Vector2 posNorm = ConvertNormalizePosition(eventData);

			lastPosition = posNorm;
			if (isInited)
			{
				onDownCallback.Invoke(posNorm);
			}
		}
		
		public void OnPointerUp(PointerEventData eventData)
		{
			Vector2 posNorm = ConvertNormalizePosition(eventData);
			
			lastPosition = Vector2.zero;
			if (isInited)
			{
				onUpCallback.Invoke(posNorm);
			}
		}

		public void OnDrag(PointerEventData eventData)
		{
			Vector2 posNorm = ConvertNormalizePosition(eventData);

			// Smaller moves are dropped and lastPosition stays put, so a slow drag still reports
			// once its distance from the last report passes the threshold.
			if (Vector2.Distance(posNorm, lastPosition) > 0.025f)
			{
				lastPosition = posNorm;
				if (isInited)
				{
					onDragCallback.Invoke(posNorm);
				}
			}
		}
	}
}
