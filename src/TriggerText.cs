/*
 * Shows text through the entering collider's DialogueScript before phase two, and on exit sends
 * "Triggered" to this object's components unless CreateSprite.animating is set.
 */
using UnityEngine;

public class TriggerText: MonoBehaviour
{

    public string text;

    public void OnTriggerEnter2D(Collider2D other)
    {

        if (TrackTriggers.Phase2())
        {
            return;
        }

        DialogueScript d = other.GetComponent<DialogueScript>();

        if (d == null)
        {
            return;
        }

        d.Say(text);

    }

    public void OnTriggerExit2D(Collider2D other)
    {

        if (CreateSprite.animating)
        {
            return;
        }

        DialogueScript d = other.GetComponent<DialogueScript>();

        if (d == null)
        {
            return;
        }

        // SendMessage targets this trigger's own GameObject, not the one that left.
        SendMessage("Triggered", SendMessageOptions.DontRequireReceiver);
    }


}
