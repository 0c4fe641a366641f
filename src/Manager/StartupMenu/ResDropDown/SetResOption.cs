using UnityEngine;

namespace Manager.StartupMenu.ResDropDown
{
	/// <summary>
	/// One-shot: enabling it copies this option's resolution into the shared options object and
	/// then disables it again.
	/// </summary>
	public class SetResOption : MonoBehaviour 
	{
		private ResDropValue dropValue;
		private ResolutionOptions option;
		// Use this for initialization
		void Start()
		{
			option = GameObject.Find ("StartupOptions").GetComponent<ResolutionOptions>();
			dropValue = GetComponent<ResDropValue>();
		}

		// Update is called once per frame
		void Update()
		{
			if (enabled == true)
			{
				option.resolution = dropValue.resolution;
				enabled = false;
			}
		}
	}
}
