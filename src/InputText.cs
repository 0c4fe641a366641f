/*
 * A clickable text field. Clicked starts editing and shows the "Flashy" bar. While editing, Update
 * appends letter, digit, space and optional period key presses, repeats backspace with a shrinking
 * delay, and trims the text to maxCharacters. A left click, Return or keypad Enter ends editing.
 * The text is copied to a TextMesh under the same parent every frame, edited or not.
 */
using UnityEngine;
using MenuObject.Bases;

public class InputText : HoverPressBase
{
    public string text;
    public int maxCharacters;

    TextMesh textDisplay;
    GameObject flashyBar;

    /// <summary>
    /// True between Clicked and the next cancel; only then is keyboard input read.
    /// </summary>
    bool waitingForInput;
    bool clickedThisFrame;

    public bool allCaps;
    public bool alphaEnabled = true, numericEnabled = true, periodsEnabled;
    KeyCode[] AllAlpha = { 
        KeyCode.A, KeyCode.B, KeyCode.C, KeyCode.D, KeyCode.E, KeyCode.F, KeyCode.G, KeyCode.H, KeyCode.I, KeyCode.J, KeyCode.K, KeyCode.L, KeyCode.M,
        KeyCode.N, KeyCode.O, KeyCode.P, KeyCode.Q, KeyCode.R, KeyCode.S, KeyCode.T, KeyCode.U, KeyCode.V, KeyCode.W, KeyCode.X, KeyCode.Y, KeyCode.Z };
    KeyCode[] AllNumeric = {
        KeyCode.Alpha0, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9,
        KeyCode.Keypad0, KeyCode.Keypad1, KeyCode.Keypad2, KeyCode.Keypad3, KeyCode.Keypad4, KeyCode.Keypad5, KeyCode.Keypad6, KeyCode.Keypad7, KeyCode.Keypad8, KeyCode.Keypad9 };

    /// <summary>
    /// Backspace auto-repeat state: backDelay is the current gap between deletions (0 means the key
    /// is not held), and backTimer counts down to the next deletion.
    /// </summary>
    float backDelay;
    float initialBackDelay = .4f;
    float backTimer;
    float shortestBackDelay = .075f;
    float backDelayReduction = .6f;

    void Start()
    {
        waitingForInput = false;
        textDisplay = transform.parent.GetComponentInChildren<TextMesh>();
        flashyBar = transform.parent.FindChild("Flashy").gameObject;
        flashyBar.SetActive(false);
    }
    void Update()
    {
        if (waitingForInput)
        {
            if (alphaEnabled)
            {
                // Only the first pressed key in each list is taken per frame, so two letters
                // pressed in the same frame add one character.
                text += AlphaAllInputs();
            }
            if (numericEnabled)
            {
                text += NumbericAllInputs();
            }
            if (Input.GetKey(KeyCode.Backspace) && text.Length > 0)
            {
                //custom script delays

                if (backDelay == 0)
                {
                    backDelay = initialBackDelay;
                    backTimer = 0;
                }
                if (backTimer <= 0)
                {
                    backDelay *= backDelayReduction;
                    if (backDelay < shortestBackDelay)
                    {
                        backDelay = shortestBackDelay;
                    }
                    backTimer += backDelay;
                    text = text.Substring(0, text.Length - 1);
                }
                backTimer -= Time.deltaTime;
            }
            else
            {
                // Releasing backspace, or emptying the text, resets the repeat so the next press
                // deletes immediately.
                backDelay = 0;
            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                text += " ";
            }
            if (periodsEnabled && Input.GetKeyDown(KeyCode.Period))
            {
                text += ".";
            }
            // Truncation runs after all additions, so text over the limit is cut back in the same
            // frame; 0 or less means no limit.
            if (maxCharacters > 0 && text.Length > maxCharacters)
            {
                text = text.Substring(0, maxCharacters); //max length reached
            }
        }
        textDisplay.text = text;
        // Update runs before the base LateUpdate. A left click on this field first cancels here,
        // then Clicked in that frame's LateUpdate reopens editing, so the field stays active. A
        // click elsewhere only cancels.
        if (CancelCondition() && !clickedThisFrame)
        {
            waitingForInput = false;
            flashyBar.SetActive(false);
        }
        clickedThisFrame = false;
    }
    public override void Clicked()
    {
        flashyBar.SetActive(true);
        clickedThisFrame = true;
        waitingForInput = true;
    }
    public override bool HoverCondition()
    {
        return true;
    }
    public bool CancelCondition()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            return true;
        }
        return false;
    }
    public bool Capitalization()
    {
        // Shift gives capitals for the letter keys only; digits are unaffected.
        if (allCaps || Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift))
        {
            return true;
        }
        return false;
    }
    public string AlphaAllInputs()
    {
        for (int a = 0; a < AllAlpha.Length; a++)
        {
            string output = AlphaSingleInput(AllAlpha[a]);
            if (output != string.Empty)
            {
                return output;
            }
        }
        return string.Empty;
    }
    public string AlphaSingleInput(KeyCode keycode)
    {
        if (Input.GetKeyDown(keycode))
        {
            if (Capitalization())
            {
                // A letter KeyCode's name is its single letter, so case is set by ToUpper or
                // ToLower.
                return keycode.ToString().ToUpper();
            }
            else
            {
                return keycode.ToString().ToLower();
            }
        }
        return string.Empty;
    }
    public string NumbericAllInputs()
    {
        for (int a = 0; a < AllNumeric.Length; a++)
        {
            string output = NumericSingleInput(AllNumeric[a]);
            if (output != string.Empty)
            {
                return output;
            }
        }
        return string.Empty;
    }
    public string NumericSingleInput(KeyCode keycode)
    {
        if (Input.GetKeyDown(keycode))
        {
            string output = keycode.ToString();
            // The last character of a name such as Alpha5 or Keypad5 is the digit.
            return output.Substring(output.Length - 1);
        }
        return string.Empty;
    }
}
