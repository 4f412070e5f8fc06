/*
 * Runs the hunt scene. Start applies the theme, starts the back camera if one exists, wires the
 * touchpad and shows the ball count. Touching the ball spends one ball and readies it; the throw
 * angle from TouchpadLogic is then compared with the creature's angle. A hit stores the creature,
 * plays an effect and opens the Info scene, while a miss resumes the hunt. With no balls left, a
 * popup offers an ad that grants balls once it is watched.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Hunt2d
{
	public class HuntScript : MonoBehaviour
	{
		[SerializeField]
		private HuntThemelizer huntThemelizer;

		[SerializeField]
		private CreatureEnvironmentScript creatureEnvironment;

		[SerializeField]
		private TouchpadLogic touchpadLogic;

		[SerializeField]
		private BallManager ballManager;
		
		[SerializeField]
		private EffectManager effectManager;

		[SerializeField]
		private GameObject webCamObj;
		private WebCamera.WebCamManager webCamManager;

		[SerializeField]
		private GameObject debugObj;

		private int currentWebCamIndex;
		private bool isCameraDone = false;
		
		private void Start()
		{
			if (GameConfig.Instance.IsDebug)
			{
				debugObj.SetActive(true);
			}

			SetTheme();
			InitWebCamera();
			InitTouchpad();
			ballManager.Print(PlayerSettings.totalBall);
		}

		private void SetTheme()
		{
			huntThemelizer.Set();
		}

		private void InitWebCamera()
		{
			GameObject cam = GameObject.Find("WebCamSystem");
			if (cam != null)
				webCamManager = cam.GetComponent<WebCamera.WebCamManager>();

			// With no manager or no back-facing camera, the index is -1 and the camera counts as
			// done at once, so OnHome can still leave.
			if (webCamManager == null)
			{
				currentWebCamIndex = -1;
				isCameraDone = true;
				return;
			}
	
			// The first back-facing device is used, and isCameraDone then waits for the manager's
			// callback.
			if (!webCamManager.IndexBackFacingDevice.Length.Equals(0))
			{
				currentWebCamIndex = webCamManager.IndexBackFacingDevice[0];
				webCamManager.Link(webCamObj, CameraDoneCallback);
				webCamManager.Play(currentWebCamIndex);
			}
			else
			{
				currentWebCamIndex = -1;
				isCameraDone = true;
			}
		}

		private void InitTouchpad()
		{
			touchpadLogic.Init(OnBallTouch, OnThrow);
		}

		/// <summary>
		/// Slots fill from the front: a matching slot raises its catch count, and the first -1 slot
		/// takes a new creature with count 1. A full collection without a match changes nothing but
		/// is still saved.
		/// </summary>
		private void PutCreatureToCollection(int creatureIndex)
		{
			int total = ThemesManager.instance.TotalTargets;
			for (int i = 0; i < total; i++)
			{
				if (PlayerSettings.collection[i].Equals(creatureIndex))
				{
					PlayerSettings.catched[i]++;
					break;
				}
				if (PlayerSettings.collection[i].Equals(-1))
				{
					PlayerSettings.collection[i] = creatureIndex;
					PlayerSettings.catched[i] = 1;
					break;
				}
			}
			PlayerSettings.SavePref();
		}

		public void OnHome()
		{
			if (PlayerSettings.isSound)
			{
				Sound.Instance.SoundPlay(SoundSettings.Instance.open);
			}

			// Leaving waits until the camera reports done, so a tap before then does nothing.
			if (isCameraDone)
			{
				if(!currentWebCamIndex.Equals(-1))
				{
					webCamManager.UnLink();
				}
				SceneManager.LoadScene("Menu");
			}
		}

		private void CameraDoneCallback()
		{
			isCameraDone = true;
		}

		private void OnBallTouch()
		{
			// While IsPulse is set, touches are ignored; OnThrow requires it, so a ball must be
			// spent before it can be thrown.
			if (!ballManager.IsPulse)
			{
				if (PlayerSettings.totalBall > 0)
				{
					PlayerSettings.totalBall--;
					PlayerSettings.SavePref();
					ballManager.Print (PlayerSettings.totalBall);
					ballManager.SelectBall(true);
				} 
				else
				{
					if (PlayerSettings.isSound)
					{
						Sound.Instance.SoundPlay(SoundSettings.Instance.open);
					}
					PopUpWindows.PopUpManager.Instance.Show (WindowSettings.Instance.BallGetPref, PopUpWindows.PopUpAnimator.Direction.FromUp, BallGetCallback);
				}
			}
		}

		private void OnThrow(float angle)
		{
			if (ballManager.IsPulse && !ballManager.IsFlying)
			{
				// The creature freezes during the flight, so the angle compared below is the one
				// at the moment of release.
				creatureEnvironment.SetActive(false);
				ballManager.SetTextActive(false);

				float creatureAngle = creatureEnvironment.GeneralAngle;
				float deltaAngle = creatureAngle - angle;
				// 0.035 of a turn is about 12.6 degrees either side of the creature, also across
				// straight up, where the difference is nearly a whole turn. Only a creature on stage
				// can be caught.
				if (creatureEnvironment.IsCreatureOnStage && (Mathf.Abs(deltaAngle) < 0.035f || Mathf.Abs(deltaAngle) > 1f - 0.035f))
				{
					if(PlayerSettings.isSound)
					{
						Sound.Instance.SoundPlay(SoundSettings.Instance.beep);
					}
					ballManager.BallLerp(angle, 1f, CreatureCatched);
				}
				else
				{
					if(PlayerSettings.isSound)
					{
						Sound.Instance.SoundPlay(SoundSettings.Instance.close);
					}
					ballManager.BallLerp(angle, 1f, CreatureDismiss);
				}
			}
		}
		
		private void CreatureCatched()
		{
			PutCreatureToCollection(PlayerSettings.activeCreature);
			effectManager.Play(LoadInfoScene);
			if (PlayerSettings.isSound)
			{
				Sound.Instance.SoundPlay(SoundSettings.Instance.catch_);
			}
		}

		/// <summary>
		/// Info loads even before the camera reports done; unlinking happens only once it has.
		/// </summary>
		private void LoadInfoScene()
		{
			if (isCameraDone)
			{
				if(!currentWebCamIndex.Equals(-1))
				{
					webCamManager.UnLink();
				}
			}
			SceneManager.LoadScene("Info");
		}

		private void CreatureDismiss()
		{
			creatureEnvironment.SetActive(true);
			ballManager.SelectBall(false);
			ballManager.SetTextActive(true);
		}

		/// <summary>
		/// The popup's -1 value means no choice was made; any other value closes the popup and
		/// shows an ad.
		/// </summary>
		private void BallGetCallback(int value)
		{
			if (!value.Equals(-1))
			{
				PopUpWindows.PopUpManager.Instance.Close();
				AdsSystem adsController = new AdsSystem();
				adsController.Show(AdsWached);
			}
		}

		private void AdsWached(bool isDone)
		{
			if (isDone)
			{
				PopUpWindows.PopUpManager.Instance.Show (WindowSettings.Instance.BallGotPref, PopUpWindows.PopUpAnimator.Direction.FromUp, BallGotCallback);
				// The popup opens first, then the balls are added and the shown count is
				// refreshed.
				PlayerSettings.totalBall += GameConfig.Instance.AdsBall;
				PlayerSettings.SavePref();
				ballManager.Print (PlayerSettings.totalBall);
			}
		}

		private void BallGotCallback(int value)
		{
			if (!value.Equals(-1))
			{
				PopUpWindows.PopUpManager.Instance.Close();
			}
		}

		/// <summary>
		/// Public entry that books the current creature as caught without a throw.
		/// </summary>
		public void OnCatchTarget()
		{
			CreatureCatched ();
		}
	}
}
