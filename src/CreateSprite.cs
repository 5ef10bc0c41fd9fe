/*
 * Handles a one-shot trigger that swaps scene objects, and can first glide the player to a spot.
 * Triggered plays a sound and then either disables objects at once or starts the Transform
 * coroutine. That coroutine holds the static animating flag, which PlayerControl2D checks to stop
 * movement. It hides the player, then either respawns a fresh one at PlayerControl2D.initpos or
 * shows the old one again, and finally advances TrackTriggers.
 */
using UnityEngine;
using System.Collections;

public class CreateSprite : MonoBehaviour
{

    public GameObject toEnable; //pass in arrow with no name
    public GameObject toEnable2;
    public GameObject toDisable; //pass in arrow with no name
    public GameObject toDisable2;
    public GameObject lerpTargetPos; //pass in x and y of target position
    public bool respawnplayer = true;

    bool dead = false;
    bool started = false;
    public static bool animating = false;
    public float waitTime = 1;
    public float lerpTime = 0;

    public void Triggered()
    {
        if(started || dead) {
            return;
        }


        SoundPlayer.PlayBlip(0);

        if (toEnable != null) {
            StartCoroutine("Transform");
        } else {
            if (toDisable != null) {
                toDisable.SetActive(false);
            }
            if (toDisable2 != null) {
                toDisable2.SetActive(false);
            }
        }

        // Set after the first call, so every later trigger returns early.
        dead = true;
    }


    IEnumerator Transform()
    {
        
        GameObject player = GameObject.Find("Player");
        animating = true;

        if (lerpTime > 0) {

            SoundPlayer.PlayBlip(4);

            //turn on kinematic
            Rigidbody2D physics = player.GetComponent<Rigidbody2D>();
            // Kinematic, so physics forces don't fight the tween while it moves the player.
            physics.isKinematic = true;

            //lerp from old transform to new transform
            iTween.MoveTo(player, lerpTargetPos.transform.position,lerpTime);


            yield return new WaitForSeconds(lerpTime);

            //turn kinematic back off
            physics.isKinematic = false;
        }

        if (toDisable != null) {
            toDisable.SetActive(false);
        }
        if (toDisable2 != null) {
            toDisable2.SetActive(false);
        }
        toEnable.SetActive(true);

        SetZ.Set(toEnable);

        if (toEnable2 != null) {
            toEnable2.SetActive(true);
            SetZ.Set(toEnable2);
        }


        // The player stays hidden for waitTime, so the swapped-in objects show alone.
        player.SetActive(false);

        yield return new WaitForSeconds(waitTime);
        if (respawnplayer || TrackTriggers.Count() == 37) { //if at the end, respawn (for encore)
            GameObject.DestroyImmediate(player);
            player = Instantiate(PlayerPrefab.playerPrefab, PlayerControl2D.initpos, Quaternion.identity);
            // Other scripts find the player by this exact name.
            player.name = "Player";
            player.SetActive(true);

            CameraFollow cf = Camera.main.GetComponent<CameraFollow>();
            // Points the camera at the new instance, since the old one was destroyed.
            cf.target = player;

            yield return new WaitForSeconds(0.1f);
        } else {
            player.SetActive(true);
        }

        animating = false;
        TrackTriggers.Increment();

        // Checked after Increment, so the count that includes this trigger decides.
        if (TrackTriggers.Phase2()) {
            player.GetComponent<PlayerControl2D>().ps.gameObject.SetActive(true);
            player.GetComponent<SpriteRenderer>().enabled = false;
        }

    }

    void Start()
    {
    }
}
