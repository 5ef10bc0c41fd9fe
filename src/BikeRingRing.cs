using UnityEngine;

public class BikeRingRing : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other) 
    {
        Debug.Log(other.name);
        // Only the object named "Player" counts, so other colliders entering this trigger play
        // nothing.
        if (other.name == "Player") // hack to ignore collisions with the shadow
        {
            // The blip plays only before the story reaches phase two; afterwards entering is
            // silent.
            if (!TrackTriggers.Phase2()) {

                SoundPlayer.PlayBlip(2);
            }
        }

    }

}
