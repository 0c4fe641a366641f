using UnityEngine;
using System.Collections;

public static class AllInputs
{
	/// <summary>
	/// Waits for the next key pressed and hands it on as a new G.waitForInput.
	/// </summary>
	public static IEnumerator WaitForInput()
	{
		while (true)
		{
			foreach (KeyCode key in System.Enum.GetValues(typeof(KeyCode)))
			{
				if (key != KeyCode.None && Input.GetKeyDown(key))
				{
					G.waitForInput = new InputClass(key.ToString(), key);
					yield break;
				}
			}
			yield return null;
		}
	}
}
