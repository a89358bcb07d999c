// Stand-ins for the outside scripts the game uses but does not hold: Unity's standard character
// assets (CharacterMotor, MouseLook, CameraBob) and a community GUI combo box. Only the members the
// game calls, doing that much for real.
using UnityEngine;

[System.Serializable]
public class CharacterMotorMovement
{
    public float maxForwardSpeed = 10;
}

/// <summary>While canControl, moves its object by inputMoveDirection at maxForwardSpeed.</summary>
public class CharacterMotor : MonoBehaviour
{
    public bool canControl = true;
    public Vector3 inputMoveDirection;
    public bool inputJump;
    public CharacterMotorMovement movement = new CharacterMotorMovement();

    void Update()
    {
        if (canControl) transform.position += inputMoveDirection * movement.maxForwardSpeed * Time.deltaTime;
    }
}

/// <summary>Turns its object by the "Mouse X" / "Mouse Y" axes: yaw on an object without a Camera;
/// on a camera, its own pitch, written each frame with roll 0.</summary>
public class MouseLook : MonoBehaviour
{
    public float sensitivityX = 15, sensitivityY = 15;
    public float pitch;

    void Update()
    {
        if (GetComponent<Camera>() == null)
            transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
        else
        {
            pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * sensitivityY, -60, 60);
            transform.localEulerAngles = new Vector3(pitch, transform.localEulerAngles.y, 0);
        }
    }
}

/// <summary>The head bob; the game only switches it on and off.</summary>
public class CameraBob : MonoBehaviour { }

/// <summary>A drop-down list drawn with GUI; the game only builds one.</summary>
public class ComboBox
{
    public Rect rect;
    public GUIContent selected;
    public GUIContent[] list;

    public ComboBox(Rect rect, GUIContent buttonContent, GUIContent[] listContent, string buttonStyle, string boxStyle, GUIStyle listStyle)
    {
        this.rect = rect; selected = buttonContent; list = listContent;
    }
}
