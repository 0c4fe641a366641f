/*
 * Recolours the materials of a set of particle systems through the shared HSV shift routine. Start
 * takes a per-renderer material for each system and immediately applies the optional start
 * overrides for hue, saturation and value. Callers can later tween every system's material toward
 * another material or HSV value.
 */
using UnityEngine;

public class HSVParticleColourController : HSVMatControllerBase {

	public ParticleSystem[] particleSystems;
	Material[] particleMaterials;
	public bool useStart_Hue;
	public float newStart_Hue;
	public bool useStart_Saturation;
	public float newStart_Saturation = 1;
	public bool useStart_Value;
	public float newStart_Value = 1;
	
	void Start () {
		particleMaterials = new Material[particleSystems.Length];
		for ( int a = 0; a < particleSystems.Length; a++ ) {
			particleMaterials[a] = particleSystems[a].renderer.material;
			HSVMaterial currentHSV = HSVMaterial.GetHSVMat(particleMaterials[a]);
			// A zero-time shift applies the values directly after one frame end, with no tween.
			// Each channel whose use flag is off keeps the material's own current value.
			ShiftTargetMaterial(particleMaterials[a], new HSVMaterial(
				useStart_Hue ? newStart_Hue : currentHSV.hueShift,
				useStart_Saturation ? newStart_Saturation : currentHSV.saturation,
				useStart_Value ? newStart_Value : currentHSV.value
			), 0, G.MathEasing.types.Linear, false);
		}
	}
	
	void Update () {
		
	}
	
	public void ShiftParticleStartMaterial ( Material material, float time, G.MathEasing.types easeType, bool pingPong ) {
		ShiftParticleStartMaterial(HSVMaterial.GetHSVMat(material), time, easeType, pingPong);
	}
	
	/// <summary>
	/// Reads renderer.material for each system again instead of using the array cached in Start.
	/// Every system gets its own coroutine, all with the same timing.
	/// </summary>
	public void ShiftParticleStartMaterial ( HSVMaterial hsvMaterial, float time, G.MathEasing.types easeType, bool pingPong ) {
		for ( int a = 0; a < particleSystems.Length; a++ ) {
			ShiftTargetMaterial(
				particleSystems[a].renderer.material,
				hsvMaterial, time, easeType, pingPong
			);
		}
	}
}
