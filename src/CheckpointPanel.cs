using UnityEngine;

/// <summary>
/// The panel that drops in at a checkpoint; what is new shows once it has arrived.
/// </summary>
public class CheckpointPanel : MonoBehaviour {
	public GameObject newStuff;

	void DisplayNewStuff () {
		newStuff.SetActive (true);
	}
}
