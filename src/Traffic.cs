/*
 * Supplies car routes. Each route is a transform whose children are its points, and getPath
 * returns the points' world positions from a start index to the route's end.
 */
using UnityEngine;

public class Traffic : MonoBehaviour
{
    public static Traffic Instance;

    // One per route; the route's points are its children.
    public Transform[] waypointArray;

    void Awake()
    {
        Instance = this;
    }

    public Vector3[] getPath(int waypointIndex, int startIndex)
    {
        var route = waypointArray[waypointIndex];
        // A route of three points with start 1 gives two positions.
        var path = new Vector3[route.childCount - startIndex];
        for (int i = startIndex; i < route.childCount; i++)
        {
            path[i - startIndex] = route.GetChild(i).position;
        }
        return path;
    }
}
