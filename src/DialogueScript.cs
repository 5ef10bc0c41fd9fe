/*
 * Shows a text line that the player dismisses, and exposes a static displaying flag.
 * PlayerControl2D reads that flag to freeze movement until Action clears the text.
 */
using UnityEngine;

public class DialogueScript : MonoBehaviour {

    public static bool displaying = false;
    public SmartTextMesh tm;

    public void Say(string text, GameObject target = null)
    {
        tm.UnwrappedText = text;
        tm.NeedsLayout = true;
        displaying = true;

        if (target != null) {
            // Places the text one unit below the target, at z -1.
            Vector3 pos = target.transform.position - Vector3.up;
            pos.z = -1;
            tm.transform.position = pos;
        }
    }

	// Use this for initialization
	void Start () {
        // Reset here because a static flag survives scene loads.
        displaying = false;
	}
	
	// Update is called once per frame
	void Update () {

        if (displaying) {

            if (Input.GetButtonDown("Action")) {
                tm.UnwrappedText = "";
                tm.NeedsLayout = true;
                displaying = false;

            }

        }
	}

}
