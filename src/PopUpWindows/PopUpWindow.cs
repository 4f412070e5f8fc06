using UnityEngine;
using UnityEngine.Events;

namespace PopUpWindows {
	/// <summary>
	/// On every popup prefab; its buttons call OnButton with their value.
	/// </summary>
	public class PopUpWindow : MonoBehaviour {

		private UnityAction<int> callback;

		public void Init( UnityAction<int> callback ) {
			this.callback = callback;
		}

		public void OnButton( int value ) {
			// A dismissed popup closes itself, as the callers close it only for a choice.
			if( value.Equals( -1 ) ) {
				PopUpManager.Instance.Close();
			}
			callback( value );
		}
	}
}
