/*
 * Passive UI half of the hunt scene: it passes creature sprite and visibility to the creature
 * spawner, writes the info and ball texts, switches throwing input on or off, and forwards the
 * home button to the presenter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hunt {
	public class View : MonoBehaviour, IView {

		[SerializeField] private Presenter presenterScript;

		[SerializeField] public EasyThrowing ETScript;
		[SerializeField] public CreateDinosaurs createDenScript;

		[SerializeField] private Text infoText;
		[SerializeField] private Text ballText;

		IPresenter presenter;

		public void InitCreature( Sprite spr ) {
			createDenScript.SetSprite( spr );
		}
		public void SetCreature( bool isOn ) {
			createDenScript.SetDinoActive( isOn );
		}

		//INIT=====================================================
		void Start() {
			presenter = presenterScript;

			// The presenter reference is assigned just above, so the throwing script receives a
			// set interface.
			ETScript.Init( presenter );

			Init();
		}
		void Init() {
		}
		void Done() {
		}
		//-------------------------------------------------------

		//View interface=======================================
		public void PrintInfo( string text ) {
			infoText.text = text;
		}
		public void PrintTotalBall( int value ) {
			ballText.text = value.ToString();

			// Positive counts show yellow and zero shows red; a negative value keeps whatever
			// colour was set before.
			if( value > 0 ) {
				ballText.color = Color.yellow;
			}

			if( value == 0 ) {
				ballText.color = Color.red;
			}
		}
		public void AllowTouch( bool isTouchable ) {
			ETScript.AllowTouch( isTouchable );
		}
		//-------------------------------------------------

		//Callback from UI========================================
		public void OnHome() {
			presenter.OnHome();
		}

		public void OnHunt() {
			Done();
		}
		//---------------------------------------------------------
	}
}
