/*
 * Runs one creature's cycle in the hunt: a random off-stage wait, then a random on-stage time,
 * then a fresh random creature. Angles are fractions of a turn; GeneralAngle is the creature's
 * angle relative to the gyroscope heading and is passed each frame to RadarScript and
 * CreaturePresentation. SetActive(false) stops both timers and the radar pulse, so the cycle
 * freezes until it is turned back on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hunt2d
{
	public class CreatureEnvironmentScript : MonoBehaviour
	{
		[SerializeField]
		private GyroScript gyro;

		[SerializeField]
		private RadarScript radar;

		[SerializeField]
		private CreaturePresentation creature;

		[SerializeField]
		private float minOffStageTime;

		[SerializeField]
		private float maxOffStageTime;

		[SerializeField]
		private float minOnStageTime;

		[SerializeField]
		private float maxOnStageTime;

		private bool isCreatureOnStage = false;
		private bool isCreatureVisible = false;

		/// <summary>
		/// Fraction of a turn, fixed for each creature; the distance from 0.2 to 1 sets the radius
		/// on the radar and the height on screen.
		/// </summary>
		private float creatureAngle;
		private float creatureDistance;

		private float creatureOffStageTimer;
		private float creatureOnStageTimer;

		private bool isActive;

		public bool IsCreatureOnStage { get { return isCreatureOnStage; } }

		public float GeneralAngle { get { return AbsoluteNormalize(creatureAngle, gyro.Angle); } }

		public float CreatureDistance { get { return creatureDistance; } }

		public void SetActive(bool value)
		{
			isActive = value;
			radar.SetActive(isActive);
		}

		private void Start()
		{
			InitCreature();
			isActive = true;
			radar.SetActive(true);
		}

		private void InitCreature()
		{
			// The chosen index selects both the creature and its image in the theme targets.
			PlayerSettings.activeCreature = Random.Range(0, PlayerSettings.collection.Length);
			creatureOffStageTimer = Random.Range(minOffStageTime, maxOffStageTime);
			creatureOnStageTimer = Random.Range(minOnStageTime, maxOnStageTime);
			creatureAngle = Random.Range(0f, 1f);
			creatureDistance = Random.Range(0.2f, 1f);
			isCreatureOnStage = false;
			isCreatureVisible = false;

			string imageName = ThemesManager.instance.TranslationTargets.targets[PlayerSettings.activeCreature].image;
			creature.Init(imageName);
		}
		
		private void Update()
		{
			if (isActive)
			{
				if (!isCreatureOnStage)
				{
					creatureOffStageTimer -= Time.deltaTime;
					if (creatureOffStageTimer < 0f)
					{
						float angle = GeneralAngle;
						radar.SetPoint(angle, creatureDistance);
						radar.ShowPoint(true);
						isCreatureOnStage = true;
					}
				}
				else
				{
					float angle = GeneralAngle;
					radar.SetPoint(angle, creatureDistance);
					// The creature is drawn only within 0.2 of a turn either side of straight
					// ahead; for example, 0.9 shows it and 0.5 hides it. The flag keeps Show from
					// being called every frame.
					if (angle < 0.2f || angle > 0.8f)
					{
						creature.SetPosition(angle, creatureDistance);
						if (!isCreatureVisible)
						{
							creature.Show(true);
							isCreatureVisible = true;
						}
					}
					else
					{
						if (isCreatureVisible)
						{
							creature.Show(false);
							isCreatureVisible = false;
						}
					}
					// The on-stage timer runs whether or not the creature is in view.
					creatureOnStageTimer -= Time.deltaTime;
					if (creatureOnStageTimer < 0f)
					{
						radar.ShowPoint(false);
						creature.Show(false);
						// Reinitializing clears both flags, so the next creature starts off stage
						// with a new wait.
						InitCreature();
					}
				}
			}
		}

		/// <summary>
		/// Wraps the difference of two turn fractions upward by one turn when it is negative; for
		/// example, 0.1 - 0.3 = -0.2 becomes 0.8.
		/// </summary>
		private float AbsoluteNormalize(float p1, float p2)
		{
			float result = p1 - p2;
			if (result < 0)
			{
				result += 1;
			}

			return result;
		}
	}
}
