/*
 * Makes its own GameObject the EventSystem's selected object at Start and again whenever Highlight
 * is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DefaultHighlighted : MonoBehaviour
{
    public EventSystem eventSystem;

    private void Start()
    {
        eventSystem.SetSelectedGameObject(gameObject, new BaseEventData(eventSystem));
    }

    public void Highlight()
    {
        eventSystem.SetSelectedGameObject(gameObject, new BaseEventData(eventSystem));
    }
}
