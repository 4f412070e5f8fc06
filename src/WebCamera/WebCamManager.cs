using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace WebCamera {
	/// <summary>
	/// On the kept object "WebCamSystem": shows a device camera on the linked RawImage.
	/// </summary>
	public class WebCamManager : MonoBehaviour {

		private RawImage target;
		private WebCamTexture camTexture;
		private UnityAction doneCallback;

		public int[] IndexBackFacingDevice {
			get {
				List<int> indices = new List<int>();
				for( int i = 0; i < WebCamTexture.devices.Length; i++ ) {
					if( !WebCamTexture.devices[i].isFrontFacing ) {
						indices.Add( i );
					}
				}
				return indices.ToArray();
			}
		}

		void Awake() {
			DontDestroyOnLoad( gameObject );
		}

		void Update() {
			// The placeholder width of 16 grows once frames arrive; then the link is done.
			if( doneCallback != null && camTexture != null && camTexture.width > 16 ) {
				UnityAction done = doneCallback;
				doneCallback = null;
				done();
			}
		}

		public void Link( GameObject target, UnityAction doneCallback ) {
			this.target = target.GetComponent<RawImage>();
			this.doneCallback = doneCallback;
		}

		public void Play( int index ) {
			Stop();
			camTexture = new WebCamTexture( WebCamTexture.devices[index].name );
			target.texture = camTexture;
			camTexture.Play();
		}

		public void Stop() {
			if( camTexture != null ) {
				camTexture.Stop();
			}
		}

		public void UnLink() {
			Stop();
			target.texture = null;
			target = null;
			doneCallback = null;
		}
	}
}
