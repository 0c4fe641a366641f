using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Manager;
using Manager.StartupMenu;
using Manager.StartupMenu.ResDropDown;
using Manager.StartupMenu.WinDropDown;
using MenuObject;
using MenuObject.DropDownMenu;

/// <summary>
/// The levels of the start, built in code as their scene files would hold them. The camera shows
/// 8 x 6 units, so on the 800 x 600 startup window a unit is 100 pixels.
/// </summary>
public static class Levels
{
	public static void Startup()
	{
		Pointer();
		GameObject options = Make("StartupOptions", null, 0, 0);
		options.AddComponent<ResolutionOptions>();
		GoToScene goToScene = options.AddComponent<GoToScene>();
		goToScene.sceneToGoTo = "managerscene";
		goToScene.delayInFrames = 1;
		goToScene.enabled = false;
		options.AddComponent<StartupOptions>().startGame = goToScene;
		options.AddComponent<Scripts.DontDestroyOnLoad>();

		DropDown<ResControllerOption, ResDropValue, SetResOption>("resolution", -2);
		DropDown<WinControllerOption, WinDropValue, SetWinOption>("window", 2);

		// One row of the controls list; StartupControls clones it for each control.
		Make("MenuElements", null, 0, 0);
		GameObject piece = Make("CustomControlPiece", null, -3.5f, 0.9f);
		Make("ControlText", Make("Control", piece, 0, 0), 0, 0).AddComponent<TextMesh>().fontSize = 20;
		foreach (string input in new[] { "FirstInput", "SecondInput" })
		{
			Button inputButton = Clickable<Button>("InputText", Make(input, piece, input == "FirstInput" ? 2 : 3.3f, 0), new Vector3(1.2f, 0.4f, 1), "");
			WaitForCustomInput wait = inputButton.gameObject.AddComponent<WaitForCustomInput>();
			wait.enabled = false;
			inputButton.enableOnClicked = new MonoBehaviour[] { wait };
		}
		GameObject controls = Make("Controls", null, 0, 0);
		StartupControls startupControls = controls.AddComponent<StartupControls>();
		startupControls.customControlPiece = piece;
		controls.AddComponent<Scripts.DontDestroyOnLoad>();

		Button reset = Clickable<Button>("ResetButton", Make("Reset", null, 2.5f, -1), new Vector3(1.5f, 0.4f, 1), "Reset");
		ResetToDefaults resetToDefaults = reset.gameObject.AddComponent<ResetToDefaults>();
		resetToDefaults.startupController = startupControls;
		resetToDefaults.enabled = false;
		reset.enableOnClicked = new MonoBehaviour[] { resetToDefaults };

		Button start = Clickable<Button>("StartButton", Make("Start", null, 2.5f, -2.2f), new Vector3(1.5f, 0.4f, 1), "Start");
		start.waitBeforeClickable = 0.5f;
		start.enableOnClicked = new MonoBehaviour[] { goToScene };
	}

	public static void ManagerScene()
	{
		MainCamera();
		GameObject manager = Make("Manager", null, 0, 0);
		manager.AddComponent<ManagerDefault>();
		manager.AddComponent<ManagerControls>();
		manager.AddComponent<ManagerEffects>();
		manager.AddComponent<ManagerGen>();
		manager.AddComponent<ResolutionInit>();
		manager.AddComponent<Scripts.DontDestroyOnLoad>();
	}

	/// <summary>
	/// A drop-down: its button, the option that the controller clones, and the backgrounds.
	/// </summary>
	static void DropDown<TOptions, TValue, TSet>(string menu, float x)
		where TOptions : ControllerOptionsBase, new() where TValue : DropValueBase, new() where TSet : MonoBehaviour, new()
	{
		GameObject controller = Make(menu + "Controller", null, x, 2.4f);
		Clickable<DropDownButton>("DropDownButton", controller, new Vector3(2.4f, 0.1f, 1), null);
		GameObject option = Make("DropOption", controller, 0, 0);
		Make("DropOptionText", option, 0, 0).AddComponent<TextMesh>();
		// The option's height is its background's z scale; thin on y, a dropped option 0 stays clear of the button.
		DropOption choose = Clickable<DropOption>("DropOptionBG", option, new Vector3(2.4f, 0.08f, 0.3f), null);
		choose.gameObject.AddComponent<TValue>();
		TSet set = choose.gameObject.AddComponent<TSet>();
		set.enabled = false;
		choose.enableOnChosen = new MonoBehaviour[] { set };
		Make("DisableBG", controller, 0, 0, new Vector3(2.6f, 0.4f, 1)).AddComponent<Renderer>().enabled = false;
		Make("BG", controller, 0, 0, new Vector3(2.6f, 0.4f, 1)).AddComponent<Renderer>();
		controller.AddComponent<TOptions>();
		controller.AddComponent<DropDownSaver>().saveKey = menu;
		controller.AddComponent<DropDownController>().dropMenuName = menu;
	}

