/*
 * Turns the object named "Player" yellow when any 2D trigger is entered, if that object exists.
 */
using UnityEngine;

public class PlayerPeeColor : MonoBehaviour
{
	private void OnTriggerEnter2D(Collider2D other)
	{
		var p = GameObject.Find("Player");

		if (p == null)
		{
			return;
		}
		p.GetComponent<SpriteRenderer>().color = Color.yellow;
	}
}
