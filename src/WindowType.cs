/// <summary>
/// Names the three ways the game's window can be shown.
/// </summary>
public enum WindowType
{
	Windowed,
	FullScreen,
	Maximized
}
