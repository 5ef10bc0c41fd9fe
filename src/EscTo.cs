/*
 * Keeps one object alive across scenes to handle global keys. Escape quits from the title scene
 * and fades to the title scene from anywhere else; F toggles fullscreen.
 */
using UnityEngine;

public class EscTo : MonoBehaviour {

    public static bool exists = false;

	// Use this for initialization
	void Start () {

        // A copy that arrives with a later scene destroys itself.
        if (exists) {
            Destroy(this.gameObject);
        } else {
            exists = true;
            DontDestroyOnLoad(this.gameObject);
        }
	
	}
	
	// Update is called once per frame
	void Update () {
       
        if (Input.GetKeyDown (KeyCode.Escape)) {
            if (Application.loadedLevelName == "titlescene") {
                Application.Quit();
            } else {
                Fader.LoadLevel("titlescene");
            }
        }

        //f to toggle fullscreen
        if (Input.GetKeyDown(KeyCode.F)) {
            if (Screen.fullScreen) {
                Screen.fullScreen = false;
            } else {
                // Turns fullscreen on at the monitor's current resolution.
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            }
        }

    }
}
