/*
 * Displays the creature sprite over the camera view. Init loads its image from the theme, Show
 * toggles it, and SetPosition places it from a turn fraction and a distance; the creature starts
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hunt2d
{
	public class CreaturePresentation : MonoBehaviour
	{
		[SerializeField]
		private GameObject creatureObj;

		[SerializeField]
		private RectTransform creatureRT;

		[SerializeField]
		private Image creatureImage;

		[SerializeField]
		private RectTransform rectRT;

		private void Start()
		{
			creatureObj.SetActive(false);
		}

		public void Init(string name)
		{
			creatureImage.sprite = ThemesManager.instance.LoadSprite(name);
		}

		public void Show(bool isVisual)
		{
			creatureObj.SetActive(isVisual);
		}

		public void SetPosition(float angle, float distance)
		{
			// Angles above half a turn become negative, so 0.9 gives -0.1 and the creature sits
			// left of center rather than far right.
			float correctedAngle = angle;
			if (correctedAngle > 0.5f)
				correctedAngle -= 1;

			// At four rect widths per turn, -0.1 places the creature 0.4 rect widths left of the
			// anchor; distance 0 to 1 maps its height from 0.2 to 0.8 of the rect.
			float xSemiAxis = rectRT.rect.width * 4;
			float ySemiMinAxis = rectRT.rect.height * 0.2f;
			float ySemiMaxAxis = rectRT.rect.height * 0.8f;
			float x = xSemiAxis * correctedAngle;
			float y = (ySemiMaxAxis - ySemiMinAxis) * distance + ySemiMinAxis;
			Vector2 pos = new Vector2(x, y);
			creatureRT.anchoredPosition = pos;
		}
	}
}
