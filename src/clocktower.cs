/*
 * Turns the clock hands one step per Tick through a static instance set in Awake, so Tick works
 * only after an Awake has run.
 */
using UnityEngine;

public class clocktower : MonoBehaviour
{
    public Transform hourPivot;
    public Transform minutePivot;

    private static clocktower _clocktower;

    public static void Tick()
    {
        _clocktower.hourPivot.rotation = Quaternion.AngleAxis(-0.09836066f, Vector3.forward) * _clocktower.hourPivot.rotation;
        // Each tick turns the minute hand sixty times as far as the hour hand.
        _clocktower.minutePivot.rotation = Quaternion.AngleAxis(-5.9016395f, Vector3.forward) * _clocktower.minutePivot.rotation;

    }

    void Awake()
    {
        _clocktower = this;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
