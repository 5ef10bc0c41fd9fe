/*
 * One-shot trigger that plays the player's spraypaint animation and disables one object at once.
 * After waitspawn seconds it enables another object and advances TrackTriggers. Its animating flag
 * is separate from CreateSprite.animating, which is the one PlayerControl2D checks.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimation : MonoBehaviour
{

    public GameObject toEnable; //pass in arrow with no name
    public GameObject toDisable;
    bool dead = false;
    bool started = false;
    public static bool animating = false;

    public float waitspawn = 0.3f;

    public void Triggered()
    {
        if (started || dead)
        {
            return;
        }

        SoundPlayer.PlayBlip(0);

        GameObject player = GameObject.Find("Player");
        Animator a = player.GetComponent<Animator>();


        a.Play("spraypaint");

        if(toDisable != null) {
            toDisable.SetActive(false);
        }

        if (toEnable != null)
        {
            StartCoroutine("Transform");
        }




        dead = true;
    }


    IEnumerator Transform()
    {


        GameObject player = GameObject.Find("Player");
        animating = true;

        yield return new WaitForSeconds(waitspawn);

        toEnable.SetActive(true);
        animating = false;

        TrackTriggers.Increment();

        // As in CreateSprite, reaching phase 2 shows the player's particle system and hides its
        // sprite.
        if (TrackTriggers.Phase2())
        {
            player = GameObject.Find("Player");
            player.GetComponent<PlayerControl2D>().ps.gameObject.SetActive(true);
            player.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    void Start()
    {
    }
}
