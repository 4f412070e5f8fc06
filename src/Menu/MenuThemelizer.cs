/*
 * Writes the translated logo and button captions and the theme background onto the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Menu {
	public class MenuThemelizer : MonoBehaviour {

		[SerializeField] private Text logo;
		[SerializeField] private Text hunt;
		[SerializeField] private Text collection;
		[SerializeField] private Text frames;

		[SerializeField] private Image background;

		public void Set() {
			logo.text = ThemesManager.instance.TranslationMenu.logo;
			hunt.text = ThemesManager.instance.TranslationMenu.hunt;
			collection.text = ThemesManager.instance.TranslationMenu.collection;
			frames.text = ThemesManager.instance.TranslationMenu.frames;

			background.sprite = ThemesManager.instance.LoadBackground();
		}
	}
}
