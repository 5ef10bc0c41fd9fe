/*
 * On receiving Triggered, for example through SelectorActionable's SendMessage, plays blip 0 and
 * sets the shared showing flag. It then passes ToSay to the DialogueScript on the PlayerControl2D
 * object, optionally stopping animators on the disable targets. Once DialogueScript.displaying
 * becomes false, Update deactivates the disable targets and activates the enable targets. It then
 * counts the trigger in TrackTriggers; if Phase2 is true, it activates the player's ps object and
 * hides the player's sprite. The started and dead flags limit each instance to one dialogue and
 * one swap.
 */
using UnityEngine;

public class SpriteLeave : MonoBehaviour
{
	[TextArea(3, 10)]
	public string ToSay;
	public GameObject toEnable;
	public GameObject toEnable2;
	public GameObject toDisable;
	public GameObject toDisable2;
	public GameObject toDisable3;

	public static bool showing = false;
	DialogueScript ds;

	bool dead = false;

	bool started = false;

	public bool tryStopAnim = false;
	public float waitTime = 1f;
	public void Triggered()
	{
		if (started || dead)
		{
			return;

		}

		SoundPlayer.PlayBlip(0, 1);
		showing = true;
		var a = UnityEngine.Object.FindObjectOfType<PlayerControl2D>().gameObject;

		ds = a.GetComponent<DialogueScript>();

		if (ds == null)
		{
			// Without a DialogueScript, started stays false, so a later Triggered call runs the
			// whole sequence again.
			return;
		}
		ds.Say(ToSay, this.gameObject);

		if (tryStopAnim)
		{
			if (toDisable != null)
			{
				var anim = toDisable.GetComponent<Animator>();

				if (anim != null)
				{
					Debug.Log("disabling");
					anim.StopPlayback();
					anim.enabled = false;

				}

				var all = toDisable.GetComponentsInChildren<Animator>();

				foreach(var a1 in all)
				{
					Debug.Log("disabling");
					a1.StopPlayback();
					a1.enabled = false;
				}
			}

			if (toDisable2 != null)
			{
				var anim = toDisable2.GetComponent<Animator>();

				if (anim != null)
				{
					anim.StopPlayback();
					anim.enabled = false;
				}
			}

			if (toDisable3 != null)
			{
				var anim = toDisable3.GetComponent<Animator>();

				if (anim != null)
				{
					anim.StopPlayback();
					anim.enabled = false;
				}
			}
		}

		
		started = true;
	}

	private void Update()
	{
		if (!showing || dead || !started)
		{
			return;
		}

		// The swap waits for the dialogue started in Triggered to stop displaying.
		if (!DialogueScript.displaying)
		{
			if (toDisable != null)
			{
				toDisable.SetActive(false);
			}

			if (toDisable2 != null)
			{
				toDisable2.SetActive(false);
			}

			if (toDisable3 != null)
			{
				toDisable3.SetActive(false);
			}

			if (toEnable != null)
			{
				toEnable.SetActive(true);
			}

			if (toEnable2 != null)
			{
				toEnable2.SetActive(true);
			}

			TrackTriggers.Increment();
			if (TrackTriggers.Phase2())
			{
				var player = GameObject.Find("Player");
				player.GetComponent<PlayerControl2D>().ps.gameObject.SetActive(true);
				player.GetComponent<SpriteRenderer>().enabled = false;

			}
			dead = true;
		}
	}

	private void Start()
	{
		var a = GetComponent<CreateSprite>();
		if (a != null)
		{
			Destroy(a);
		}
	}
}
