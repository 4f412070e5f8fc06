/*
 * Fills the Info screen: the two labels from the menu translation, the theme background, and the
 * creature's name, description and sprite, loaded by its image name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Info {
	public class InfoThemelizer : MonoBehaviour {
		//labels
		[SerializeField] private Text photo;
		[SerializeField] private Text make_photo;

		[SerializeField] private Image background;

		//=
		[SerializeField] private Text nameText;
		[SerializeField] private Text descriptionText;
		[SerializeField] private Image creatureImage;

		public void Set( TargetsTranslation.Target creature ) {
			photo.text = ThemesManager.instance.TranslationMenu.photo;
			make_photo.text = ThemesManager.instance.TranslationMenu.make_photo;

			background.sprite = ThemesManager.instance.LoadBackground();

			nameText.text = creature.name;
			descriptionText.text = creature.description;
			creatureImage.sprite = ThemesManager.instance.LoadSprite( creature.image );
		}
	}
}
