/*
 * Fills the collection detail screen with the theme background and the creature's name,
 * description and sprite, loaded by its image name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace InfoCollection {
	public class InfoCollectionThemelizer : MonoBehaviour {

		[SerializeField] private Image background;

		//=
		[SerializeField] private Text nameText;
		[SerializeField] private Text descriptionText;
		[SerializeField] private Image creatureImage;

		public void Set( TargetsTranslation.Target creature ) {
			background.sprite = ThemesManager.instance.LoadBackground();

			nameText.text = creature.name;
			descriptionText.text = creature.description;
			creatureImage.sprite = ThemesManager.instance.LoadSprite( creature.image );
		}
	}
}
