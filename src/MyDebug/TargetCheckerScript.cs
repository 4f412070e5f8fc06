/*
 * Debug browser over the theme's targets: it starts at index 0, shows one target at a time, and
 * shows its position as "n / total".
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyDebug {
	public class TargetCheckerScript : MonoBehaviour {

		[SerializeField] private Text infoText;
		[SerializeField] private TargetCheckerThemelizer targetCheckerThemelizer;

		private int totalTargets;
		private int currentIndex;

		//INIT
		void Start() {
			totalTargets = ThemesManager.instance.TotalTargets;
			currentIndex = 0;

			SetTarget( currentIndex );
			PrintTargetIndex();
		}
		//---

		void SetTarget( int index ) {
			TargetsTranslation.Target target = ThemesManager.instance.TranslationTargets.targets[index];

			targetCheckerThemelizer.Set( target );
		}

		void PrintTargetIndex() {
			string txt = ( currentIndex + 1 ).ToString() + " / " + totalTargets.ToString();
			infoText.text = txt;
		}

		//callback
		public void OnBack() {
			UnityEngine.SceneManagement.SceneManager.LoadScene( "Menu" );
		}
		public void OnPrevious() {
			// Previous and Next clamp the index to 0 through totalTargets - 1, so with 5 targets
			// the view stops at "1 / 5" and "5 / 5".
			if( currentIndex > 0 ) {
				currentIndex--;
				SetTarget( currentIndex );
				PrintTargetIndex();
			}
		}
		public void OnNext() {
			if( currentIndex < totalTargets - 1 ) {
				currentIndex++;
				SetTarget( currentIndex );
				PrintTargetIndex();
			}
		}
	}
}
