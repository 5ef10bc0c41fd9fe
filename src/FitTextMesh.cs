/*
 * Sizes and places this object's mesh as a box behind the parent TextMesh, recomputing it every
 * frame, and hides the box when the text is blank.
 */
using UnityEngine;

public class FitTextMesh : MonoBehaviour
{

    float lastWidth = 1;
    float lastHeight = 1;

    string lastText = "";

    public float yborder = -0.2f;
    public float xborder = 0.2f;
    public float yoffset = 0.07f;
    public float xoffset = -0.05f;

    public TextMesh tm;

    // Use this for initialization
    void Start()
    {
        tm = transform.parent.GetComponent<TextMesh>();
        SetBox();
    }

    void SetBox()
    {
        if (tm.text.Trim() == "")
        {
            GetComponent<MeshRenderer>().enabled = false;
        }
        else
        {
            GetComponent<MeshRenderer>().enabled = true;
        }

        Transform parentOldTransform = transform.parent.parent;
        Vector3 storeParentPosition = transform.parent.position;
        Quaternion storeParentRotation = transform.parent.rotation;

        // The parent is briefly unparented and moved to the origin without rotation, so the
        // renderer's world bounds match the text's own size. Its place is restored afterward, and
        // this box moves back with it.
        transform.parent.parent = null;
        transform.parent.position = Vector3.zero;
        transform.parent.rotation = Quaternion.identity;

        var mr = tm.GetComponent<MeshRenderer>();
        Bounds b = mr.bounds;
        Vector3 size = b.size;
        size.x += xborder;
        // With bounds of 2 by 0.5 and the default borders, the box comes out at 2.2 by 0.3.
        size.y += yborder;
        Vector3 center = b.center;
        center.x += xoffset;
        center.y += yoffset;

        transform.position = center + Vector3.forward * 0.01f + Vector3.right * xborder / 2 + Vector3.up * yborder / 2;
        // Divides by the parent's x scale only, so the result is right only for a uniformly scaled
        // parent.
        transform.localScale = size / transform.parent.localScale.x;

        transform.parent.rotation = storeParentRotation;
        transform.parent.position = storeParentPosition;
        transform.parent.parent = parentOldTransform;
    }


    // Update is called once per frame
    void Update()
    {
        SetBox();

    }
}
