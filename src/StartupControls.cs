/*
 * Builds the startup menu's list of control bindings and hands it to ManagerControls. Start copies
 * ManagerControls.defaults, overlays bindings saved in PlayerPrefs, and makes one row per control
 * from the customControlPiece template, stacking the rows downward. Normal rows get two input
 * texts whose WaitForCustomInput components edit that control's inputs. Divider rows show only a
 * smaller, shifted name. On a later level load, the first time a Manager object is found, the
 * controls go to ManagerControls and are saved to PlayerPrefs, and this object is destroyed.
 */
using UnityEngine;

public class StartupControls : MonoBehaviour
{
	private CustomControl[] customControls;
	public float controlSpacing = .64f, dividerSpacing = .45f;
	public GameObject customControlPiece;
	private GameObject piecesParent;
	
	private TextMesh[] controlFirstInputs;
	private TextMesh[] controlSecondInputs;
	
	public static bool controlsSetupAlready = false;
	
	private int dividersNumber;
	
	private bool finishedLoading = false;

    void Awake()
    {
		G.ApplyStartupScreenSize();
    }

    void Start()
    {
		// Starts from copies of the defaults, so each entry has a name to look up in PlayerPrefs.
		SetControlsToDefault();
		CustomControl control;
		bool didSave;
		bool didUseDefaults = false;
		// Loading stops at the first control with no saved binding. The defaults are then
		// reapplied to every control, so saved bindings are used only when all controls have one.
		for(int i=0; i<customControls.Length; i++)
		{
			control = new CustomControl();
			control.controlName = customControls[i].controlName;
			didSave = control.LoadFromPlayerPrefs();
			if(didSave == true)
			{
				customControls[i].CopyControlToThis(control);
			}
			else 
			{ 
				i = customControls.Length;
				didUseDefaults = true;
			}
		}
		if(didUseDefaults == true)
		{
			// Fresh copies of the defaults, so a rebinding never changes ManagerControls.defaults.
			SetControlsToDefault();
		}
		
		piecesParent = GameObject.Find("MenuElements");
		// Both arrays are indexed like customControls; divider slots stay null.
		controlFirstInputs = new TextMesh[customControls.Length];
		controlSecondInputs = new TextMesh[customControls.Length];
		
	   for(int i = 0; i<customControls.Length; i++)
	   {
			// Normal rows step down by controlSpacing and each earlier divider by dividerSpacing.
			// For example, with 0.64 and 0.45, row 3 after one divider sits (3-1)*0.64 + 1*0.45 =
			// 1.73 below the template. dividersNumber counts only earlier rows, because
			// SetupControlPiece increments it after this offset is used.
			GameObject created = (GameObject)Instantiate(customControlPiece, customControlPiece.transform.position + new Vector3(0, -((i - dividersNumber) * controlSpacing + dividersNumber * dividerSpacing), 0), customControlPiece.transform.rotation);
			created.name = "CustomControl" + i;
			SetupControlPiece(i, customControls[i], created);
	   }
	   // The template is destroyed once every row has been cloned from it.
	   Destroy(customControlPiece);
	   
	   // From here on, SetControlsToDefault also rebinds the row buttons, which needs the text
	   // arrays built above.
	   finishedLoading = true;
    }
	
	/// <summary>
	/// Runs on each level load while this object exists. The static flag limits the handover to the
	/// first load that finds a Manager, for the whole run.
	/// </summary>
	void OnLevelWasLoaded()
	{
		GameObject manager = GameObject.Find("Manager");
		
		if(manager != null)
		{
			if(controlsSetupAlready == false)
			{
				ManagerControls managerControls = manager.GetComponent<ManagerControls>();

				controlsSetupAlready = true;
				// ManagerControls receives this array itself, so the loop below saves the same
				// entries the rows edited.
				managerControls.controls = customControls;
				managerControls.SetupControlsForUse();
				
				for(int i=0; i<managerControls.controls.Length; i++)
				{
					managerControls.controls[i].SetToPlayerPrefs();
				}
				//The one and only launch apart from loading that this is for!
				Destroy(gameObject);
			}
		}
	}
	
	
	
