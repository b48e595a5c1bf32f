/*
 * Every half second, starting half a second after Start, shows exactly one of the loadings objects
 * and wraps back to the first; the list needs at least one entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadingAnimation : MonoBehaviour
{
    public List<GameObject> loadings = new List<GameObject>();

    private int cout = 0;

    private void Start()
    {
        InvokeRepeating("RepreatUpdate", 0.5f,0.5f);
    }

    private void RepreatUpdate()
    {
        if (cout == loadings.Count)
            cout = 0;
        foreach (var go in loadings)
        {
            go.SetActive(false);
        }
        loadings[cout].SetActive(true);
        cout++;
    }
}
