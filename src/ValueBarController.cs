/*
 * A horizontal slider. While this bar is hovered and the left button is held, the selector follows
 * the mouse's world x within the bar's span, and its position is stored as a 0 to 1 fraction in
 * barValue.theFloat. When the drag ends, the fraction is written to PlayerPrefs under saveID if
 * saving is on. A click plays the parent's AudioSource, if there is one.
 */
using UnityEngine;
using MenuObject.Bases;

public class ValueBarController : HoverPressBase
{
    public GameObject selector;

    public ValueBarValue barValue;
    public AudioSource audioSource;

    float originalX;
    float minPos;
    float maxPos;

    bool oldHeld;
    bool held = true;

    void Start()
    {
        audioSource = transform.parent.GetComponent<AudioSource>();

        originalX = selector.transform.position.x;
        // The span is centred on the selector's starting x and is as wide as this object's local x
        // scale; for example, x 2 with scale 4 gives 0 to 4.
        minPos = originalX - (transform.localScale.x / 2);
        maxPos = originalX + (transform.localScale.x / 2);

        // Turns the stored fraction back into an x position: 0.25 over 0 to 4 gives 1.
        SetValueAndSelector(((maxPos - minPos) * barValue.theFloat) + minPos);

        
    }
    void Update()
    {
        held = false;
        if (G.dropDownHovering == transform.parent.name && Input.GetMouseButton(0))
        {
            held = true;
            SetValueAndSelector(Camera.main.ScreenToWorldPoint(Input.mousePosition).x);
        }
        // Saving happens once, on the first frame after the button is released.
        if (!held && oldHeld)
        {
            if (barValue.useSaving)
            {
                PlayerPrefs.SetFloat(barValue.saveID, barValue.theFloat);
            }
        }
        oldHeld = held;
    }

    void SetValueAndSelector(float xPos)
    {
        Vector3 newPos = selector.transform.position;
            
        newPos.x = xPos;
        // Clamping keeps the fraction below within 0 to 1 even when the mouse leaves the bar
        // mid-drag.
        if (newPos.x < minPos)
        {
            newPos.x = minPos;
        }
        if (newPos.x > maxPos)
        {
            newPos.x = maxPos;
        }

        selector.transform.position = newPos;
        barValue.theFloat = (newPos.x - minPos) / (maxPos - minPos);
    }

    public override void Clicked()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }

    public override bool HoverCondition()
    {
        return true;
    }
}
