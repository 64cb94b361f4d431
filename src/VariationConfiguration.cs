/*
 * Asset holding a Randomize flag and an Index for a choice.
 */
using UnityEngine;

[System.Serializable]
public class VariationConfiguration : ScriptableObject
{
    [Header("Random Choice")]
    public bool Randomize = false;
	public int Index = 0;
}
