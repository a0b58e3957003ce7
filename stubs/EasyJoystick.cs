// Plain stand-in of the on-screen joystick asset (outside code): not the asset; it reads no touch.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public bool enable = true;
}
