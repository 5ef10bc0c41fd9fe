/*
 * Switches on for good the first time any 2D trigger is entered. Its tint then turns cyan, it
 * starts rotating, and scaletime counts down. As scaletime falls, the object grows toward
 * targetscale and its alpha fades; it is destroyed once scaletime drops below 0.
 */
using UnityEngine;

public class SelectorActionableOneShot : MonoBehaviour
{
	public float rotateSpeed = 30;
	public float scaleWobbleSpeed = 10;
	public float scaleWobbleAmount = 0.05f;

	public float basicScale = 10;

	public bool triggered = false;

	public float targetscale = 2;
	public float scaletime = 1f;

	bool inside = false;

	float param = 0;
	public float lerpspeed = 0.1f;
	void Start()
	{

	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		if (triggered)
		{
			return;
		}

		triggered = true;
	}



	private void FixedUpdate()
	{
		if (triggered)
		{
			param = Mathf.Lerp(param, 1, Time.fixedDeltaTime * lerpspeed);
		}
		else
		{
			param = Mathf.Lerp(param, 0, Time.fixedDeltaTime * lerpspeed);
		}
	}

	// Update is called once per frame
	void Update()
	{
		transform.localScale = basicScale * (1 + param * Mathf.Sin(Time.time * scaleWobbleSpeed) * scaleWobbleAmount) * Vector3.one;
		
		if (triggered)
		{
			scaletime -= Time.deltaTime;
		}

		// With targetscale 2 and scaletime 1, the factor is 1; when scaletime reaches 0.5 the
		// factor is 1.5, and at 0 it is 2.
		var s = 1 + (targetscale - 1) * (1 - scaletime);
		transform.localScale *= s; 

		if (scaletime < 0)
		{
			Destroy(gameObject);

		}

		if (triggered)
		{
			transform.localRotation *= Quaternion.AngleAxis(Time.deltaTime * rotateSpeed, Vector3.forward);
		}

		var ss = GetComponent<SpriteRenderer>();
		var c = Color.Lerp(Color.gray, Color.cyan, triggered ? 1 : 0);
		// Alpha follows the remaining scaletime, so the object fades out as its timer runs down.
		c.a = scaletime;
		ss.color = c;
	}

	



}
