/*
 * Runs one customer round by switching between a free look-around view and a close-up inspection
 * view, then handling the item handed over. Picking an object in the look-around view opens the
 * close-up view with a copy of it. The close-up view's back button returns to looking around, and
 * its select button records the hand-over in the shared score asset. It then hides the customer,
 * stops picking, slides the item to the transfer point and shows the next-customer canvas. Items
 * already handed over in earlier rounds are hidden at start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraControls : MonoBehaviour
{
    [SerializeField]
    private RaycastPicker picker;

    [SerializeField]
    private LookAroundCamera lookAroundCamera;

    [SerializeField]
    private CloseUpCamera closeUpCamera;

    [SerializeField]
    private VRInputModule cheatSystem;

    [SerializeField]
    private UnityEngine.EventSystems.StandaloneInputModule originalSystem;

    [SerializeField]
    private Customer customer;

    [SerializeField]
    private Transform transferPosition;

    [SerializeField]
    private NextCustomerCavas nextCustomerCavas;

    [SerializeField]
    private ScoreObject scoreObject;

    /// <summary>
    /// Subscribes to the picker and close-up events and starts in look-around mode: close-up camera
    /// and next-customer canvas hidden, cursor locked and hidden, and VRInputModule handling UI
    /// input instead of the standard module.
    /// </summary>
    private void Awake()
    {
        closeUpCamera.gameObject.SetActive(false);
        nextCustomerCavas.gameObject.SetActive(false);
        picker.objectPicked += SwitchToCloseUp;
        closeUpCamera.BackButtonPressed += SwitchToLookAround;
        closeUpCamera.TransferPressed += TransferItem;
        // Add cheat
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        cheatSystem.enabled = true;
        originalSystem.enabled = false;
    }

    private void Start()
    {
        customer.ShowDefaultQuestion();
        RemoveTransfered();
    }

    /// <summary>
    /// Activates the close-up camera before handing it the object so its clone is set up on a live
    /// camera. It then frees and shows the cursor and returns UI input to the standard module so
    /// the close-up buttons can be clicked.
    /// </summary>
    private void SwitchToCloseUp(LostAndFoundObject closeUpObject)
    {
        closeUpCamera.gameObject.SetActive(true);
        closeUpCamera.SetCloseUpObject(closeUpObject);
        lookAroundCamera.gameObject.SetActive(false);
        // Cheat here

        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        cheatSystem.enabled = false;
        originalSystem.enabled = true;
    }

    /// <summary>
    /// Reverses SwitchToCloseUp, destroying the close-up clone before its camera is deactivated.
    /// </summary>
    private void SwitchToLookAround()
    {
        lookAroundCamera.gameObject.SetActive(true);
        closeUpCamera.Dispose();
        closeUpCamera.gameObject.SetActive(false);
        // back to cheat

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        cheatSystem.enabled = true;
        originalSystem.enabled = false;
    }

    /// <summary>
    /// Feeds the real mouse position to VRInputModule every frame, even while that module is
    /// disabled, so its stored position is current when it is re-enabled.
    /// </summary>
    private void Update()
    {
        //cheat here!!!
        cheatSystem.UpdateCursorPosition(Input.mousePosition);

    }

    /// <summary>
    /// Returns to look-around first so the clone is destroyed and the original item is visible for
    /// the slide animation. Disabling the picker stops further picks in this round.
    /// </summary>
    private void TransferItem(LostAndFoundObject item)
    {
        SwitchToLookAround();
        customer.IsCorrectItem(item);
        scoreObject.AddRecord(customer.CustomerName, customer.GetCorrectItem().ObjectName, item.ObjectName);
        customer.gameObject.SetActive(false);
        picker.enabled = false;
        StartCoroutine(TranferItemAndQuit(item));
    }

    /// <summary>
    /// Moves the original item from its position to transferPosition, then reveals the
    /// next-customer button. The lerp factor grows by deltaTime times the distance, so the move
    /// lasts about 1/distance seconds: for a distance of 4, each 0.02 s frame adds 0.08, and the
    /// move takes about 0.25 s.
    /// </summary>
    private IEnumerator TranferItemAndQuit(LostAndFoundObject item)
    {
        //move game object to below the game.
        Vector3 origin = item.transform.position;
        Vector3 target = transferPosition.position;
        float distance = Vector3.Distance(origin, target);
        for (float i = 0; i < 1; i = i + (Time.deltaTime * distance))
        {
            yield return new WaitForEndOfFrame();
            Vector3 current = Vector3.Lerp(origin, target, i);
            item.transform.position = current;
        }
        // Snaps to the exact target, because the last lerp step stops with i just below 1.
        item.transform.position = target;
        nextCustomerCavas.gameObject.SetActive(true);
    }

    /// <summary>
    /// Because the ScoreObject asset keeps its records across scene loads, this hides every
    /// LostAndFoundObject whose name matches an item handed over earlier. It matches by name, so
    /// all objects sharing that name are hidden.
    /// </summary>
    private void RemoveTransfered()
    {
        LostAndFoundObject[] objects = FindObjectsOfType<LostAndFoundObject>();
        foreach (var item in objects)
        {
            if (scoreObject.ObjectTransfered(item.ObjectName))
            {
                item.gameObject.SetActive(false);
            }
        }
    }

}
