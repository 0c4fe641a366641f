/*
 * Checks key and axis bindings frame by frame, then writes an axis binding to PlayerPrefs, resets
 * the host, reloads the binding and checks it answers the same way.
 */
using UnityEngine;
using Xunit;

public class InputTests : World
{
	[Fact]
	public void KeyAndAxisBindingsAnswerAndComeBackFromPlayerPrefs()
	{
		var key = new InputClass("Alpha1", KeyCode.Alpha1);
		var axis = new InputClass("Left", "Horizontal", false);
		Host.Key(KeyCode.Alpha1, true);
		Host.Axis("Horizontal", -0.5f);
		// IsDown is true only on the frame a key goes down, while IsHeld stays true until release.
		Assert.True(key.IsDown() && key.IsHeld() && !key.IsUp());
		Assert.True(axis.IsHeld() && !axis.IsUp());
		Assert.Equal(-0.5f, axis.GetAxis());
		Host.Frame();
		Assert.True(!key.IsDown() && key.IsHeld());
		Host.Key(KeyCode.Alpha1, false);
		Host.Axis("Horizontal", -0.4f);
		// A left axis reading of -0.5 counts as held but -0.4 does not, so the threshold lies
		// between their sizes.
		Assert.True(key.IsUp() && !axis.IsHeld() && axis.IsUp());
		// "Alpha" is dropped from "Alpha1", but "Alpha" alone is kept.
		Assert.Equal("1", InputClass.RemoveNotUsedWords(key.inputName));
		Assert.Equal("Alpha", InputClass.RemoveNotUsedWords("Alpha"));

		axis.SetToPlayerPrefs("left");
		PlayerPrefs.Save();
		Host.Reset();
		var loaded = new InputClass();
		loaded.LoadFromPlayerPrefs("left");
		Host.Axis("Horizontal", -0.4f);
		Assert.Equal("Left", loaded.inputName);
		Assert.False(loaded.IsHeld());
		Host.Axis("Horizontal", -0.6f);
		Assert.True(loaded.IsHeld());
	}
}
