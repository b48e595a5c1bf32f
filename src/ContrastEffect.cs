/*
 * Enlarges this object to 1.2 times its size while the pointer hovers over it, and returns it to 1
 * when the pointer leaves.
 */
using UnityEngine;

public class ContrastEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        UIEventListener.Get(this.gameObject).onHover = ContrastHover;
    }

    private void ContrastHover(GameObject go, bool b)
    {
        if (b)
        {
            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        else
        {
            go.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
