/*
 * Holds one set of hue shift, saturation, value and alpha, either given directly (alpha 1 when
 * left out) or read from a material.
 */
using UnityEngine;

/// <summary>
/// The four shader floats that the HSV shifts drive.
/// </summary>
public class HSVMaterial
{
	public float hueShift;
	public float saturation;
	public float value;
	public float alpha;

	public HSVMaterial(float hueShift, float saturation, float value) : this(hueShift, saturation, value, 1) { }

	public HSVMaterial(float hueShift, float saturation, float value, float alpha)
	{
		this.hueShift = hueShift;
		this.saturation = saturation;
		this.value = value;
		this.alpha = alpha;
	}

	/// <summary>
	/// Reads the material's _HueShift, _Sat, _Val and _Alpha floats, in that order.
	/// </summary>
	public static HSVMaterial GetHSVMat(Material material)
	{
		return new HSVMaterial(material.GetFloat("_HueShift"), material.GetFloat("_Sat"), material.GetFloat("_Val"), material.GetFloat("_Alpha"));
	}
}
