using UnityEngine;

/// <summary>
/// Global state shared by the scripts; each registering script sets its field in Awake.
/// </summary>
public static class G
{
	public static class Managers
	{
		public static Manager.ManagerDefault Default;
		public static Manager.ManagerEffects Effects;
		public static Manager.ManagerGen Gen;
	}

	public static CameraController cameraController;
	public static Player player;
	public static SoundManager soundManager;
	public static LifeManager lifeManager;
	public static WorkManager workManager;
	public static LifeObject mackenzie_life;
	public static float mackenzie_happinessLevel;
	public static int money;
	public static bool alarmDead;
	public static GameObject loading;
	public static string previousScene;
	public static int saveFrameCountDown;
	public static bool resolutionSet;
	public static string dropDownHovering;
	public static InputClass waitForInput;

	/// <summary>
	/// This frame's time step: real time when ignoring the time scale, scaled time otherwise.
	/// </summary>
	public static float GetTimeScale(bool ignoreTimeScale)
	{
		return ignoreTimeScale ? Managers.Default.realDeltaTime : Time.deltaTime;
	}

	/// <summary>
	/// The startup menu's window: 800 x 600, windowed.
	/// </summary>
	public static void ApplyStartupScreenSize()
	{
		Screen.SetResolution(800, 600, false);
	}

	/// <summary>
	/// Fractal noise: each octave doubles the frequency and halves the amplitude. The seed shifts
	/// the sampled area, so the same arguments always give the same value.
	/// </summary>
	public static float PerlinNoise(float x, float y, Vector2 scale, float amplitude, float frequency, int octaves, int seed)
	{
		float offset = seed * 0.6180339f % 256f;
		float total = 0;
		for (int octave = 0; octave < octaves; octave++)
		{
			total += Mathf.PerlinNoise(x * scale.x * frequency + offset, y * scale.y * frequency + offset) * amplitude;
			amplitude /= 2;
			frequency *= 2;
		}
		return total;
	}

	public static class MathEasing
	{
		public enum types
		{
			Linear,
			SineEaseInOut,
			ExpoEaseIn,
			ExpoEaseOut
		}

		public static float CalculateEase(types type, float from, float to, float time, float duration)
		{
			switch (type)
			{
				case types.SineEaseInOut: return SineEaseInOut(from, to, time, duration);
				case types.ExpoEaseIn: return ExpoEaseIn(from, to, time, duration);
				case types.ExpoEaseOut: return ExpoEaseOut(from, to, time, duration);
				default: return Linear(from, to, time, duration);
			}
		}

		// Each eases from "from" at time 0 to "to" at duration; time outside that range is clamped.
		public static float Linear(float from, float to, float time, float duration)
		{
			return from + (to - from) * Mathf.Clamp01(time / duration);
		}

		public static float SineEaseInOut(float from, float to, float time, float duration)
		{
			return from + (to - from) * (1 - Mathf.Cos(Mathf.PI * Mathf.Clamp01(time / duration))) / 2;
		}

		public static float ExpoEaseIn(float from, float to, float time, float duration)
		{
			float p = Mathf.Clamp01(time / duration);
			return from + (to - from) * (p == 0 ? 0 : Mathf.Pow(2, 10 * (p - 1)));
		}

		public static float ExpoEaseOut(float from, float to, float time, float duration)
		{
			float p = Mathf.Clamp01(time / duration);
			return from + (to - from) * (p == 1 ? 1 : 1 - Mathf.Pow(2, -10 * p));
		}
	}
}
