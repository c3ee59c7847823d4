using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start's typed commands, one a line:
/// wait N (run N frames); stick X Y N (hold the joystick at X, Y for N frames, then let go);
/// fire (press the fire button for one frame); tap Type.Method [n] (press a UI button: call that
/// public handler of the scene's component of that type, with n if given); show (print the screen).
/// </summary>
public class Commands
{
    /// <summary>
    /// A new scene, woken and run for one frame, so the game is on its menu.
    /// </summary>
    public Commands(int seed = 0)
    {
        Engine.Reset(seed);
        SceneBuilder.Build();
        Engine.Frame();
    }

    public void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                Engine.Frames(int.Parse(words[1]));
                break;
            case "stick":
                ETCJoystick joystick = Find<ETCJoystick>();
                joystick.axisX.axisValue = float.Parse(words[1], CultureInfo.InvariantCulture);
                joystick.axisY.axisValue = float.Parse(words[2], CultureInfo.InvariantCulture);
                Engine.Frames(int.Parse(words[3]));
                joystick.axisX.axisValue = joystick.axisY.axisValue = 0f;
                break;
            case "fire":
                ETCButton button = Find<ETCButton>();
                button.pressed = true;
                Engine.Frame();
                button.pressed = false;
                break;
            case "tap":
                string[] target = words[1].Split('.');
                Component handler = Find(target[0]);
                object[] args = words.Length > 2 ? new object[] { int.Parse(words[2]) } : new object[0];
                handler.GetType().GetMethod(target[1], BindingFlags.Public | BindingFlags.Instance).Invoke(handler, args);
                break;
            case "show":
                Engine.Output.Write(Display.Show());
                break;
            default:
                Engine.Output.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// The scene's first component of type T, active or not.
    /// </summary>
    public static T Find<T>() where T : Component
    {
        return (T)Find(typeof(T).Name);
    }

    private static Component Find(string typeName)
    {
        foreach (GameObject o in Engine.Objects)
        {
            Component found = o.GetComponent(typeName);
            if (found != null)
            {
                return found;
            }
        }
        throw new ArgumentException("no " + typeName + " in the scene");
    }
}
