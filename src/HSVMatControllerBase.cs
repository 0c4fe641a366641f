/*
 * Tweens a material's HSV shader floats (_HueShift, _Sat, _Val, _Alpha) from their current values
 * to a target over time, optionally returning to the start. ShiftTargetMaterial reads the
 * material's current values and starts a coroutine that eases each float per frame. All shifts on
 * one component share a single proceed flag, so StopShiftMaterial halts every running shift, not
 * just the latest one.
 */
using UnityEngine;
using System.Collections;

public abstract class HSVMatControllerBase : MonoBehaviour {
    // On both
	HSVMaterial lastHSVValues = null;
	
    // ShiftMaterial_
	bool shiftMaterial_Proceed = false;
	
	public void ShiftTargetMaterial ( Material targetMaterial, Material exampleMaterial, float time, G.MathEasing.types easeType, bool pingPong ) {
		ShiftTargetMaterial(targetMaterial, HSVMaterial.GetHSVMat(exampleMaterial), time, easeType, pingPong);
	}
	
	/// <summary>
	/// The "from" values are read from the material at call time. A shift started mid-tween
	/// therefore begins from wherever the earlier one had reached.
	/// </summary>
	public void ShiftTargetMaterial ( Material targetMaterial, HSVMaterial hsvMaterial, float time, G.MathEasing.types easeType, bool pingPong ) {
		lastHSVValues = HSVMaterial.GetHSVMat(targetMaterial);
		StartCoroutine(ShiftTargetMaterial_Enum(targetMaterial, lastHSVValues, hsvMaterial, time, easeType, pingPong));
	}
	
	
	IEnumerator ShiftTargetMaterial_Enum ( 
		Material targetMaterial,
		HSVMaterial fromHSV,
		HSVMaterial targetHSV,
		float time,
		G.MathEasing.types easeType,
		bool pingPong
	)
	{
		// If a stop is pending, wait to the end of the frame before setting the flag back to true.
		// A stop called earlier in the same frame is thereby not silently undone.
		if ( !shiftMaterial_Proceed ) {
			yield return new WaitForEndOfFrame();
		}
		shiftMaterial_Proceed = true;
		
		float currentTime = 0;
		if ( pingPong ) {
			// With pingPong, the given time covers both legs. For example, time 2 runs a 1 second
			// forward leg and a 1 second return leg.
			time /= 2;
		}
		while ( currentTime < time ) {
			targetMaterial.SetFloat("_HueShift", G.MathEasing.CalculateEase(easeType, fromHSV.hueShift, targetHSV.hueShift, currentTime, time));
			targetMaterial.SetFloat("_Sat", G.MathEasing.CalculateEase(easeType, fromHSV.saturation, targetHSV.saturation, currentTime, time));
			targetMaterial.SetFloat("_Val", G.MathEasing.CalculateEase(easeType, fromHSV.value, targetHSV.value, currentTime, time));
			targetMaterial.SetFloat("_Alpha", G.MathEasing.CalculateEase(easeType, fromHSV.alpha, targetHSV.alpha, currentTime, time));
			yield return new WaitForEndOfFrame();
			// Checked after each yield, so a stop takes effect at the end of the frame it was
			// called in.
			if ( !shiftMaterial_Proceed ) {
				yield break;
			}
			currentTime += Time.deltaTime;
		}
		// Snap to the exact target, because the loop ends on elapsed time and never evaluates the
		// ease at t == time. With time 0 the loop is skipped and only these sets run.
		targetMaterial.SetFloat("_HueShift", targetHSV.hueShift);
		targetMaterial.SetFloat("_Sat", targetHSV.saturation);
		targetMaterial.SetFloat("_Val", targetHSV.value);
		targetMaterial.SetFloat("_Alpha", targetHSV.alpha);
		
		if ( pingPong ) {
			currentTime = 0;
			while ( currentTime < time ) {
				targetMaterial.SetFloat("_HueShift", G.MathEasing.CalculateEase(easeType, targetHSV.hueShift, fromHSV.hueShift, currentTime, time));
				targetMaterial.SetFloat("_Sat", G.MathEasing.CalculateEase(easeType, targetHSV.saturation, fromHSV.saturation, currentTime, time));
				targetMaterial.SetFloat("_Val", G.MathEasing.CalculateEase(easeType, targetHSV.value, fromHSV.value, currentTime, time));
				targetMaterial.SetFloat("_Alpha", G.MathEasing.CalculateEase(easeType, targetHSV.alpha, fromHSV.alpha, currentTime, time));
				yield return new WaitForEndOfFrame();
				if ( !shiftMaterial_Proceed ) {
					yield break;
				}
				currentTime += Time.deltaTime;
			}
			targetMaterial.SetFloat("_HueShift", fromHSV.hueShift);
			targetMaterial.SetFloat("_Sat", fromHSV.saturation);
			targetMaterial.SetFloat("_Val", fromHSV.value);
			targetMaterial.SetFloat("_Alpha", fromHSV.alpha);
		}
	}
	
	/// <summary>
	/// Running shifts exit at their next frame end. The next shift started re-enables the flag
	/// after one frame.
	/// </summary>
	public void StopShiftMaterial () {
		shiftMaterial_Proceed = false;
	}
}
