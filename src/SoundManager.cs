/*
 * Registers itself in G on Awake, holds the looping sources and one-shot clips, and fades sources
 * through iTween over fadeTime, stopping them afterwards when asked.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
	public AudioSource Alarm_Loop_S;
	public AudioSource Office_BG_S;
	public AudioSource Battle_BG_S;
	public AudioSource Combat_Loop_S;

	public AudioClip[] PlateBreak;
	public AudioClip[] StuffHit;
	public AudioClip[] Explosion;
	public AudioClip JumpOutOfSky;
	public AudioClip ImpactGround;

	const float fadeTime = 1;

	void Awake()
	{
		G.soundManager = this;
	}

	public void FadeIn(AudioSource source)
	{
		// Playing first lets the volume tween up to 1 be heard; the source's own pitch is passed,
		// so pitch stays as it is.
		source.Play();
		iTween.AudioTo(source.gameObject, 1, source.pitch, fadeTime);
	}

	public void FadeOut(AudioSource source)
	{
		FadeOut(source, false);
	}

	public void FadeOut(AudioSource source, bool stopAfter)
	{
		iTween.AudioTo(source.gameObject, 0, source.pitch, fadeTime);
		if (stopAfter)
		{
			StartCoroutine(StopAfterFade(source));
		}
	}

	IEnumerator StopAfterFade(AudioSource source)
	{
		// Waits the same fadeTime as the volume tween before stopping the source.
		yield return new WaitForSeconds(fadeTime);
		source.Stop();
	}

	public void OneShot(AudioClip clip)
	{
		AudioSource.PlayClipAtPoint(clip, transform.position, 1);
	}

	/// <summary>
	/// Plays one of the clips, picked at random, at that transform's position.
	/// </summary>
	public void OneShot_Random(AudioClip[] clips, float volume, Transform at)
	{
		// Random.Range with int bounds never returns clips.Length, so any index is in range; an
		// empty array throws.
		AudioSource.PlayClipAtPoint(clips[Random.Range(0, clips.Length)], at.position, volume);
	}
}
