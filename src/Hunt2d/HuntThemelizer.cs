/*
 * Sets the hunt background image to the current theme's background sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hunt2d
{
	public class HuntThemelizer : MonoBehaviour
	{
		[SerializeField]
		private Image background;

		public void Set()
		{
			background.sprite = ThemesManager.instance.LoadBackground();
		}
	}
}
