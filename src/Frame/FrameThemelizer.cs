/*
 * Fills the frame screen's two labels and background from the current theme's translation and
 * background sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Frame
{
   public class FrameThemelizer : MonoBehaviour
   {
      [SerializeField]
      private Text frames;
      [SerializeField]
      private Text hunt;
      [SerializeField]
      private Image background;

      public void Set()
      {
         frames.text = ThemesManager.instance.TranslationMenu.frames;
         hunt.text = ThemesManager.instance.TranslationMenu.hunt;

         background.sprite = ThemesManager.instance.LoadBackground();
      }
   }
}
