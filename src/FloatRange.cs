/*
 * Serializable, Inspector-editable float interval that returns random values rounded to a chosen
 * number of decimals and clamped to a limiting range.
 */
using System;
using UnityEngine;

[Serializable]
public struct FloatRange
{

	public FloatRange(float minIn = 0.0f, float maxIn = 1.0f, float minRangeIn = 0.0f, float maxRangeIn = 1.0f, int precisionIn = 2)
	{
		Min = minIn;
		Max = maxIn;
		MinRange = minRangeIn;
		MaxRange = maxRangeIn;
		// Wraps out-of-table precision values, so 7 becomes 2 with the five-entry table.
		Precision = precisionIn % mPrecisionValues.Length;
	}

	public FloatRange(float minIn = 0.0f, float maxIn = 1.0f, int precisionIn = 2)
	{
		Min = minIn;
		Max = maxIn;
		// Without explicit limits, the clamp range equals the random range.
		MinRange = minIn;
		MaxRange = maxIn;
		Precision = precisionIn % mPrecisionValues.Length;
	}

	public float RandomInRange
	{
		get
		{
			return RoundNumber(UnityEngine.Random.Range(Min, Max));
		}
	}

	private float RoundNumber(float val)
	{
		// Example: 0.4567 at precision 2 becomes round(45.67) / 100 = 0.46, then is clamped to
		// MinRange..MaxRange.
		return (Mathf.Clamp(Mathf.Round(val * mPrecisionValues[Precision]) / mPrecisionValues[Precision], MinRange, MaxRange));
	}

	public float Min; // These are set public so they can be edited via the Inspector
	public float Max;
	[HideInInspector]
	public float MaxRange;	// Range limiting
	[HideInInspector]
	public float MinRange;
	[HideInInspector]
	public int Precision;	// Precision 0 = (1 = 10^0) = 1, 1 = (10 = 10^1) = 0.1, 2 = (100 = 10^2) = 0.01, 3 = (1000 = 10^3) = 0.001

	private static float[] mPrecisionValues = new float[] { 1.0f, 10.0f, 100.0f, 1000.0f, 10000.0f };
}
