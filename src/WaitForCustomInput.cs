/*
 * Rebinds one input while enabled. On the first frame it remembers G.waitForInput, starts
 * AllInputs.WaitForInput and shows "[ press any ]". It ends when G.waitForInput no longer equals
 * the remembered input, copying the new input into the bound InputClass. From the second frame on,
 * a left click also ends it without a copy. Either way the label shows the bound input's name and
 * the component disables itself.
 */
using UnityEngine;

public class WaitForCustomInput : MonoBehaviour
{
	private InputClass customInput;
	private bool waitingForInput;
	private InputClass oldInput;
	private TextMesh buttonText;
	private int frameCounter;
	
	public void SetCustomInput(InputClass input)
	{
		customInput = input;
	}
	
	void Update()
	{
		if(enabled == true)
		{
			if(frameCounter == 0)
			{
				oldInput = G.waitForInput;
				waitingForInput = true;
				StartCoroutine(AllInputs.WaitForInput());
				if(transform.parent.FindChild("InputText") != null)
				{ buttonText = transform.parent.FindChild("InputText").GetComponent<TextMesh>(); }
				else { buttonText = null; }
			}
		}
		if(waitingForInput == true)
		{
			if(buttonText != null)
			{ buttonText.text = "[ press any ]"; }
			
			// The left-click check starts on the second frame, since frameCounter is 0 on the
			// first.
			if(frameCounter >= 1)
			{
				if(Input.GetMouseButtonDown(0)) { waitingForInput = false; }
			}
			
			if(oldInput != G.waitForInput)
			{
				waitingForInput = false;
				customInput.CopyInputToThis(G.waitForInput);
				if(buttonText != null)
				{ buttonText.text = InputClass.RemoveNotUsedWords(G.waitForInput.inputName); }
			}
			frameCounter++;
		}
		if(waitingForInput == false)
		{
			frameCounter = 0;
			if(buttonText != null)
			{ buttonText.text = InputClass.RemoveNotUsedWords(customInput.inputName); }
			enabled = false;
		}
	}
}
