using UnityEngine;
using Xunit;

// The engine's state and several scripts' fields are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world with the game's scenes registered, as the example builds them.
/// </summary>
public abstract class World
{
	protected World()
	{
		Engine.Reset();
		Scenes.Register();
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	// A press lasts one frame; the next frame releases it.
	protected static void Press(KeyCode key)
	{
		Input.Press(key);
		Engine.Run(0.04f);
	}

	protected static void Press(string button)
	{
		Input.Press(button);
		Engine.Run(0.04f);
	}

	protected static TextMesh DialogueText()
	{
		return Find("Player").GetComponent<DialogueScript>().tm.GetComponent<TextMesh>();
	}

	protected static void AssertAt(float x, float y, Transform t)
	{
		Assert.Equal(x, t.position.x, 3);
		Assert.Equal(y, t.position.y, 3);
	}
}
