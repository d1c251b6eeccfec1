/*
 * Shared asset that keeps hand-over records across scene loads, since ScriptableObject data
 * survives the switch between customer scenes. Rounds add records, the customer scene checks them
 * to hide items already used, and the results screen reads both the summary text and the records.
 * SetUp clears the list for a new game.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "ScoreObject", menuName = "Score object", order = 1)]
public class ScoreObject : ScriptableObject
{
    [SerializeField]
    private string[] resultStrings;

    private List<CustomerServiceResult> results;
    /// <summary>
    /// Ensures the list exists when the asset loads without SetUp having been called, while keeping
    /// existing records.
    /// </summary>
    private void OnEnable()
    {
        if(results==null)
        {
            results = new List<CustomerServiceResult>();
        }
    }

    public void SetUp()
    {
        results = new List<CustomerServiceResult>();
    }

    public void AddRecord(string customerName, string correctObject, string transferedObject)
    {
        results.Add(new CustomerServiceResult(customerName, correctObject, transferedObject));
    }

    public bool ObjectTransfered(string itemName)
    {
        for (int i = 0; i < results.Count; i++)
        {
            if (results[i].transferedObjectName.Equals(itemName))
            {
                return true;   
            }
        }
        return false;
    }

    /// <summary>
    /// Picks a summary string by the number of mismatched hand-overs, using the last string for any
    /// higher count. For example, with three strings and five mistakes, index 2 is returned. Zero
    /// mistakes use the first string.
    /// </summary>
    public string GetResults()
    {
        int mistakes = 0;
        for (int i = 0; i < results.Count; i++)
        {
            if (!results[i].correctObjectName.Equals(results[i].transferedObjectName))
            {
                mistakes++;
                continue;
            }
        }
        if(mistakes >= resultStrings.Length)
        {
            return resultStrings[resultStrings.Length - 1];
        }
        return resultStrings[mistakes];
    }

    /// <summary>
    /// Returns a copy of the list, so callers cannot change the stored records.
    /// </summary>
    public CustomerServiceResult[] Resuls
    {
        get
        {
            return results.ToArray();
        }
    }
}
