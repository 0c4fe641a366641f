using UnityEngine;

/// <summary>
/// Names match the effect coroutines of HSVSpriteBase.
/// </summary>
public enum TweenEffects
{
	Bob_Down_Up,
	Bob_Up_Down,
	Shake_Small,
	Shake_Medium
}

/// <summary>
/// Temporary wrapper that a tween effect moves instead of the graphic.
/// </summary>
public class TweenEffectParent : MonoBehaviour
{
	public Vector3 originalLocalPosition;
}
