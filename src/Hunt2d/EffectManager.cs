/*
 * Plays a random catch effect for effectTotalTime seconds, counted in Update, then removes it and
 * calls the callback given to Play.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Hunt2d
{
	public class EffectManager : MonoBehaviour
	{
		[SerializeField]
		private CatchEttectsControl catchEttectsControl;

		[SerializeField]
		private float effectTotalTime;

		private UnityAction doneCallback;
		
		private float animationTime;
		private bool isAnimating = false;

		private void Update()
		{
			if (isAnimating)
			{
				animationTime += Time.deltaTime;
				if (animationTime > effectTotalTime)
				{
					Done();
				}
			}
		}

		private void Done()
		{
			catchEttectsControl.destroy();
			isAnimating = false;
			// isAnimating is cleared before the callback runs, so Done fires once for each Play.
			doneCallback();
		}

		public void Play(UnityAction doneCallback)
		{
			this.doneCallback = doneCallback;
			catchEttectsControl.showRandEffect();
			animationTime = 0f;
			isAnimating = true;
		}
	}
}
