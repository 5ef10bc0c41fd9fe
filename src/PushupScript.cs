using UnityEngine;

public class PushupScript : MonoBehaviour
{
	public SpriteLeave leaver;

	int count = 0;
	
	public void Increment()
	{
		count += 1;
		var s = Localizer.DoReplace("%pushup%");
		// Every "0" in the localized text becomes the count, so count 3 turns each zero into 3.
		s = s.Replace("0", count.ToString());
		leaver.ToSay = s;
	}

	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
