/*
 * Springs a UIScrollView back to its start after it has scrolled about seven grid cells. Start
 * hooks the scroll events and records track length, start position and view size. MomentumMove
 * keeps the largest horizontal constraint offset, and StoppedMoving springs back once that offset
 * plus view width reaches the length.
 */
using UnityEngine;


public class CardList : MonoBehaviour
{
    private UIScrollView sc;

    private Vector3 constraint = Vector3.zero;
    private Vector3 offset = Vector3.zero;

    private float length;

    private Vector3 startPos;

    private Vector2 size;
    // Use this for initialization
    void Start()
    {
        sc = GetComponent<UIScrollView>();
        sc.onDragFinished += DragFinished;
        sc.onStoppedMoving += StoppedMoving;
        sc.onMomentumMove += MomentumMove;


        length = GetComponentInChildren<UIGrid>().cellWidth * 7;
        Debug.Log("length：" + length);
        startPos = sc.gameObject.transform.localPosition;

        size = sc.panel.GetViewSize();

    }
    private void StoppedMoving()
    {
        Debug.Log("StopMove");
        float w = offset.x + size.x;
        // Example: cellWidth 100 and view width 400 give length 700, so the reset fires once
        // offset.x reaches 300.
        if (w >= length)
        {
            offset = Vector3.zero;
            SpringPanel.Begin(sc.gameObject, startPos, 3f);
        }
    }

    private void MomentumMove()
    {
        constraint = sc.panel.CalculateConstrainOffset(sc.bounds.min, sc.bounds.min);
        if (constraint.x > offset.x)
        {
            offset = constraint;
        }
    }

    private void DragFinished()
    {
        Debug.Log("DragFinished");
    }

}
