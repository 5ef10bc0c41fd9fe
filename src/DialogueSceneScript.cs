/*
 * Plays a scripted conversation between two speakers and then loads the next scene. The dialogue
 * array holds pairs of a speaker code and a text key. PlayDialogue walks it two entries at a time
 * and switches the camera and text mesh for each line.
 */
using UnityEngine;
using System.Collections;

public class DialogueSceneScript : MonoBehaviour {

    public GameObject camCit;
    public GameObject camPol;
    public TextMesh textCit;
    public TextMesh textPol;

    /// <summary>
    /// Even indices hold the speaker code: "p" selects camPol and textPol, and anything else
    /// selects camCit and textCit. The odd index after each code holds the text.
    /// </summary>
    string[] dialogue = {
        "p",
        "%d1%",

        "c",
        "%d2%",

        "p",
        "%d3%",
        
        "c",
        "%d4%",

        "c",
        "%d5%",
        "c",
        "%d6%", 
        "c",
        "%d7%",        
        "c",
        "%d8%",
        "c",
        "%d9%",
        "c",
        "%d10%",
        "c",
        "%d11%",
        "c",
        "%d12%",
        "c",
        "%d13%",
        "c",
        "%d14%",
        "c",
        "%d15%",
        
        "c",
        "%d16%",
        
        "p",
        "%d17%",
        
        "c",
        "%d18%",
        
        "c",
        "%d19%",
        
        "p",
        "%d20%"
    };

	// Use this for initialization
	void Start () {

        //CSE condition
        if(Random.Range(0,2) == 0) {
            // Random.Range with int arguments excludes the upper bound, so this swap happens on
            // about half of all runs.
            dialogue[1] = "%d1b%";
        }

        StartCoroutine("PlayDialogue");
	}

    IEnumerator PlayDialogue()
    {
        yield return new WaitForSeconds(7);

        int i = 0;
        // With the 40 entries here, the last pair shown starts at index 38; i then reaches 40 and
        // the loop ends.
        while (i + 1 < dialogue.Length)
        {

            // The first pair shows without a press; every later pair needs the Action button.
            if (Input.GetButtonDown("Action") || i == 0)
            {
                if (i > 0)
                {
                    SoundPlayer.PlayBlip(0);
                }
                string s = dialogue[i];
                if (s == "p")
                {
                    camCit.SetActive(false);
                    camPol.SetActive(true);
                    textPol.GetComponent<SmartTextMesh>().UnwrappedText = dialogue[i+1];
                    textPol.GetComponent<SmartTextMesh>().NeedsLayout = true;
                }
                else
                {
                    camPol.SetActive(false);
                    camCit.SetActive(true);
                    textCit.GetComponent<SmartTextMesh>().UnwrappedText = dialogue[i + 1];
                    textCit.GetComponent<SmartTextMesh>().NeedsLayout = true;

                }
               i += 2;
            }

            yield return null;

        }

        // This runs on the frame after the last line, so the press that showed that line cannot
        // also end the scene.
        while (!Input.GetButtonDown("Action")) {
            yield return null;
        }
        SoundPlayer.PlayBlip(0);

        camCit.SetActive(false);
        camPol.SetActive(false);

        yield return new WaitForSeconds(1);

        Application.LoadLevel("sunrisescene");
    }

	
	// Update is called once per frame
	void Update () {
	
	}
}
