/*
 * Loads the scene named "morningscene" ten seconds after start, using a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SunriseScene : MonoBehaviour
{
    void Start()
    {
		StartCoroutine("SunriseScript");
    }

    IEnumerator SunriseScript()
	{
		yield return new WaitForSeconds(10f);
		Application.LoadLevel("morningscene");
	}

    void Update()
    {
        
    }
}
