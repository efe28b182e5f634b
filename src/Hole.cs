/*
 * Registers each Hole in a static list from Awake until OnDestroy removes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hole : MonoBehaviour
{
    public static List<Hole> InstanceArray = new List<Hole>();

    void Awake()
    {
        InstanceArray.Add(this);
    }
    void OnDestroy()
    {
        InstanceArray.Remove(this);
    }
}