	/// <summary>
	/// The camera and the "MouseCollider" that follows the pointer through the menus.
	/// </summary>
	public static void Pointer()
	{
		MainCamera();
		GameObject mouse = Make("MouseCollider", null, 0, 0, new Vector3(0.02f, 0.02f, 100));
		mouse.AddComponent<MouseCollider>();
		mouse.AddComponent<Collider>().isTrigger = true;
	}

	static void MainCamera()
	{
		GameObject camera = Make("Main Camera", null, 0, 0);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = 3;
	}

	static GameObject Make(string name, GameObject parent, float x, float y, Vector3? scale = null)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent == null ? null : parent.transform;
		made.transform.localPosition = new Vector3(x, y, 0);
		made.transform.localScale = scale ?? Vector3.one;
		return made;
	}

	/// <summary>
	/// An item the pointer can hover and click, with a label when text is given.
	/// </summary>
	static T Clickable<T>(string name, GameObject parent, Vector3 scale, string text) where T : MonoBehaviour, new()
	{
		GameObject item = Make(name, parent, 0, 0, scale);
		item.AddComponent<Renderer>();
		item.AddComponent<Collider>().isTrigger = true;
		if (text != null)
		{
			item.AddComponent<TextMesh>().text = text;
		}
		return item.AddComponent<T>();
	}
}

/// <summary>
/// Plays Unity's part: loads "startup", then takes one command a line from standard input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Host.Register("startup", () => Load("startup", Levels.Startup));
		Host.Register("managerscene", () => Load("managerscene", Levels.ManagerScene));
		Host.Register("loading", () => Load("loading", Levels.Pointer));
		string window = Window();
		Application.LoadLevel("startup");
		Host.Frame();
		Host.Frame();
		string line;
		while (!Host.stopped && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (words.FirstOrDefault())
				{
					case null: break;
					case "click": Host.Click(Number(words[1]), Number(words[2])); break;
					case "key": Host.Press(Enum.Parse<KeyCode>(words[1], true)); break;
					case "wait": Host.Run(Number(words[1])); break;
					case "show": Show(); break;
					default: throw new FormatException();
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("not understood: " + line + " (commands: click X Y, key NAME, wait SECONDS, show)");
			}
			window = Report(window);
		}
		Application.Quit();
		for (int frame = 0; frame < 100 && !Host.stopped; frame++)
		{
			Host.Frame();
		}
		Report(window);
	}

	static void Load(string level, Action build)
	{
		Console.WriteLine("level: " + level);
		build();
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	public struct WindowRect { public int left, top, right, bottom; }

	[DllImport("user32.dll")]
	public static extern bool GetWindowRect(IntPtr window, out WindowRect rect);

	/// <summary>The screen mode, and the borderless window's size once ResolutionInit has set it through user32.</summary>
	static string Window() => "window: " + Screen.width + " x " + Screen.height + (Screen.fullScreen ? ", full screen" : "") + (Screen.showCursor ? "" : ", no cursor")
		+ (GetWindowRect(IntPtr.Zero, out WindowRect rect) && rect.right > rect.left ? ", borderless " + (rect.right - rect.left) + " x " + (rect.bottom - rect.top) : "");

	static string Report(string before)
	{
		string now = Window();
		if (now != before)
		{
			Console.WriteLine(now);
		}
		return now;
	}

	/// <summary>
	/// Each visible text at its screen point; the nearest of texts at one point comes first.
	/// </summary>
	static void Show()
	{
		foreach (TextMesh text in Host.Live<TextMesh>().Where(t => t.text != "" && (t.renderer == null || t.renderer.enabled))
			.OrderByDescending(t => Math.Round(t.transform.position.y, 2)).ThenBy(t => t.transform.position.x).ThenBy(t => t.transform.position.z))
		{
			Vector3 at = Camera.main.WorldToScreenPoint(text.transform.position);
			Console.WriteLine("  \"" + text.text + "\" at " + Math.Round(at.x) + " " + Math.Round(at.y));
		}
	}
}
