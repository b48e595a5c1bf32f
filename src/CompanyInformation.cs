/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompanyInformation : MonoBehaviour
{
    private void Start()
    {
    }


    void Update()
    {

    }
}
