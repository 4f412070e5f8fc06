/*
 * Shows one randomly chosen effect prefab at a time, cloned at the prefab's own position and
 * rotation, and turns cameraObj on with it; destroy hides cameraObj and removes the current clone.
 */
using UnityEngine;

public class CatchEttectsControl : MonoBehaviour {
	public GameObject cameraObj;
	public GameObject[] AllEffect;
	private GameObject effectObject;
	private CatchEttectsControl cs;

	public void showRandEffect()
	{
		int randomIndex = Random.Range (0, AllEffect.Length);
		// Removing the previous clone first keeps at most one effect alive.
		destroy ();
		effectObject = Instantiate (AllEffect[randomIndex], AllEffect[randomIndex].transform.position, AllEffect[randomIndex].transform.rotation);
		cameraObj.SetActive (true);
	}
	public void destroy()
	{
		cameraObj.SetActive (false);
		if (effectObject != null) {
			Destroy (effectObject);
		}
	}
}
