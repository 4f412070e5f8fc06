/*
 * Runs the hunt scene: Start plays the first back-facing webcam if a manager is found, shows the
 * ball count and schedules a creature, and Update then alternates an off-stage countdown that
 * shows the chosen creature with an on-stage countdown that hides it and rolls a new one. Throwing
 * spends a ball saved to PlayerSettings. With no balls left, the camera stops, touch is disabled
 * and a popup offers an ad, whose completion grants balls and resumes camera and touch. A catch
 * records the creature in the collection arrays and plays an effect, and only the effect's
 * callback loads the Info scene.
 */
using UnityEngine;

namespace Hunt {
	public class Presenter : MonoBehaviour, IPresenter {

		//views ==================================================
		[SerializeField] private View viewScript;

		[SerializeField] private Hunt2d.EffectManager effectManager;
		//=========================================================

		//hunt settings
		[SerializeField] private float minOffStageTime;
		[SerializeField] private float maxOffStageTime;
		[SerializeField] private float minOnStageTime;
		[SerializeField] private float maxOnStageTime;

		bool isCreatureOnStage;
		float creatureOffStageTimer;
		float creatureOnStageTimer;
		int creatureIndex;

		//webcam
		[SerializeField] private GameObject webCamObj;
		private WebCamera.WebCamManager webCamManager;
		private int currentWebCamIndex;
		private bool isCameraDone;

		IView viewer;

		//INIT===================================================
		void Start() {
			InitWebCamera();

			viewer = viewScript;
			viewer.PrintTotalBall( PlayerSettings.totalBall );
			viewer.PrintInfo( "Keep search..." );
			viewer.AllowTouch( true );

			InitCreature();
		}
		void InitWebCamera() {
			GameObject webCamSys = GameObject.Find( "WebCamSystem" );
			if( webCamSys != null ) {
				webCamManager = webCamSys.GetComponent<WebCamera.WebCamManager>();
			}
			// With no manager or no back-facing camera the index is -1 and the camera counts as
			// ready at once, so OnHome and LoadInfoScene skip UnLink, and the ball popup skips
			// Stop and Play.
			if( webCamManager == null ) {
				currentWebCamIndex = -1;
				isCameraDone = true;
				return;
			}

			if( !webCamManager.IndexBackFacingDevice.Length.Equals( 0 ) ) {

				currentWebCamIndex = webCamManager.IndexBackFacingDevice[0];
				webCamManager.Link( webCamObj, CameraDoneCallback );
				webCamManager.Play( currentWebCamIndex );
			} else {
				currentWebCamIndex = -1;

				isCameraDone = true;
			}
		}
		void InitCreature() {
			// The int overload excludes the upper bound, so with a collection length of 10 the
			// index falls in 0 to 9; it is then used to index the theme's targets in Update.
			creatureIndex = Random.Range( 0, PlayerSettings.collection.Length );
			// The float overload includes both ends, so with 2 and 5 the creature waits between 2
			// and 5 seconds before it appears.
			creatureOffStageTimer = Random.Range( minOffStageTime, maxOffStageTime );
			creatureOnStageTimer = Random.Range( minOnStageTime, maxOnStageTime );
			isCreatureOnStage = false;
		}
		//--------------------------------------------------------

		void Update() {
			if( !isCreatureOnStage ) {
				creatureOffStageTimer -= Time.deltaTime;
				// This fires once per cycle because isCreatureOnStage flips in the same branch,
				// moving later frames to the on-stage countdown.
				if( creatureOffStageTimer < 0 ) {

					string sprName = ThemesManager.instance.TranslationTargets.targets[creatureIndex].image;
					Sprite spr = ThemesManager.instance.LoadSprite( sprName );
					viewer.InitCreature( spr );
					viewer.SetCreature( true );

					isCreatureOnStage = true;
				}
			} else { //if stage is onSatage, hilde if onStage time is ended.
				creatureOnStageTimer -= Time.deltaTime;

				if( creatureOnStageTimer < 0 ) {
					viewer.SetCreature( false );

					// Rerolling here picks a new creature and new wait times, so each appearance
					// can differ from the last.
					InitCreature();
				}
			}
		}

