/*
 * Empty marker component; the controller makes one option for each instance on its object and
 * passes it to SetupOption.
 */
using UnityEngine;

namespace MenuObject.DropDownMenu
{
    public class DropValueBase : MonoBehaviour
    {

    }
}
