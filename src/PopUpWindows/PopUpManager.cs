using UnityEngine;
using UnityEngine.Events;

namespace PopUpWindows {
	/// <summary>
	/// Opens one popup at a time from a prefab. Its buttons call back with -1 when dismissed, else
	/// with their choice; the caller closes it for a choice.
	/// </summary>
	public class PopUpManager : MonoBehaviour {

		public static PopUpManager Instance { get; private set; }

		private GameObject popUp;

		void Awake() {
			Instance = this;
			DontDestroyOnLoad( gameObject );
		}

		public void Show( GameObject prefab, PopUpAnimator.Direction direction, UnityAction<int> callback ) {
			Close();

			popUp = Instantiate( prefab );
			popUp.GetComponent<PopUpWindow>().Init( callback );
			popUp.SetActive( true );
		}

		public void Close() {
			if( popUp != null ) {
				Destroy( popUp );
				popUp = null;
			}
		}
	}
}
