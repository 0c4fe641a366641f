/*
 * Base for sprite objects whose visual is a child named "graphic" with a SpriteRenderer. Awake
 * caches that renderer, its local transform and its starting HSV values, then calls the subclass
 * hook OnAwake. The class provides depth ordering from y, show and hide through Render, tween
 * effects that temporarily reparent the graphic under a spawned TweenEffectParent, HSV shifts on
 * the graphic's material, and a nested cooldown-gated particle spawner coloured from the sprite.
 */
using UnityEngine;
using System.Collections;

public abstract class HSVSpriteBase : HSVMatControllerBase {

	
	[System.NonSerialized] public SpriteRenderer graphic;
	
	Vector2 graphicLocalPos;
	Vector3 graphicLocalScale;
	Quaternion graphicLocalRot;
	
	public bool rendered = false;
	
	/// <summary>
	/// Hands the spawned parent from RunTweenEffect_Enum to the named effect coroutine. That
	/// coroutine copies it on its first line, before any yield, so later effects overwriting it do
	/// not affect an effect already running.
	/// </summary>
	GameObject newestEffectObject;
	/// <summary>
	/// Set true when an effect starts and cleared only when the graphic is moved back out of the
	/// effect parent.
	/// </summary>
	bool runningTweenEffect = false;
	
	/// <summary>
	/// HSV values of the graphic's material at Awake. SpriteParticleEffect uses them to tint
	/// particles.
	/// </summary>
	public HSVMaterial originalHSVMat;
	
	Material originalFlickerMat;
	
	public abstract void OnAwake();
	public abstract void OnRender ( bool trueOrFalse );
	public abstract float OffsetZ();
	
	// Copied for unit
	
	void Awake() {
		// Throws if no child named "graphic" with a SpriteRenderer exists.
		graphic = transform.FindChild("graphic").GetComponent<SpriteRenderer>();
		graphicLocalPos = graphic.transform.localPosition;
		graphicLocalRot = graphic.transform.localRotation;
		graphicLocalScale = graphic.transform.localScale;
		
		originalHSVMat = HSVMaterial.GetHSVMat(graphic.material);
		// Must initialize LAST
		OnAwake();
	}
	
	void LateUpdate () {
	}
	
	
	public void SetZ ()
	{
		SetZ(0);
	}
	
	public void SetZ ( float offset )
	{
		Vector3 newPos = graphic.gameObject.transform.position;
		// Sorts depth by height: z is y * 0.01 plus both offsets. For example, y 3, offset 0 and
		// OffsetZ 0.5 give z 0.53, so objects lower on screen get a smaller z.
		newPos.z = newPos.y * 0.01f + offset;
		newPos.z += OffsetZ();
		graphic.gameObject.transform.position = newPos;
	}
	
	public void Render ( bool trueOrFalse ) {
		// Runs even if already rendered
		SetRender(trueOrFalse);
		
		OnRender(trueOrFalse);
	}
	
	void SetRender ( bool trueOrFalse ) {
		rendered = trueOrFalse;
		// Only the graphic child is toggled; this object and its scripts stay active.
		graphic.gameObject.SetActive(trueOrFalse);
	}
	
	public void CleanOffScreen () {
		// A. graphic.gameObject
		// B. graphic.transform.parent.gameObject
		// C. gameObject
		// Destroy the correct one depending on your prefab structure
		// if Y is prefab root
		if ( !graphic.isVisible ) {
			// isVisible is false when no camera renders the graphic. The whole object is then
			// destroyed.
			Destroy(gameObject);
		}
	}
	
	
	
	public void RunTweenEffect ( TweenEffects effectType, float time, bool addToQueue ) {
		runningTweenEffect = true;
		
		// The effect parent is spawned at the graphic's world position. It is then moved under the
		// graphic's parent and the graphic under it, so the tween moves the parent and carries the
		// graphic without changing the graphic's own local position.
		GameObject effectObject = G.Managers.Gen.GenPreCre("Misc", "TweenEffectParent", graphic.transform.position, transform);
		TweenEffectParent effect = effectObject.GetComponent<TweenEffectParent>();
		effectObject.SetActive(true);
		
		effect.transform.parent = graphic.transform.parent;
		graphic.transform.parent = effect.transform;
		StartCoroutine(RunTweenEffect_Enum(effect, effectType, time));
	}


	public IEnumerator RunTweenEffect_Enum ( TweenEffectParent tweenEffectParent, TweenEffects effectType, float time ) {

		tweenEffectParent.originalLocalPosition = tweenEffectParent.transform.localPosition;
		
		newestEffectObject = tweenEffectParent.gameObject;

		// Starts the coroutine whose name equals the enum value's text, passing time. Every
		// TweenEffects value must therefore match a one-parameter coroutine method in this class,
		// such as Bob_Down_Up or Shake_Small.
		yield return StartCoroutine(effectType.ToString(), time);
		
		// Restores the parent's position, since a move or shake can leave it offset.
		tweenEffectParent.transform.localPosition = tweenEffectParent.originalLocalPosition;
		// Set my children back to normal parent thing
		
		for ( int a = tweenEffectParent.transform.childCount - 1; a >= 0; a-- ) {
			if ( tweenEffectParent.transform.GetChild(a).name == "graphic" ) {
				runningTweenEffect = false;
			}
			tweenEffectParent.transform.GetChild(a).transform.parent = tweenEffectParent.transform.parent;
		}
		
		// Destroyed only after all children have been moved out, so the graphic survives.
		Destroy(tweenEffectParent.gameObject);

	}
	
