/*
 * Records one hand-over, holding the customer, the object that was right for them and the object
 * actually given; results compare the two names.
 */
using UnityEngine;

public struct CustomerServiceResult
{
    public string customerName;
    public string correctObjectName;
    public string transferedObjectName;
    public CustomerServiceResult(string customerName, string correctObjectName, string transferedObjectName)
    {
        this.customerName = customerName;
        this.correctObjectName = correctObjectName;
        this.transferedObjectName = transferedObjectName;
    }

}
