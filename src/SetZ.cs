/*
 * Sets z to y minus half the height of the sprite bounds. It does this once in Start and then
 * removes the component, or on every LateUpdate when everyFrame is set.
 */
using UnityEngine;


[RequireComponent(typeof(SpriteRenderer))]
public class SetZ : MonoBehaviour
{
	public bool everyFrame = false;

	public static void Set(GameObject go)
	{
		Vector3 pos = go.transform.position;
		var foot = go.GetComponent<SpriteRenderer>();
		// With no SpriteRenderer, the position is left unchanged.
		if (foot == null)
		{
		   
			return;
		}

		pos.z = pos.y - foot.bounds.extents.y;
		go.transform.position = pos;
	}

	void Start()
	{
		Set(this.gameObject);
		if (!everyFrame)
		{
			Destroy(this);
		}
		
	}

	private void LateUpdate()
	{
		if (everyFrame)
		{
			Set(this.gameObject);
		}
	}
}
