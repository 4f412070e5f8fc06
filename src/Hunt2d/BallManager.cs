/*
 * Animates the hunt ball in a UI canvas: it pulses the ball's scale while selected and flies it to
 * a point given as an angle and distance. It also shows a count label. Callers start a flight with
 * BallLerp, and Update moves the ball, then calls the stored callback when the flight ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using PopUpWindows;
using GameAnalyticsSDK;

namespace Hunt2d
{
   public class BallManager : MonoBehaviour
   {
      [SerializeField]
      private GameObject ballObj;
      [SerializeField]
      private RectTransform ballRT;
      [SerializeField]
      private GameObject countObj;
      [SerializeField]
      private Text countText;
      [SerializeField]
      private RectTransform canvasRT;
      [SerializeField]
      private AnimationCurve pulseCurve;

      private UnityAction ballDoneCallback;

      private Vector2 startPos;
      private Vector2 targetPos;

      private bool isPulse;
      private bool isFlying;

      private float pulseTime;
      private float flyingTime;

      public bool IsPulse { get { return isPulse; } }
      public bool IsFlying { get { return isFlying; } }

      private void Start()
      {
         // The inspector position is kept so that deselecting can put the ball back.
         startPos = ballRT.anchoredPosition;
         targetPos = Vector2.zero;

         isPulse = false;
         isFlying = false;
         pulseTime = 0f;
         flyingTime = 0f;
      }

      public void SetTextActive(bool value)
      {
         countObj.SetActive(value);   
      }

      public void Print(int value)
      {
         countText.text = "X" + value.ToString();
         // Positive counts show yellow, while zero or negative counts show red, e.g. "X3" against
         // "X0".
         Color color = value > 0 ? Color.yellow : Color.red;
         countText.color = color;
      }

      public void SelectBall(bool isSelect)
      {
         isPulse = isSelect;

         if(isPulse)
            pulseTime = 0f;
         else
         {
            // Deselecting restores the ball's original position and its unit scale.
            ballRT.anchoredPosition = startPos;
            ballRT.localScale = Vector3.one;
            pulseTime = 0f;
         }
      }

      public void BallLerp(float angle, float distance, UnityAction doneCallback)
      {
         ballDoneCallback = doneCallback;
         targetPos = ConvertPoint(angle, distance);

         isFlying = true;
         flyingTime = 0f;
      }

      /// <summary>
      /// angle is a fraction of a full turn measured clockwise from up, and distance is a fraction
      /// of canvas height. For example, angle 0.25, distance 0.5 and height 1080 give (540, 0).
      /// </summary>
      private Vector2 ConvertPoint(float angle, float distance)
      {
         float rad = 2.0f * Mathf.PI * angle;

         float x = distance * Mathf.Sin(rad);
         float y = distance * Mathf.Cos(rad);

         float scale = canvasRT.rect.height;

         Vector2 pos = new Vector2(x * scale, y * scale);

         return pos;
      }
      
      private void Update()
      {
         if(isPulse)
         {
            pulseTime += Time.deltaTime;
            // The pulse curve is sampled over 0 to 1 and loops once a second.
            if(pulseTime >= 1f)
               pulseTime = 0f;

            float val = pulseCurve.Evaluate(pulseTime);
            ballRT.localScale = new Vector3(val, val, val);
         }

         if(isFlying)
         {
            // A speed factor of 3.5 makes a flight last about 0.29 seconds.
            flyingTime += Time.deltaTime*3.5f;
            if(flyingTime >= 1f)
            {
               // State is reset before the callback, so the callback may start a new flight with
               // BallLerp. The ball stays where the callback leaves it.
               isFlying = false;
               flyingTime = 0f;
               ballDoneCallback();
               return;
            }

            // Flights always start from the parent's origin, not from startPos, and they set
            // localPosition.
            Vector2 lerp = Vector2.Lerp(Vector2.zero, targetPos, flyingTime);
            ballRT.localPosition = lerp;
         }
      }
   }
}
