/*
 * Cycles the constant highlight colour around a hue wheel. counter advances speed units per second
 * and wraps at 1530, and each channel follows the same wave, shifted by 510.
 */
using UnityEngine;

public class SpectrumController : HighlightingController 
{
	private readonly int period = 1530;
	private float counter = 0f;
	public float speed = 200;

	protected override void AfterUpdate()
	{
		base.AfterUpdate();

		// Advancing color sets for object using constant highlighting effect
		int c = (int)counter;
		Color color = new Color(
			GetColorValue(1020, c),
			GetColorValue(0, c),
			GetColorValue(510, c),
			1.0f);
        ho.ConstantOnImmediate(color);
        counter += Time.deltaTime * speed;
        counter %= period;
	}

	/// <summary>
	/// The wave rises from 0 to 1 over x 0–254, stays at 1 up to 764, falls to 0 by 1019, and stays
	/// 0 after that. For example, counter 0 gives red 1 (x 510), green 0 and blue 0 (x 1020), which
	/// is pure red.
	/// </summary>
	private float GetColorValue(int offset, int x)
	{
		int period = this.period;
		int value = 0;
		x = (x - offset) % period; 
		// C# % keeps the sign of the dividend, so negative remainders are shifted back into
		// 0–1529.
		if (x < 0) x += period;
		if (x < 255) value = x;
		if (x >= 255 && x < 765) value = 255;
		if (x >= 765 && x < 1020) value = 1020 - x;
		return value / 255.0f;
	}

}
