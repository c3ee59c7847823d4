using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Copies of one template. An inactive copy is free and is handed out again.
/// </summary>
public class ObjectPool
{
    private GameObject prefab;
    private List<GameObject> objects = new List<GameObject>();

    public ObjectPool(GameObject prefab)
    {
        this.prefab = prefab;
    }

    /// <summary>
    /// A free copy, or a new one; either way inactive, for the caller to set up and show.
    /// </summary>
    public GameObject Obtain()
    {
        foreach (GameObject o in objects)
        {
            if (!o.activeSelf)
            {
                return o;
            }
        }
        GameObject copy = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        copy.SetActive(false);
        objects.Add(copy);
        return copy;
    }

    public void FreeAll()
    {
        foreach (GameObject o in objects)
        {
            o.SetActive(false);
        }
    }
}
