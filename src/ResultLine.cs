/*
 * Fills one results row with the customer's name and the item given. It marks the row correct when
 * that item's name equals the name of the right item.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultLine : MonoBehaviour
{
    [SerializeField]
    private Text customerText;

    [SerializeField]
    private Text itemText;

    [SerializeField]
    private Image correctnessImage;

    [SerializeField]
    private Sprite correctSprite;

    [SerializeField]
    private Sprite wrongSprite;

    public void SetValues(CustomerServiceResult result)
    {
        customerText.text = result.customerName;
        itemText.text = result.transferedObjectName;
        correctnessImage.sprite = result.transferedObjectName.Equals(result.correctObjectName) ? correctSprite : wrongSprite;
    }
}
