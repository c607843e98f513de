/*
 * Turns pointer drags into camera-style rotation. The event handlers add up the pointer movement
 * in pixels. Once per frame, Update scales that total by multiplier divided by screen height, then
 * clears it. It yaws moveTargetX about world up and pitches moveTarget about its local X.
 */
using LANRIDOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ControlsPanel : MonoBehaviour
{
    private static ControlsPanel instance;

    public static ControlsPanel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ControlsPanel>();
            }
            return instance;
        }
    }

    public bool active { get; private set; }

    public Vector3 currentVector;

    private Vector2 deltaVector2;
    private Vector2 lastPoint;

    public Transform moveTarget;
    public Transform moveTargetX;
    public float multiplier = 5;

    public void PointerDown(BaseEventData eventData)
    {
        PointerEventData evdata = eventData as PointerEventData;
        // Starting from the press point keeps the first Drag delta from using a stale position.
        lastPoint = evdata.position;
        active = true;
    }

    public void Drag(BaseEventData eventData)
    {
        PointerEventData evdata = eventData as PointerEventData;
        // Old minus new, so dragging left gives positive x. With multiplier 5 and screen height
        // 1000, a 100-pixel left drag gives currentVector.x 0.5 degrees.
        deltaVector2 += lastPoint - evdata.position;
        lastPoint = evdata.position;
        active = true;
    }

    public void PointerExit(BaseEventData eventData)
    {
        active = false;
        currentVector = Vector3.zero;
    }

    public void Update()
    {
        currentVector = multiplier * deltaVector2 / Screen.height;
        // The total is cleared every frame, so rotation happens only on frames where the pointer
        // moved.
        deltaVector2 = Vector2.zero;
        if (moveTargetX != null) moveTargetX.rotation = Quaternion.AngleAxis(currentVector.x, Vector3.up) * moveTargetX.rotation;
        if (moveTarget != null) moveTarget.Rotate(new Vector3(currentVector.y, 0, 0));
    }

}
