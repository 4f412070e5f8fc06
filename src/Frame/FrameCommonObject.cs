using UnityEngine;
using UnityEngine.UI;

namespace Frame
{
   /// <summary>
   /// The parts of one frame item that FrameScript switches.
   /// </summary>
   public class FrameCommonObject : MonoBehaviour
   {
      public GameObject backlightObj;
      public GameObject lockObj;
      public Text timeText;
      public GameObject checkmark;
      public Button button;
   }
}
