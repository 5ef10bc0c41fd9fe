using UnityEngine;

public class SpawnBGCube : MonoBehaviour
{
	public GameObject textBG;

	private void Start()
	{
		// Spawned as a child so it follows this object.
		GameObject.Instantiate(textBG, transform);
	}
	// Update is called once per frame
	void Update()
	{

	}
}
