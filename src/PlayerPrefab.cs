using UnityEngine;

public class PlayerPrefab : MonoBehaviour
{
	public GameObject player;

	public static GameObject playerPrefab;
	
	void Awake()
	{
		// Publishes the inspector prefab statically; readers must run after this Awake.
		playerPrefab = player;
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
