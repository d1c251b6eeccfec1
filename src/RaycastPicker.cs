using System;
using UnityEngine;

/// <summary>
/// This class uses a raycast and a fixed pointer
/// to pick the game object we want
/// </summary>
public class RaycastPicker : MonoBehaviour
{
    /// <summary>
    /// used to decide which layers to pick from
    /// </summary>
    [SerializeField]
    private LayerMask rayMask;

    /// <summary>
    /// Length of the picking ray
    /// </summary>
    [SerializeField]
    private float rayLength;

    [SerializeField]
    private Material highlightMaterial;

    public event Action<LostAndFoundObject> objectPicked;

    private RaycastHit hit;

    private LostAndFoundObject lostAndFound;

    /// <summary>
    /// Casts along this transform's forward, so picking follows the view centre rather than the
    /// mouse.
    /// </summary>
    private void Update()
    {
        //Ray for the picking.
        Vector3 origin = transform.position;
        Vector3 direction = transform.forward;
        if (Physics.Raycast(new Ray(origin, direction), out hit, rayLength, rayMask))
        {
            //someting was hit
            LostAndFoundObject current = hit.collider.GetComponentInParent<LostAndFoundObject>();
            if (current != null)
            {

                // When the aim moves to a new item, the old one is reverted before the new one is
                // highlighted, so only one item stays highlighted.
                if (lostAndFound != null && !current.Equals(lostAndFound))
                {
                    lostAndFound.RevertMaterials();
                    lostAndFound = current;
                    lostAndFound.HighLigth(highlightMaterial);
                }
                else
                {
                    lostAndFound = current;
                    lostAndFound.HighLigth(highlightMaterial);
                }
                //we hit the lost and found object, we need to check mouse click to notify.
                if (Input.GetMouseButtonUp(0))
                {
                    objectPicked?.Invoke(lostAndFound);
                }
            }
            else if (lostAndFound != null)
            {
                lostAndFound.RevertMaterials();
                lostAndFound = null;
            }
        }
        else if (lostAndFound != null)
        {
            lostAndFound.RevertMaterials();
            lostAndFound = null;
        }
    }
}
