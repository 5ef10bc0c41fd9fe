// Replacement for the SmartTextMesh text-layout component, with only the members the game uses:
// once NeedsLayout is set, the next Update puts UnwrappedText into the TextMesh on its object.
using UnityEngine;

public class SmartTextMesh : MonoBehaviour
{
	public string UnwrappedText = "";
	public bool NeedsLayout;

	void Update()
	{
		if (NeedsLayout) {
			GetComponent<TextMesh>().text = UnwrappedText;
			NeedsLayout = false;
		}
	}
}
