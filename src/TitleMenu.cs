/*
 * Title menu with three entries (play, language, quit), driven by keyboard or axis input. Update
 * turns input into moves with a repeat delay, and SetText redraws the marked entry. Confirming
 * play or quit blocks further input while QuitSequence flashes the choice, then loads nextLevel or
 * quits. The language entry cycles Localizer.lang through four values and saves it to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class TitleMenu: MonoBehaviour
{

	private int selected = 0;
	public AudioClip blip;
	public AudioClip microblip;
	public AudioSource asource;
	public Text text;
	private bool quitting = false;
	public String nextLevel;

	/// <summary>
	/// Starts high so the first press moves at once instead of waiting for the repeat delay.
	/// </summary>
	float moveCounter = 100;
	/// <summary>
	/// Last direction handled: 0 up, 1 down, 2 left, 3 right, -1 none; a held direction repeats
	/// only after moveRate, or twice that for left or right.
	/// </summary>
	int lastMoveDir = -1;
	float moveRate = 0.2f;

	void Start ()
	{
		Localizer.lang = PlayerPrefs.GetInt ("lang");
		Cursor.visible = false;
		asource = GetComponent<AudioSource> ();
		SetText ();
	}

	void SetText()
	{
		switch (selected) {
		case 0:
			text.text = "[ %play% ]\n%language%\n%quit%";
			break;
		case 1:
			text.text = "%play%\n[ %language% ]\n%quit%";
			break;
		case 2:
			text.text = "%play%\n%language%\n[ %quit% ]";
			break;
		}
	}

	IEnumerator QuitSequence()
	{

		// Twenty steps of 0.05 seconds flash the choice for about one second; a/2%2 toggles every
		// two steps, so the entry shows for two steps and hides for two.
		for (int a = 0; a < 20; a++) {

			if (a / 2 % 2 == 0) {
				if (selected == 0) {
					text.text = "[ %play% ]\n%language%\n%quit%";
				} else {
					text.text = "%play%\n%language%\n[ %quit% ]";
				}
			} else {
				if (selected == 0) {
					text.text = "\n%language%\n%quit%";
				} else {
					text.text = "%play%\n%language%\n";
				}
			}

			yield return new WaitForSeconds (0.05f);
		}

		if (selected == 0) {
			Fader.LoadLevel (nextLevel);
		} else {
			Application.Quit ();
		}

	}

	void Update ()
	{
		if (quitting) { return; }

		moveCounter += Time.deltaTime;

		float v = Input.GetAxis ("Vertical");
		float h = Input.GetAxis ("Horizontal");

		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			v = 1;
		}

		if (Input.GetKeyDown (KeyCode.DownArrow)) {
			v = -1;
		}
		
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			h = -1;
		}
		
		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			h = 1;
		}

		bool stillV = Mathf.Abs (v) < 0.05f;
		bool stillH = Mathf.Abs (h) < 0.05f;

		// Releasing the axis of the last move clears it, so the next press acts at once.
		if (stillV && lastMoveDir <= 1) {
			lastMoveDir = -1;
			moveCounter = 100;
		}

		if (stillH && lastMoveDir > 1) {
			lastMoveDir = -1;
			moveCounter = 100;
		}



		if (v > 0.1f) {
			if (stillH) {
				if (lastMoveDir != 0 || moveCounter > moveRate) {
					if (selected > 0) {
						asource.PlayOneShot (microblip);
						selected--;
					}
					this.SetText ();
					lastMoveDir = 0;
					moveCounter = 0;
				}
			} 
		}

		if (v < -0.1f) {
			if (stillH) {
				if (lastMoveDir != 1 || moveCounter > moveRate) {
					if (selected < 2) {
						asource.PlayOneShot (microblip);
						selected++;
					}
					this.SetText ();
					lastMoveDir = 1;
					moveCounter = 0;
				}
			} 

		}

		if (h < -0.1f || Input.GetButtonDown ("Action"))
		if (stillV && selected == 1) {

			if (lastMoveDir != 2 || moveCounter > 2 * moveRate) {
				
				
				asource.PlayOneShot (blip);
				
				Debug.Log ("left");
				
				// Adding 3 before the modulo keeps the value non-negative, so 0 wraps to 3.
				Localizer.lang = (Localizer.lang + 4 - 1) % 4;
				PlayerPrefs.SetInt ("lang", Localizer.lang);
				
				this.SetText ();
				lastMoveDir = 2;
				moveCounter = 0;
			}
		}
		if (h > 0.1f) {
			if (stillV) {

				if (selected == 1) {
					if (lastMoveDir != 3 || moveCounter > 2 * moveRate) {
						
						
						asource.PlayOneShot (blip);
						
						Debug.Log ("right");
						
						Localizer.lang = (Localizer.lang + 1) % 4;

						PlayerPrefs.SetInt ("lang", Localizer.lang);


						this.SetText ();
						lastMoveDir = 3;
						moveCounter = 0;
					}
				}
			} 
		}
		
		if (Input.GetButtonDown ("Action")) { 
		if (selected != 1) {
			asource.PlayOneShot (blip);
				quitting = true;
			StartCoroutine ("QuitSequence");
			}
		}
	}
}
