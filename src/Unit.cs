/*
 * Keeps a static list of units. Awake fills a missing box collider or rigidbody from the same
 * object and adds the unit, OnDestroy removes it, and MainReset empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Unit : MonoBehaviour
{
    public static List<Unit> InstanceArray = new List<Unit>();

    public BoxCollider boxCollider;
    public Rigidbody rigidbody;

    void Awake()
    {
        if (!boxCollider)
        {
            boxCollider = GetComponent<BoxCollider>();
        }
        if (!rigidbody)
        {
            rigidbody = GetComponent<Rigidbody>();
        }
        InstanceArray.Add(this);
    }
    void OnDestroy()
    {
        InstanceArray.Remove(this);
    }

    public static void MainReset()
    {
        InstanceArray.Clear();
    }
}
