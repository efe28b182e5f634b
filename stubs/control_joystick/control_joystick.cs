// Stand-in for the touch joystick, a device: the host sets the stick's direction.
using System;
using UnityEngine;

public class control_joystick : MonoBehaviour
{
    public Vector2 direction;

    public float force(bool normalized) => Math.Min(1f, (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y));

    // The stick's angle in degrees counter-clockwise from the right, 0 when it is released.
    public float GetAngle(bool degrees, bool positive, int digits) =>
        force(true) == 0 ? 0 : (float)Math.Round((Math.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 360) % 360, digits);
}
