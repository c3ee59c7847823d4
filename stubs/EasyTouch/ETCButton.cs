// Stand-in for the EasyTouch button: whoever drives the game sets pressed directly. It is known by
// its object's name.
using UnityEngine;

public class ETCButton : MonoBehaviour
{
    public bool pressed;
}
