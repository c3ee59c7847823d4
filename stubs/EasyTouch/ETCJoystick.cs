// Stand-in for the EasyTouch joystick: no touch screen here, so whoever drives the game sets its
// axis values directly.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public ETCAxis axisX = new ETCAxis("Horizontal");
    public ETCAxis axisY = new ETCAxis("Vertical");
}
