/*
 * Loads the startup scene through the registered scene builders and clicks, hovers and types
 * through its menus. The tests check the chosen screen mode, the control bindings and the volume,
 * and what PlayerPrefs keeps across Host.Reset. StartMenu loads "startup" and gives its objects
 * two frames to set up before any checks.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using MenuObject.DropDownMenu;
using Xunit;

public class StartupMenuTests : World
{
	[DllImport("user32.dll")]
	static extern bool SetWindowPos(IntPtr window, int after, int x, int y, int width, int height, uint flags);

	static void StartMenu()
	{
		Host.Register("startup", Levels.Startup);
		Host.Register("managerscene", Levels.ManagerScene);
		Host.Register("loading", Levels.Pointer);
		Application.LoadLevel("startup");
		Host.Frame();
		Host.Frame();
	}

	static void ClickOn(string name) => ClickOn(GameObject.Find(name));
	/// <summary>
	/// Each drop-down is found by its row name plus "Controller".
	/// </summary>
	static DropDownController Menu(string name) => GameObject.Find(name + "Controller").GetComponent<DropDownController>();
	static ResolutionOptions Options => GameObject.Find("StartupOptions").GetComponent<ResolutionOptions>();
	static TextMesh InputText(string row) => GameObject.Find(row).transform.FindChild("InputText").GetComponent<TextMesh>();

	[Fact]
	public void ResolutionChoiceIsCopiedSavedAndRestoredClamped()
	{
		StartMenu();
		var labels = Enumerable.Range(0, 5).Select(i => GameObject.Find("resolutionOption" + i).transform.FindChild("DropOptionText").GetComponent<TextMesh>().text);
		// The first five option labels read "width x height" for the screen resolutions in order.
		Assert.Equal(Screen.resolutions.Select(r => r.width + " x " + r.height), labels);
		ClickOn("resolutionDropButton");
		Assert.True(Menu("resolution").droppedDown);
		ClickOn("resolutionOption2");
		Assert.False(Menu("resolution").droppedDown);
		Assert.Equal((1024f, 768f), (Options.resolution.width, Options.resolution.height));
		ClickOn("resolutionDropButton");
		ClickOn("resolutionOption0");
		Assert.Equal(640f, Options.resolution.width);
		ClickOn("resolutionDropButton");
		Assert.True(Menu("resolution").droppedDown);
		ClickOn("resolutionOption2");
		// The chosen option moves to z -0.5 and its index is saved under "resolution".
		Assert.Equal(-0.5f, GameObject.Find("resolutionOption2").transform.localPosition.z);
		Assert.Equal(2, PlayerPrefs.GetInt("resolution"));

		Application.Quit();
		Host.Reset();
		StartMenu();
		Assert.Equal(1024f, Options.resolution.width);
		Host.Reset();
		// A saved index of 9 lies past the five listed entries, so it is clamped to the last one,
		// 1920 wide.
		PlayerPrefs.SetInt("resolution", 9);
		StartMenu();
		Assert.Equal(1920f, Options.resolution.width);
	}

	[Fact]
	public void MaximizedDisablesTheResolutionListAndFullScreenEnablesItAgain()
	{
		StartMenu();
		ClickOn("windowDropButton");
		ClickOn("windowOption2");
		Assert.Equal(WindowType.Maximized, Options.windowType);
		Assert.True(Menu("resolution").disabled);
		// A maximized window disables the resolution menu, moves it back to z 5 and ignores clicks
		// on it.
		Assert.Equal(5f, Menu("resolution").transform.localPosition.z);
		ClickOn("resolutionDropButton");
		Assert.False(Menu("resolution").droppedDown);

		ClickOn("windowDropButton");
		ClickOn("windowOption1");
		Assert.Equal(WindowType.FullScreen, Options.windowType);
		Assert.False(Menu("resolution").disabled);
		ClickOn("resolutionDropButton");
		Assert.True(Menu("resolution").droppedDown);
	}

	[Fact]
	public void SpaceStartsTheGameAndTheOptionsGoInTheNextLevel()
	{
		StartMenu();
		// The window is zeroed first, so the final 1920×1080 rect must come from the maximize
		// choice.
		SetWindowPos(IntPtr.Zero, 0, 0, 0, 0, 0, 0);
		ClickOn("windowDropButton");
		ClickOn("windowOption2");
		Host.Press(KeyCode.Space);
		// Space loads managerscene at once. StartupOptions lasts one more frame there and is gone
		// by the next.
		Assert.Equal("managerscene", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("StartupOptions"));
		Host.Frame();
		Assert.Null(GameObject.Find("StartupOptions"));
		Host.Run(0.1f);
		Assert.Equal("loading", Application.loadedLevelName);
		Program.GetWindowRect(IntPtr.Zero, out Program.WindowRect window);
		Assert.Equal((1920, 1080), (window.right - window.left, window.bottom - window.top));
	}

	[Fact]
	public void StartButtonWorksOnlyAfterItsWait()
	{
		StartMenu();
		ClickOn("StartButton");
		// A click 0.2 s after startup does nothing; one at 0.7 s starts the game.
		Host.Run(0.2f);
		Assert.Equal("startup", Application.loadedLevelName);
		Host.Run(0.5f);
		ClickOn("StartButton");
		Assert.Equal("managerscene", Application.loadedLevelName);
	}

	[Fact]
	public void TheChosenModeIsAppliedOncePerRun()
	{
		Screen.SetResolution(1920, 1080, true);
		// Outside the menu, the startup size is an 800×600 window.
		G.ApplyStartupScreenSize();
		Assert.True(Screen.width == 800 && Screen.height == 600 && !Screen.fullScreen);
		var options = Make("StartupOptions").AddComponent<ResolutionOptions>();
		options.resolution = new Rect(0, 0, 1280, 720);
		options.windowType = WindowType.FullScreen;
		Make("Init").AddComponent<ResolutionInit>();
		Host.Frame();
		Assert.True(Screen.width == 1280 && Screen.height == 720 && Screen.fullScreen);
		// While G.resolutionSet stays true, a second ResolutionInit destroys itself on its first
		// frame without applying anything.
		var again = Make("Again").AddComponent<ResolutionInit>();
		Host.Frame();
		Assert.True(again == null);

		// Clearing the flag lets a maximized choice run again. It hides the cursor and sizes the
		// window to 1920×1080.
		G.resolutionSet = false;
		options.windowType = WindowType.Maximized;
		Make("Maximized").AddComponent<ResolutionInit>();
		Host.Run(0.1f);
		Assert.False(Screen.showCursor);
		Program.GetWindowRect(IntPtr.Zero, out Program.WindowRect window);
		Assert.Equal((1920, 1080), (window.right - window.left, window.bottom - window.top));
	}

	[Fact]
	public void ControlsAreReboundResetAndSavedWhenTheManagerLoads()
	{
		StartMenu();
		TextMesh first = InputText("CustomControl5first"), second = InputText("CustomControl5second");
		// Row 5 binds Use to E and 1, and no row 0 is built.
		Assert.Equal(("E", "1"), (first.text, second.text));
		Assert.Null(GameObject.Find("CustomControl0first"));
		// Row 5 sits four 0.64 steps plus 0.45 below 0.9, so 0.9 - 3.01 = -2.11.
		Assert.Equal(0.9f - (4 * .64f + .45f), GameObject.Find("CustomControl5").transform.position.y, 4);

		ClickOn(first.gameObject);
		Assert.Equal("[ press any ]", first.text);
		Host.Press(KeyCode.Q);
		Assert.Equal("Q", first.text);
		ClickOn(second.gameObject);
		// A mouse click while the second field waits does not bind, so it keeps "1".
		Host.Click(0, 0);
		Assert.Equal("1", second.text);
		ClickOn("ResetButton");
		Assert.Equal("E", first.text);

		ClickOn(first.gameObject);
		Host.Press(KeyCode.Z);
		// Return starts the game, and once the manager loads it holds Z for Use. The binding is
		// saved, so Z shows again after a reset.
		Host.Press(KeyCode.Return);
		Host.Frame();
		var controls = GameObject.Find("Manager").GetComponent<ManagerControls>();
		Assert.Equal(KeyCode.Z, controls.controlsByName["Use"].firstInput.keyCode);
		Host.Reset();
		StartMenu();
		Assert.Equal("Z", InputText("CustomControl5first").text);
	}

	[Fact]
	public void PointerHoversItemsByTheirParentName()
	{
		StartMenu();
		var reset = GameObject.Find("ResetButton");
		Vector3 at = Camera.main.WorldToScreenPoint(reset.transform.position);
		// Two frames let the mouse collider reach the pointer and the hover register.
		Host.Pointer(at.x, at.y);
		Host.Frame();
		Host.Frame();
		Assert.Equal(reset.transform.position.y, GameObject.Find("MouseCollider").transform.position.y, 4);
		// Hover reports "Reset" instead of the object name "ResetButton" and darkens the button
		// from 0.5 to 0.4 grey. With nothing hovered, the report reads "NULL".
		Assert.Equal("Reset", G.dropDownHovering);
		Assert.True(reset.renderer.material.color == new Color(.4f, .4f, .4f));
		Host.Pointer(0, 0);
		Host.Frame();
		Host.Frame();
		Assert.Equal("NULL", G.dropDownHovering);
		Assert.True(reset.renderer.material.color == new Color(.5f, .5f, .5f));
	}

	[Fact]
	public void TextFieldTakesKeysBetweenAClickAndEnter()
	{
		Levels.Pointer();
		var field = Make("Field");
		var text = Make("Text", field).AddComponent<TextMesh>();
		var flashy = Make("Flashy", field);
		var box = Make("Box", field);
		box.AddComponent<Renderer>();
		box.AddComponent<Collider>().isTrigger = true;
		var input = box.AddComponent<InputText>();
		input.maxCharacters = 5;
		input.periodsEnabled = true;
		Host.Frame();
		Assert.False(flashy.activeSelf);
		// A click starts editing and shows the flashing cursor object.
		ClickOn(box);
		Assert.True(flashy.activeSelf);
		Host.Press(KeyCode.A);
		Host.Key(KeyCode.LeftShift, true);
		Host.Press(KeyCode.B);
		Host.Key(KeyCode.LeftShift, false);
		foreach (var key in new[] { KeyCode.Keypad7, KeyCode.Space, KeyCode.Period, KeyCode.Alpha1 })
			Host.Press(key);
		// Shift gives capitals, Keypad7 gives 7, and periods are allowed. The fifth-character
		// limit drops the Alpha1 press.
		Assert.Equal("aB7 .", text.text);

		Host.Key(KeyCode.Backspace, true);
		// A held Backspace deletes one character at once, nothing more for 0.2 s, and then keeps
		// repeating until the text is empty.
		Host.Frame();
		Assert.Equal("aB7 ", input.text);
		Host.Run(0.2f);
		Assert.Equal("aB7 ", input.text);
		Host.Run(0.2f);
		Assert.Equal("aB", input.text);
		Host.Run(0.2f);
		Assert.Equal("", input.text);
		Host.Key(KeyCode.Backspace, false);

		// Return ends editing, so later keys are ignored.
		Host.Press(KeyCode.Return);
		Assert.False(flashy.activeSelf);
		Host.Press(KeyCode.C);
		Assert.Equal("", input.text);
	}

	[Fact]
	public void VolumeSliderDragsWithinItsBarAndSavesOnRelease()
	{
		Levels.Pointer();
		PlayerPrefs.SetFloat("volume", 0.25f);
		GameObject slider = null, selector = null;
		Host.Build(() =>
		{
			slider = Make("Slider");
			slider.AddComponent<AudioSource>();
			var value = slider.AddComponent<ValueBarValue>();
			value.useSaving = true;
			value.saveID = "volume";
			slider.AddComponent<VolumeSlider>().volumeValue = value;
			var bar = Make("Bar", slider);
			// The bar is 4 wide around x 0, so the saved 0.25 puts the selector at -2 + 0.25·4 =
			// -1.
			bar.transform.localScale = new Vector3(4, 0.5f, 1);
			bar.AddComponent<Renderer>();
			bar.AddComponent<Collider>().isTrigger = true;
			var controller = bar.AddComponent<ValueBarController>();
			controller.selector = selector = Make("Selector");
			controller.barValue = value;
		});
		Host.Frame();
		Assert.Equal(-1f, selector.transform.position.x, 4);
		Assert.Equal(0.25f, AudioListener.volume);

		Host.Pointer(450, 300);
		Host.Frame();
		Host.Frame();
		// Pressing on the bar plays the slider's sound and jumps the selector to the pointer.
		Host.Mouse(true);
		Host.Frame();
		Assert.True(slider.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0.5f, selector.transform.position.x, 4);
		Host.Pointer(600.5f, 300);
		Host.Frame();
		Host.Frame();
		// The pointer moves past the bar's end, so the selector clamps at x 2, a value of 1.
		Assert.Equal(2f, selector.transform.position.x, 4);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("volume"));
		// The value is saved and the listener volume set only once the mouse is released.
		Host.Mouse(false);
		Host.Frame();
		Assert.Equal(1f, PlayerPrefs.GetFloat("volume"));
		Assert.Equal(1f, AudioListener.volume);
	}
}
