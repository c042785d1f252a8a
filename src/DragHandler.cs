/*
 * Lets an object be dragged with the pointer through the EventSystem drag callbacks, and publishes
 * the dragged object in a static field from drag start until drag end so other scripts can read
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Shared by all instances; holds the object being dragged and is null once a drag ends.
    /// </summary>
    public static GameObject itembeingDragged;
    Vector3 startPosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        itembeingDragged = this.gameObject;
        startPosition = this.transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        this.transform.position =  Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        itembeingDragged = null;
        this.transform.position = Input.mousePosition;
    }

    // Start is called before the first frame update
    void Start()
    {        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
