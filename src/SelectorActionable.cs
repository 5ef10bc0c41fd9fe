/*
 * While a 2D trigger overlap is active, FixedUpdate eases param toward 1, and otherwise toward 0.
 * That value drives the child sprite's wobble and its gray-to-cyan tint, and whether the child
 * text shows. Pressing "Action" while inside starts DoAction; the player's T key can also start
 * it. DoAction sends "Triggered" to sibling components, then grows the object and fades the sprite
 * over about half a second while the text blinks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectorActionable : MonoBehaviour
{
	GameObject childText;
	public GameObject childSprite;
	public float rotateSpeed = 30;
	public float scaleWobbleSpeed = 10;
	public float scaleWobbleAmount = 0.05f;

	public float basicScale = 10;

	bool inside = false;

	float param = 0;
	public float lerpspeed = 0.1f;
	public bool acting = false;
	public bool triggered = false;

	float alpha = 1;
	void Start()
	{
		childText = transform.GetComponentInChildren<TextMesh>().gameObject;
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		if (inside)
		{
			return;
		}
		inside = true;
	}


	public void OnTriggerExit2D(Collider2D other)
	{
		if (!inside)
		{
			return;
		}
		inside = false;
	}

	private void FixedUpdate()
	{
		if (inside)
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
		childSprite.transform.localScale = basicScale * (1 + param * Mathf.Sin(Time.time * scaleWobbleSpeed) * scaleWobbleAmount) * Vector3.one;

		// Once acting is set, DoAction controls the text's visibility instead.
		if (!acting)
		{
			childText.SetActive(inside);
		}
		if (inside)
		{ 

			childSprite.transform.localRotation *= Quaternion.AngleAxis(Time.deltaTime * rotateSpeed, Vector3.forward);

			if ((Input.GetButtonDown("Action") && !acting))
			{
				StartCoroutine("DoAction");
			}
			
		}

		

		var s = childSprite.GetComponent<SpriteRenderer>();
		var c = Color.Lerp(Color.gray, Color.cyan, param);
		c.a = alpha;
		s.color = c;
	}

	public IEnumerator DoAction()
	{
		SendMessage("Triggered", SendMessageOptions.DontRequireReceiver);
		acting = true;
		triggered = true;

		var tt = 0f;
		var origscale = transform.localScale;
		
		
		while (tt < 1f)
		{
			// tt rises by 2 per second, so the loop lasts about 0.5 s; at tt = 0.5 the scale is
			// 1.5 times the original and alpha is 0.5.
			tt += 2f * Time.deltaTime;
			transform.localScale = origscale * (1+tt);
			alpha = 1f-tt;
			// The text shows during the first half of each 0.2 step of tt, which makes it blink.
			childText.SetActive((tt % 0.2f)<0.1f);
			yield return null;
		}
		childText.SetActive(false);
	}
}
