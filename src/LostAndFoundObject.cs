/*
 * Lets an object be highlighted and then restored. Awake records each child renderer's shared
 * material. HighLigth puts one material on every such renderer, and RevertMaterials puts back the
 * recorded ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class LostAndFoundObject : MonoBehaviour
{
    [SerializeField]
    private string objectName;

    public string ObjectName
    {
        get
        {
            return objectName;
        }
    }

    /// <summary>
    /// Filled once in Awake, so renderers added later are not affected by highlighting.
    /// </summary>
    private Dictionary<Renderer, Material> rendererToMaterial;

    private void Awake()
    {
        rendererToMaterial = new Dictionary<Renderer, Material>();
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (var item in renderers)
        {
            // Shared materials are swapped, so no per-renderer material instances are created.
            Material sharedMaterial = item.sharedMaterial;
            rendererToMaterial.Add(item, sharedMaterial);
        }
    }

    public void HighLigth(Material highlightMaterial)
    {
        foreach (var item in rendererToMaterial.Keys)
        {
            item.sharedMaterial = highlightMaterial;
        }
    }

    public void RevertMaterials()
    {
        foreach (var item in rendererToMaterial.Keys)
        {
            item.sharedMaterial = rendererToMaterial[item];
        }
    }

}
