/*
 * Applies the chosen resolution and window mode once per run. Start sets the static
 * G.resolutionSet flag, so any later instance destroys itself instead. It takes ResolutionOptions
 * from the StartupOptions object. If that object is missing, it adds a new component, whose Awake
 * supplies 800 x 600 windowed, and then calls ResolutionSetup. Windowed and FullScreen go through
 * Screen.SetResolution. Maximized hides the cursor and starts a coroutine that uses Win32 calls to
 * restyle the foreground window and size it to the whole display.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;

public class ResolutionInit : MonoBehaviour
{
    const uint SWP_SHOWWINDOW = 0x0040;
    private const int GWL_STYLE = -16;
    const int WS_BORDER = 0x00000001;

    [DllImport("user32.dll")]
    static extern System.IntPtr SetWindowLong(System.IntPtr hwnd, int nIndex, int dwNewLong);
    [DllImport("user32.dll")]
    static extern bool SetWindowPos(System.IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
    [DllImport("user32.dll")]
    private static extern System.IntPtr GetForegroundWindow();

    public ResolutionOptions options;

    GameObject startupOptions;

    void Awake()
    {
        startupOptions = GameObject.Find("StartupOptions");
    }

    void Start()
    {
        if (G.resolutionSet == false)
        {
            // The flag is set before setup runs, so this branch is taken by only the first
            // instance that starts.
            G.resolutionSet = true;

            if (startupOptions != null)
                options = startupOptions.GetComponent<ResolutionOptions>();
            else
                options = gameObject.AddComponent<ResolutionOptions>();

            ResolutionSetup();
        }
        else
        {
            Destroy(this);
        }
    }

    public void ResolutionSetup()
    {
        //Set the resolution of the game once at the beginning and do not touch it again

        if (options.windowType == WindowType.Windowed)
        {
            Screen.SetResolution((int)options.resolution.width, (int)options.resolution.height, false);
        }
        else if (options.windowType == WindowType.FullScreen)
        {
			Screen.SetResolution((int)options.resolution.width, (int)options.resolution.height, true);
        }
			
        else if (options.windowType == WindowType.Maximized)
        {
			Screen.showCursor = false;
			StartCoroutine(WindowsMaximized());
        }
    }
	
	public IEnumerator WindowsMaximized()
	{
		// Two end-of-frame waits pass before the foreground window is read and changed.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		// The rect starts at the top-left corner (0, 0) and spans the current display resolution,
		// e.g. 1920 x 1080.
		Rect screenPosition = new Rect(0, 0, 0, 0);
		screenPosition.width = Screen.currentResolution.width;
		screenPosition.height = Screen.currentResolution.height;
		
		// Replaces the window style through GWL_STYLE, then moves and resizes the window to cover
		// the rect and shows it.
		SetWindowLong(GetForegroundWindow(), GWL_STYLE, WS_BORDER);
		SetWindowPos(GetForegroundWindow(), 0, (int)screenPosition.x, (int)screenPosition.y, 
			(int)screenPosition.width, (int)screenPosition.height, SWP_SHOWWINDOW);
		
		SetWindowLong(GetForegroundWindow(), GWL_STYLE, WS_BORDER);
		SetWindowPos(GetForegroundWindow(), 0, (int)screenPosition.x, (int)screenPosition.y,
			(int)screenPosition.width, (int)screenPosition.height, SWP_SHOWWINDOW);
		yield return null;
	}
}
