/*
 * Serializable, so name, yOffset and spawnChance can be set in the Inspector.
 */
using System;


[Serializable]
public struct platformPrefabInfo
{
	public string name;
	public float yOffset, spawnChance;
}
