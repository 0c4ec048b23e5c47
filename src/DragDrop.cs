/*
 * Lets the mouse drag this object, keeping the grab offset from OnMouseDown and the object's
 * screen depth, so the object does not snap its centre to the cursor.
 */
using UnityEngine;

public class DragDrop : MonoBehaviour
{
    private Vector3 dist;
    private float PosX;
    private float PosY;
    void OnMouseDown()
    {
        dist = Camera.main.WorldToScreenPoint(transform.position);
        PosX = Input.mousePosition.x - dist.x;
        PosY = Input.mousePosition.y - dist.y;
    }
    void OnMouseDrag()
    {
        Vector3 curPos = new Vector3(Input.mousePosition.x - PosX, Input.mousePosition.y - PosY, dist.z);
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(curPos);
        transform.position = worldPos;
    }
}
