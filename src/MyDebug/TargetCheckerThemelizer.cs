/*
 * Shows one target's name, description and sprite, loaded by its image name, for the target
 * checker.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyDebug {
	public class TargetCheckerThemelizer : MonoBehaviour {

		[SerializeField] private Text nameText;
		[SerializeField] private Text descriptionText;
		[SerializeField] private Image creatureImage;

		public void Set( TargetsTranslation.Target creature ) {
			nameText.text = creature.name;
			descriptionText.text = creature.description;
			creatureImage.sprite = ThemesManager.instance.LoadSprite( creature.image );
		}
	}
}
