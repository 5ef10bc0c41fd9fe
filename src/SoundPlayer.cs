/*
 * Keeps the most recently started instance, so the static PlayBlip can play clip i at the given
 * volume through the main camera's AudioSource.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
	public AudioClip[] clips;

	static SoundPlayer _sp;

	public  static void PlayBlip(int i, float volume =1.0f)
	{
		Debug.Log("blip " + i + "," + volume);
		Camera.main.GetComponent<AudioSource>().PlayOneShot(_sp.clips[i], volume);
	}

	void Start()
	{
		_sp = this;
	}

	void Update()
	{
		
	}
}