	void SetupControlPiece(int index, CustomControl control, GameObject controlPiece)
	{
		TextMesh nameMesh = controlPiece.transform.FindChild("Control").transform.FindChild("ControlText").GetComponent<TextMesh>();
		TextMesh firstMesh = controlPiece.transform.FindChild("FirstInput").transform.FindChild("InputText").GetComponent<TextMesh>();
		TextMesh secondMesh = controlPiece.transform.FindChild("SecondInput").transform.FindChild("InputText").GetComponent<TextMesh>();
		
		// The input buttons are named after their row, e.g. "CustomControl3first".
		firstMesh.transform.parent.name = controlPiece.name + "first";
		secondMesh.transform.parent.name = controlPiece.name + "second";
		
		nameMesh.text = control.controlName;
		
		if(control.type == CustomControl.ControlTypes.Normal)
		{
			firstMesh.GetComponent<WaitForCustomInput>().SetCustomInput(control.firstInput);
			firstMesh.text = InputClass.RemoveNotUsedWords(control.firstInput.inputName);
			controlFirstInputs[index] = firstMesh;

			secondMesh.GetComponent<WaitForCustomInput>().SetCustomInput(control.secondInput);
			secondMesh.text = InputClass.RemoveNotUsedWords(control.secondInput.inputName);
			controlSecondInputs[index] = secondMesh;
		}
		if(control.type == CustomControl.ControlTypes.Divider)
		{
			dividersNumber++;
			// Divider labels move 0.35 to the left and shrink to 80% of their font size,
			// truncated, so a size of 40 becomes 32.
			nameMesh.gameObject.transform.position += new Vector3(-.35f, 0, 0);
			nameMesh.fontSize = (int)(.8f * nameMesh.fontSize);
			Destroy(firstMesh.transform.parent.gameObject);
			Destroy(secondMesh.transform.parent.gameObject);
		}
		
		controlPiece.transform.parent = piecesParent.transform;
	}
	
	private void SetControlsToDefault()
	{
		customControls = new CustomControl[ManagerControls.defaults.Length];

		for (int i = 0; i < customControls.Length; i++)
		{
			Debug.Log(ManagerControls.defaults[i].firstInput.inputName);
			customControls[i] = new CustomControl();
			customControls[i].CopyControlToThis(ManagerControls.defaults[i]);
			// Before loading finishes the text arrays are still null, so only the data is reset.
			// After it, each Normal row's buttons are pointed at the new default input objects,
			// since the old ones are no longer in customControls.
			if (customControls[i].type == CustomControl.ControlTypes.Normal && finishedLoading == true)
			{
				TextMesh firstMesh = controlFirstInputs[i];
				TextMesh secondMesh = null;
				if (controlSecondInputs[i] != null)
				{
					secondMesh = controlSecondInputs[i];
				}
				firstMesh.GetComponent<WaitForCustomInput>().SetCustomInput(customControls[i].firstInput);
				if (controlSecondInputs[i] != null)
				{
					secondMesh.GetComponent<WaitForCustomInput>().SetCustomInput(customControls[i].secondInput);
				}
			}
		}
	}
	
	public void ResetControlsToDefault()
	{
		SetControlsToDefault();
		// Rebinding does not change the labels, so every input text is rewritten from the new
		// defaults.
		ReassesAllInputTexts();
	}
	
	private void ReassesAllInputTexts()
	{
		for(int i = 0; i < controlFirstInputs.Length; i++)
		{
			// Divider rows have no input texts, so they are skipped.
			if(customControls[i].type != CustomControl.ControlTypes.Divider)
			{
				controlFirstInputs[i].text = InputClass.RemoveNotUsedWords(customControls[i].firstInput.inputName);
				controlSecondInputs[i].text = InputClass.RemoveNotUsedWords(customControls[i].secondInput.inputName);
			}
		}
	}
}
