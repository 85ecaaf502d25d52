using UnityEngine;

/// <summary>
/// One item of the catalogue; its id is its index there.
/// </summary>
public class UnlockableItem {
	public int id;
	public string name;
	public string DisplayName;
	public GameObject associatedPrefab;
	public UnlockableType type;
}
