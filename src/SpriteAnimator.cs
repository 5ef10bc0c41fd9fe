/*
 * Treats each child object as one frame. All frames are hidden at start, then exactly one child is
 * shown at a time, in a loop that advances at fps frames per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SpriteAnimator : MonoBehaviour
{
    public GameObject[] frames;

    public float fps = 5;

    public int frame = 0;

    void Start()
    {
        frames = new GameObject[transform.childCount];
        int i = 0;
        foreach (Transform x in transform)
        {
            frames[i] = x.gameObject;
            i++;
        }

        foreach (var f in frames)
        {
            f.SetActive(false);
        }

        // Starting at the last index makes the first pass of the loop wrap around to frame 0.
        frame = frames.Length - 1;
        StartCoroutine("DoLoop");
    }

    IEnumerator DoLoop()
    {
        while (true)
        {
			frames[frame].SetActive(false);
			frame = (frame + 1) % frames.Length;
			frames[frame].SetActive(true);
			// With fps 5, each frame stays visible for 0.2 seconds.
			yield return new  WaitForSeconds(1/fps);
        }
    }
}
