/*
 * Moves the player from the horizontal and vertical input axes each physics step, sets the
 * Animator "speed" parameter, and updates depth from the sprite bounds every frame. Pressing T
 * starts DoAction on the first SelectorActionable found that has not yet been triggered.
 */
using UnityEngine;

public class PlayerControl2DSunset : MonoBehaviour
{
	CapsuleCollider2D cc2d;
	Rigidbody2D rb2d;

	public float animspeed = 1f;
	public float speed = 1f;
	Animator a;

	public static Vector3 initpos;
	void Start()
	{
		initpos = transform.position;
		a = GetComponent<Animator>();
		rb2d = GetComponent<Rigidbody2D>();
		cc2d = GetComponent<CapsuleCollider2D>();
	}

	void FixedUpdate()
	{

		// While dialogue is displaying, the walk animation is set to zero and the player does not
		// move.
		if (DialogueScript.displaying)
		{
			a.SetFloat("speed", 0);
			return;
		}


		var v = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
		// Clamping keeps diagonal input such as (1,1), whose magnitude is 1.41, from moving faster
		// than input on a single axis.
		if (v.magnitude > 1f)
		{
			v.Normalize();
		}

		a.SetFloat("speed", v.magnitude * animspeed);

		v *= Time.deltaTime * speed;
		// The animation speed is already set here, so the walk animation can keep playing while
		// movement is held.
		if (CreateSprite.animating)
		{
			return;
		}

		transform.position += v;

		rb2d.AddForce(v);
	}

	private void LateUpdate()
	{
		Vector3 pos = transform.position;
		var foot = GetComponent<SpriteRenderer>();
		pos.z = pos.y - foot.bounds.extents.y;
		transform.position = pos;
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.T))
		{
			SelectorActionable[] sacts = FindObjectsOfType<SelectorActionable>();
			Debug.Log("t detected " + sacts.Length);
			foreach (SelectorActionable sa in sacts)
			{
				if (sa.triggered)
				{
					continue;
				}

				sa.StartCoroutine(sa.DoAction());
				break;
			}
		}
	}
}
