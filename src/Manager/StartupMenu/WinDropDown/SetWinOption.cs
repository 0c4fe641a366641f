using UnityEngine;

namespace Manager.StartupMenu.WinDropDown
{
	/// <summary>
	/// One-shot: enabling it copies this option's window type into the shared options object and
	/// then disables it again.
	/// </summary>
	public class SetWinOption : MonoBehaviour 
	{
		private WinDropValue dropValue;
		private ResolutionOptions option;
		// Use this for initialization
		void Start()
		{
			option = GameObject.Find ("StartupOptions").GetComponent<ResolutionOptions>();
			dropValue = GetComponent<WinDropValue>();
		}

		// Update is called once per frame
		void Update()
		{
			if (enabled == true)
			{
				option.windowType = dropValue.windowType;
				enabled = false;
			}
		}
	}
}
