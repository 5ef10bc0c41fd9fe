/*
 * Plays a timed ending for the level. It stops the player and moves it, hidden, to the church, so
 * the camera drifts there at half speed. It then plays a sound and fades to the police scene about
 * eight seconds after the trigger.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class NextScene : MonoBehaviour
{
    public GameObject church;
    public GameObject player;

    public void Triggered()
    {

        StartCoroutine("SwitchScene");
        SoundPlayer.PlayBlip(0);
    }

    IEnumerator SwitchScene()
    {
        player = GameObject.Find("Player");
        player.GetComponent<PlayerControl2D>().enabled = false;
        player.GetComponent<PlayerControl2D>().ps.enableEmission = false;

        yield return new WaitForSeconds(1);

        player.SetActive(false);
        // The hidden player is still the camera's target, so moving it moves the view.
        player.transform.position = church.transform.position;

        CameraFollow cf = Camera.main.GetComponent<CameraFollow>();
        cf.speed = cf.speed / 2;

        yield return new WaitForSeconds(3);

        SoundPlayer.PlayBlip(1);

        yield return new WaitForSeconds(4);

        Fader.LoadLevel("policescene");
    } 

    void Start()
    {
    }
}
