/*
 * Reports whether the pointer with the given id, -1 by default, is over a UI object of the current
 * EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIUtilities : MonoBehaviour
{
    public static bool IsCursorOnUI(int inputID = -1)
    {
        return EventSystem.current.IsPointerOverGameObject(inputID);
    }
}
