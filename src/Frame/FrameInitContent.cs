using UnityEngine;

namespace Frame
{
   /// <summary>
   /// Makes the frame items from one inactive template under the content parent.
   /// </summary>
   public class FrameInitContent : MonoBehaviour
   {
      [SerializeField]
      private GameObject itemTemplate;
      [SerializeField]
      private Transform content;

      public FrameCommonObject getFrame(int index)
      {
         GameObject item = Instantiate(itemTemplate, content);
         item.name = "Frame" + index;
         item.SetActive(true);
         return item.GetComponent<FrameCommonObject>();
      }
   }
}
