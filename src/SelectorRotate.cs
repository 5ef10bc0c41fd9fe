using UnityEngine;

public class SelectorRotate : MonoBehaviour
{
	public float rotateSpeed = 30;

	public float scaleWobbleSpeed = 1;
	public float scaleWobbleAmount = 0.1f;

	public float basicScale = 5;
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Pulses between basicScale×(1±amount), 4.5 to 5.5 with the defaults.
		transform.localScale = basicScale * (1 + Mathf.Sin(Time.time * scaleWobbleSpeed) * scaleWobbleAmount) * Vector3.one;


		// Angle comes straight from time, so rotation never accumulates.
		transform.localRotation = Quaternion.AngleAxis(Time.time * rotateSpeed, Vector3.forward);

	}
}
