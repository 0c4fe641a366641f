/*
 * Abstract part that a DropDownController requires on its own object: it generates the options,
 * then sets up each cloned option with its value.
 */
using UnityEngine;

namespace MenuObject.DropDownMenu
{
    public abstract class ControllerOptionsBase : MonoBehaviour
    {
        public abstract void GenerateOptions();
        public abstract void SetupOption(GameObject option, DropValueBase dropValue);
    }
}
