using UnityEngine;

/// <summary>
/// Shows one of two looks: onLook while Toggle is true, offLook while it is false.
/// </summary>
public class ToggleButton : MonoBehaviour
{
    public GameObject onLook, offLook;
    private bool toggle;

    public bool Toggle
    {
        get { return toggle; }
        set
        {
            toggle = value;
            onLook.SetActive(value);
            offLook.SetActive(!value);
        }
    }
}
