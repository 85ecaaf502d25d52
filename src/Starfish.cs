using UnityEngine;

/// <summary>
/// A collectible worth some starfish; a pearl also counts as a pearl.
/// </summary>
public class Starfish : MonoBehaviour {
	public CollectibleType type;
	public int worth = 1;

	public void TriggerCollect () {
		GameStateControl gsc = FindObjectOfType<GameStateControl> ();
		gsc.starfishCount += worth;
		if (type == CollectibleType.pearl)
			gsc.numberOfPearls++;
		gsc.score.UpdateStarfishCount (true);
		Destroy (gameObject);
	}
}