	IEnumerator Bob_Down_Up ( float time ) {
		
		GameObject effectObject = newestEffectObject;
		// Each leg's tween is 0.025 s shorter than its wait so it ends before the next leg starts.
		// For example, time 0.5 gives 0.225 s tweens inside 0.25 s waits.
		iTween.MoveBy(effectObject, iTween.Hash(
			"amount", Vector3.down * 0.18f,
			"time", time / 2 - 0.025f,
			"easetype", iTween.EaseType.easeInSine
		));

		yield return new WaitForSeconds(time / 2);
		iTween.MoveBy(effectObject, iTween.Hash(
			"amount", Vector3.up * 0.18f,
			"time", time / 2 - 0.025f,
			"easetype", iTween.EaseType.easeOutSine
		));

		
		yield return new WaitForSeconds(time / 2);
		
	}
	
	
	IEnumerator Bob_Up_Down ( float time ) {
		GameObject effectObject = newestEffectObject;
		iTween.MoveBy(effectObject, iTween.Hash(
			"amount", Vector3.up * 0.18f,
			"time", time / 2 - 0.025f,
			"easetype", iTween.EaseType.easeOutSine
		));
		
		yield return new WaitForSeconds(time / 2);
		iTween.MoveBy(effectObject, iTween.Hash(
			"amount", Vector3.down * 0.18f,
			"time", time / 2 - 0.025f,
			"easetype", iTween.EaseType.easeOutSine
		));
		
		yield return new WaitForSeconds(time / 2);
	}
	
	IEnumerator Shake_Small ( float time ) {
		GameObject effectObject = newestEffectObject;
		// Shakes up to 0.2 on x and y in local space. Shake_Medium uses 0.25.
		iTween.ShakePosition(effectObject, iTween.Hash(
			"amount", new Vector3(1, 1, 0) / 5,
			"time", time - 0.025f,
			"islocal", true
		));

		yield return new WaitForSeconds(time);
	}

	IEnumerator Shake_Medium ( float time ) {
		GameObject effectObject = newestEffectObject;
		iTween.ShakePosition(effectObject, iTween.Hash(
			"amount", new Vector3(1, 1, 0) / 4,
			"time", time - 0.025f,
			"islocal", true
		));

		yield return new WaitForSeconds(time);
	}
	
	/// <summary>
	/// Both overloads shift the graphic's material instance toward the given values through the
	/// shared shift routine.
	/// </summary>
	public void ShiftMaterial ( Material material, float time, G.MathEasing.types easeType, bool pingPong ) {
		ShiftTargetMaterial(graphic.material, material, time, easeType, pingPong);
	}
	
	public void ShiftMaterial ( HSVMaterial hsvMaterial, float time, G.MathEasing.types easeType, bool pingPong ) {
		ShiftTargetMaterial(graphic.material, hsvMaterial, time, easeType, pingPong);
	}

	
	/// <summary>
	/// Spawns a named particle effect at most once per delay period, optionally tinted to match the
	/// owning sprite's original HSV values.
	/// </summary>
	public class SpriteParticleEffect {
		string effectName;
		float delay;
		bool colorToObject;
		bool canActivate;
		HSVSpriteBase myObject;
		
		public SpriteParticleEffect ( string effectName, float delay, HSVSpriteBase myObject ) {
			this.effectName = effectName;
			this.delay = delay;
			colorToObject = false;
			this.myObject = myObject;
			canActivate = true;
		}
		
		public SpriteParticleEffect ( string effectName, float delay, bool colorToObject, HSVSpriteBase myObject ) {
			this.effectName = effectName;
			this.delay = delay;
			this.colorToObject = colorToObject;
			this.myObject = myObject;
			canActivate = true;
		}
		
		public void RunEffect ( Vector3 position ) {
			
			if ( myObject == null ) {
				Debug.LogError("I have no OBJECT to call my own :C");
			}
			// canActivate stays false until the Delay coroutine ends. Calls made during the
			// cooldown spawn nothing.
			if ( canActivate ) {
				canActivate = false;
				Effect particleEffect = G.Managers.Effects.GenWorldEffect("ChopsquareEffects", effectName, position);
				// Turns on all three start overrides of the effect's HSVParticleColourController
				// and fills them from the owner's original HSV values.
				if ( colorToObject ) {
					particleEffect.GetComponent<HSVParticleColourController>().useStart_Hue = true;
					particleEffect.GetComponent<HSVParticleColourController>().newStart_Hue = myObject.originalHSVMat.hueShift;
					particleEffect.GetComponent<HSVParticleColourController>().useStart_Saturation = true;
					particleEffect.GetComponent<HSVParticleColourController>().newStart_Saturation = myObject.originalHSVMat.saturation;
					particleEffect.GetComponent<HSVParticleColourController>().useStart_Value = true;
					particleEffect.GetComponent<HSVParticleColourController>().newStart_Value = myObject.originalHSVMat.value;
				}
				
				// The cooldown coroutine runs on the owning sprite component, not on the spawned
				// effect.
				myObject.StartCoroutine(Delay());
			}
		}
		
		IEnumerator Delay () {
			float timer = 0;
			// Counts frame time. With delay 0 the loop is skipped and canActivate becomes true
			// during the same call.
			while ( timer < delay ) {
				yield return null;
				timer += Time.deltaTime;
			}
			
			canActivate = true;
		}
		
	}
	
}
