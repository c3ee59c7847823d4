// Stand-in for EasyTouch's ETCInput: reads the active joysticks and buttons by name.
using UnityEngine;

public static class ETCInput
{
    /// <summary>
    /// The value of the named axis of an active joystick; 0 when none has it.
    /// </summary>
    public static float GetAxis(string axisName)
    {
        foreach (ETCJoystick joystick in Object.FindObjectsOfType<ETCJoystick>())
        {
            if (joystick.axisX.name == axisName)
            {
                return joystick.axisX.axisValue;
            }
            if (joystick.axisY.name == axisName)
            {
                return joystick.axisY.axisValue;
            }
        }
        return 0f;
    }

    public static bool GetAxisPressedRight(string axisName)
    {
        return GetAxis(axisName) > 0f;
    }

    public static bool GetAxisPressedLeft(string axisName)
    {
        return GetAxis(axisName) < 0f;
    }

    public static bool GetAxisPressedUp(string axisName)
    {
        return GetAxis(axisName) > 0f;
    }

    public static bool GetAxisPressedDown(string axisName)
    {
        return GetAxis(axisName) < 0f;
    }

    /// <summary>
    /// Whether an active button of that name is held down.
    /// </summary>
    public static bool GetButton(string buttonName)
    {
        foreach (ETCButton button in Object.FindObjectsOfType<ETCButton>())
        {
            if (button.gameObject.name == buttonName && button.pressed)
            {
                return true;
            }
        }
        return false;
    }
}
