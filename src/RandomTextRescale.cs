/*
 * Pulses the uniform scale of a TextMesh up and down, reversing direction every randominterval
 * seconds. At each reversal the scale jumps to a random value, and the text is shaded grayer the
 * further the scale is from 1.
 */
using UnityEngine;

public class RandomTextRescale : MonoBehaviour
{
	TextMesh tm;

	public float speed = 1;
	public float randominterval = 0.5f;
	public float amount = 0.2f;

	public float increasing = 1.0f;

	float t = 0;

	void Start()
	{
		tm = GetComponent<TextMesh>();
	}

	void Update()
	{

		transform.localScale = Vector3.one * (transform.localScale.x + speed * amount * Time.deltaTime * increasing);


		t += Time.deltaTime;
		if (t > randominterval)
		{
			t = 0;
			increasing = -1.0f * increasing;
			if (increasing > 0)
			{
				transform.localScale = Vector3.one * (1 - Random.Range(0, amount));
			}
			else
			{
				transform.localScale = Vector3.one * (1 + Random.Range(0, amount));
			}

			// Brightness falls as the scale moves away from 1: with amount 0.2 and scale 1.1, b =
			// (0.4 - 0.1) / 0.4 = 0.75.
			var b = (2 * amount - Mathf.Abs(1 - transform.localScale.x)) / (2 * amount);

			tm.color = new Color(b,b,b, 1);
		}
	}
}
