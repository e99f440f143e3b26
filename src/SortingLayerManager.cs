/*
 * Keeps a list of objects in drawing order. UpdateOrders puts every renderer of those objects on
 * one sorting layer, each object ten orders above the one before it, its own renderers in
 * hierarchy order within those ten.
 */
using UnityEngine;
using System.Collections.Generic;

public class SortingLayerManager : MonoBehaviour
{
    private List<GameObject> elements = new List<GameObject>();

    public void Clear()
    {
        elements.Clear();
    }

    public void AddElement(GameObject go)
    {
        elements.Add(go);
    }

    public void UpdateOrders(string sortingLayerName, int startOrder = 0)
    {
        for (int i = 0; i < elements.Count; i++)
        {
            Renderer[] renderers = elements[i].GetComponentsInChildren<Renderer>(true);
            for (int j = 0; j < renderers.Length; j++)
            {
                renderers[j].sortingLayerName = sortingLayerName;
                renderers[j].sortingOrder = startOrder + i * 10 + j;
            }
        }
    }
}
