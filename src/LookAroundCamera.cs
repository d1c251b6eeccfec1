using UnityEngine;

/// <summary>
/// Simple camera control
/// </summary>
public class LookAroundCamera : MonoBehaviour
{
    /// <summary>
    /// maximum vertical angle for the camera
    /// </summary>
    [SerializeField]
    private float maxVerticalAngle;

    /// <summary>
    /// minimum vertical angle for the camera
    /// </summary>
    [SerializeField]
    private float minVerticalAngle;

    /// <summary>
    /// angle when starting the game up
    /// </summary>
    [SerializeField]
    private float startingVerticalAngle;

    /// <summary>
    /// same thing as vertical.
    /// </summary>
    [SerializeField]
    private float minHorizontalAngle;

    [SerializeField]
    private float maxHorizontalAngle;

    [SerializeField]
    private float startingHorizontalAngle;

    /// <summary>
    /// multiplier for control speed
    /// </summary>
    [SerializeField]
    private float cameraSensitivity;

    [SerializeField]
    private Transform cameraTransform;

    private float currentVerticalAngle;
    private float currentHorizontalAngle;

    /// <summary>
    /// Set the starting angles.
    /// </summary>
    private void Awake()
    {
        currentVerticalAngle = startingVerticalAngle;
        currentHorizontalAngle = startingHorizontalAngle;
    }

    /// <summary>
    /// Take in input from the user
    /// and use it to control the camera 
    /// </summary>
    private void Update()
    {
        float horizontal = Input.GetAxis("Mouse X");
        // Both axes are scaled by deltaTime and sensitivity. Vertical is negated so that moving
        // the mouse up tilts the view up.
        float vertical = -Input.GetAxis("Mouse Y") * Time.deltaTime * cameraSensitivity;
        float rotationHorizontal = horizontal * Time.deltaTime * cameraSensitivity;
        if (currentVerticalAngle + vertical >= minVerticalAngle && currentVerticalAngle + vertical <= maxVerticalAngle)
        {
            cameraTransform.Rotate(Vector3.right * vertical);
            currentVerticalAngle += vertical;
        }

        // Yaw turns this object and pitch turns cameraTransform, so the two rotations don't
        // interfere. A step past a limit is dropped rather than clamped.
        if (currentHorizontalAngle + rotationHorizontal >= minHorizontalAngle && currentHorizontalAngle + rotationHorizontal <= maxHorizontalAngle)
        {
            transform.Rotate(Vector3.up * rotationHorizontal);
            currentHorizontalAngle += rotationHorizontal;
        }
    }
}
