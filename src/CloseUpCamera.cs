/*
 * Shows a copy of a picked object in front of a dedicated camera. The player can spin the copy
 * with the left mouse button and zoom with the scroll wheel. The back button and the select button
 * raise events that the caller handles. SetCloseUpObject must be called to create the copy; Update
 * does nothing until it is. Dispose destroys the copy again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CloseUpCamera : MonoBehaviour
{
    [SerializeField]
    private Transform defaultObjectPosition;

    [SerializeField]
    private float minVerticalAngle;

    [SerializeField]
    private float maxVerticalAngle;

    [SerializeField]
    private float rotationSpeed;

    [SerializeField]
    private Transform rotationPivot;

    [SerializeField]
    private Button backButton;

    [SerializeField]
    private Button selectButton;

    [SerializeField]
    private Customer customer;

    [SerializeField]
    private float startingZoom;

    [SerializeField]
    private Transform zoomStart;

    [SerializeField]
    private Transform zoomEnd;

    public event Action BackButtonPressed;

    public event Action<LostAndFoundObject> TransferPressed;

    private float currentVerticalAngle;

    /// <summary>
    /// Instance shown and rotated in this view; null when nothing is displayed.
    /// </summary>
    private LostAndFoundObject closeUpClone;

    /// <summary>
    /// Scene object the clone was made from; this is what TransferPressed reports.
    /// </summary>
    private LostAndFoundObject original;

    /// <summary>
    /// Interpolation factor from 0 at zoomStart to 1 at zoomEnd.
    /// </summary>
    private float currentZoom;

    private void Awake()
    {
        backButton.onClick.AddListener(BackButtonClick);
        selectButton.onClick.AddListener(SelectButtonClick);
    }

    /// <summary>
    /// Materials are reverted before cloning so the copy does not start with the picker's
    /// highlight, and the copy's own Awake records the reverted materials as its originals.
    /// Parenting the clone to rotationPivot lets horizontal input spin the pivot while vertical
    /// tilt is applied to the clone itself.
    /// </summary>
    public void SetCloseUpObject(LostAndFoundObject closeUpObject)
    {
        original = closeUpObject;
        closeUpObject.RevertMaterials();
        closeUpClone = Instantiate(closeUpObject);
        closeUpClone.transform.position = defaultObjectPosition.position;
        rotationPivot.rotation = defaultObjectPosition.rotation;
        closeUpClone.transform.SetParent(rotationPivot);
        currentVerticalAngle = 0;
        currentZoom = startingZoom;
        Vector3 zoomPosition = Vector3.Lerp(zoomStart.position, zoomEnd.position, startingZoom);
        transform.position = zoomPosition;
    }

    public void Dispose()
    {
        if (closeUpClone != null)
        {
            Destroy(closeUpClone.gameObject);
            closeUpClone = null;
        }
    }

    /// <summary>
    /// While the left button is held, horizontal motion turns the pivot freely. A vertical step is
    /// applied only if it keeps the tracked angle inside min and max. A step that would overshoot
    /// is dropped completely, so the tilt can stop short of the limit.
    /// </summary>
    private void Update()
    {
        if (closeUpClone != null)
        {
            if (Input.GetMouseButton(0))
            {
                //Left and right
                float horizontal = Input.GetAxis("Mouse X");
                float vertical = Input.GetAxis("Mouse Y");
                rotationPivot.transform.Rotate(-horizontal * Vector3.up * rotationSpeed * Time.deltaTime);
                // up and down
                float rotation = -vertical * Time.deltaTime * rotationSpeed;
                if (currentVerticalAngle + rotation >= minVerticalAngle && currentVerticalAngle + rotation <= maxVerticalAngle)
                {
                    closeUpClone.transform.Rotate(Vector3.right * rotation);
                    currentVerticalAngle += rotation;
                }
            }
            //camera changes
            currentZoom += Input.mouseScrollDelta.y*Time.deltaTime;
            currentZoom = Mathf.Clamp(currentZoom, 0, 1);
            Vector3 zoomPosition = Vector3.Lerp(zoomStart.position, zoomEnd.position, currentZoom);
            transform.position = zoomPosition;
        }
    }

    private void BackButtonClick()
    {
        BackButtonPressed?.Invoke();
    }

    private void SelectButtonClick()
    {
        TransferPressed?.Invoke(original);
    }
}