		//Screen callback from views============================
		public void OnHome() {
			//sound
			if( PlayerSettings.isSound ) {
				Sound.Instance.SoundPlay( SoundSettings.Instance.open );
			}

			// Until CameraDoneCallback has run, a home tap plays the sound but does not leave the
			// scene.
			if( isCameraDone ) {
				if( !currentWebCamIndex.Equals( -1 ) ) {
					webCamManager.UnLink();
				}

				UnityEngine.SceneManagement.SceneManager.LoadScene( "Menu" );
			}
		}
		/// <summary>
		/// Returns true when a ball was spent, false when none were left and the ad popup was
		/// opened instead.
		/// </summary>
		public bool OnHunt() {
			if( PlayerSettings.totalBall > 0 ) {

				//sound
				if( PlayerSettings.isSound ) {
					Sound.Instance.SoundPlay( SoundSettings.Instance.open );
				}

				PlayerSettings.totalBall--;
				PlayerSettings.SavePref();

				viewer.PrintTotalBall( PlayerSettings.totalBall );
				return true;
			} else {
				//SOUND
				if( PlayerSettings.isSound ) {
					Sound.Instance.SoundPlay( SoundSettings.Instance.close );
				}

				if( !currentWebCamIndex.Equals( -1 ) ) {
					// The camera stays stopped while the popup is up; AdsWached plays it again.
					webCamManager.Stop();
				}
				viewer.AllowTouch( false );

				PopUpWindows.PopUpManager.Instance.Show
					( WindowSettings.Instance.BallGetPref, PopUpWindows.PopUpAnimator.Direction.FromUp, BallGetCallback );
				return false;
			}
		}
		//------------------------------------------------------

		public void CreatureCatched() {
			// activeCreature is what the Info scene reads to pick which creature to show.
			PlayerSettings.activeCreature = creatureIndex;
			PutCreatureToCollection( PlayerSettings.activeCreature );

			// The scene change waits for the effect; LoadInfoScene is passed as its callback.
			effectManager.Play( LoadInfoScene );

			//sound
			if( PlayerSettings.isSound ) {
				Sound.Instance.SoundPlay( SoundSettings.Instance.catch_ );
			}
		}
		private void LoadInfoScene() {
			viewer.SetCreature( false );

			// Unlike OnHome, this loads Info even before the camera reports ready, only skipping
			// UnLink.
			if( isCameraDone && !currentWebCamIndex.Equals( -1 ) ) {
				webCamManager.UnLink();
			}

			UnityEngine.SceneManagement.SceneManager.LoadScene( "Info" );
		}

		//======================================================
		//Callback
		private void CameraDoneCallback() {
			isCameraDone = true;
		}
		//try to get other ball
		private void BallGetCallback( int value ) {
			// Any value other than -1 closes the offer popup and shows an ad.
			if( !value.Equals( -1 ) ) {

				PopUpWindows.PopUpManager.Instance.Close();

				AdsSystem ads = new AdsSystem();
				ads.Show( AdsWached );
			}
		}
		//after ads
		private void AdsWached( bool isDone ) {
			// Balls are granted only for a finished ad, but camera and touch are restored either
			// way.
			if( isDone ) {

				PopUpWindows.PopUpManager.Instance.Show
					( WindowSettings.Instance.BallGotPref, PopUpWindows.PopUpAnimator.Direction.FromUp, BallGotCallback );

				PlayerSettings.totalBall += GameConfig.Instance.AdsBall;
				PlayerSettings.SavePref();
				viewer.PrintTotalBall( PlayerSettings.totalBall );
			}

			if( !currentWebCamIndex.Equals( -1 ) ) {
				webCamManager.Play( currentWebCamIndex );
			}
			viewer.AllowTouch( true );
		}
		//ok click after ball reward
		private void BallGotCallback( int value ) {
			if( !value.Equals( -1 ) ) {
				PopUpWindows.PopUpManager.Instance.Close();
			}
		}
		//--------------------------------------------------------

		private void PutCreatureToCollection( int creatureIndex ) {
			// Collection slots hold creature indexes with -1 marking a free slot; with collection
			// [3, -1, ...], catching 3 raises catched[0], while catching 5 writes 5 into slot 1
			// with a count of 1. With no match and no free slot nothing changes, yet the prefs are
			// still saved.
			int max = ThemesManager.instance.TotalTargets;
			for( int i = 0; i < max; i++ ) {
				if( PlayerSettings.collection[i].Equals( creatureIndex ) ) {
					PlayerSettings.catched[i]++;
					break;
				} else if( PlayerSettings.collection[i].Equals( -1 ) ) {

					PlayerSettings.collection[i] = creatureIndex;
					PlayerSettings.catched[i] = 1;
					break;
				}
			}

			PlayerSettings.SavePref();
		}
	}
}
