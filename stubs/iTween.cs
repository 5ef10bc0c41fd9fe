// Replacement for the iTween tweening library, with only the member the game calls: MoveTo moves
// an object in a straight line to a position over that many seconds of game time.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float start, time;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.start = Time.time;
		tween.time = time;
	}

	void Update()
	{
		// Ends exactly at the target once the time is up, the same frame a wait of that time ends.
		if (Time.time >= start + time) {
			transform.position = to;
			Destroy(this);
		} else {
			transform.position = Vector3.Lerp(from, to, (Time.time - start) / time);
		}
	}
}
