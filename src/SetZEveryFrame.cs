/*
 * On every LateUpdate, sets z to y minus half the height of the sprite bounds, using the renderer
 * cached in Start.
 */
using UnityEngine;


[RequireComponent(typeof(SpriteRenderer))]
public class SetZEveryFrame : MonoBehaviour
{
	SpriteRenderer sr;

	void Start()
	{
		sr = GetComponent<SpriteRenderer>();
	}
	private void LateUpdate()
	{
		Vector3 pos = transform.position;
		pos.z = pos.y - sr.bounds.extents.y;
		transform.position = pos;
	}
}
