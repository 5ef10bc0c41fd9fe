using UnityEngine;
using Xunit;

public class TownTests : World
{
	public TownTests()
	{
		Engine.Load("townscene");
		Engine.Step();
	}

	[Fact]
	public void WalkingMovesThePlayerNoFasterOnDiagonalsFreezesForDialogueAndFadesTheBell()
	{
		Transform player = Find("Player").transform;
		Input.SetAxis("Horizontal", 1);
		Engine.Run(0.5f);
		AssertAt(1, 0, player);
		Assert.Equal(1, player.GetComponent<Animator>().GetFloat("speed"));

		Input.SetAxis("Vertical", 1);
		Vector3 before = player.position;
		Engine.Run(0.5f);
		Assert.Equal(1, Vector2.Distance(before, player.position), 3);

		DialogueScript.displaying = true;
		before = player.position;
		Engine.Run(0.2f);
		AssertAt(before.x, before.y, player);
		Assert.Equal(0, player.GetComponent<Animator>().GetFloat("speed"));

		// The bell tower stands at (0, 12), heard fully within 2 and not at all beyond 10.
		DialogueScript.displaying = false;
		Input.SetAxis("Horizontal", 0);
		player.position = new Vector3(0, 5.96f, 0);
		Engine.Step();
		Assert.Equal(0.5f, Find("belltower").GetComponent<AudioSource>().volume, 2);
	}

	[Fact]
	public void CameraEasesTowardThePlayerAndFindsARespawnedOne()
	{
		Transform cam = Camera.main.transform;
		GameObject player = Find("Player");
		player.transform.position = new Vector3(1.5f, 1.5f, 0);
		Engine.Run(1);
		Assert.InRange(cam.position.x, 0.5f, 1.4f);
		Assert.Equal(cam.position.x, cam.position.y, 3);
		Assert.Equal(-10, cam.position.z);

		Object.DestroyImmediate(player);
		Object.Instantiate(PlayerPrefab.playerPrefab, new Vector3(-6, -6, 0), Quaternion.identity).name = "Player";
		Engine.Run(1);
		Assert.InRange(cam.position.x, -4, -0.5f);
	}

	[Fact]
	public void TransformGlidesThePlayerSwapsTheWallRespawnsThePlayerAndCountsOnce()
	{
		GameObject player = Find("Player"), selector = Find("Transform");
		CreateSprite create = selector.GetComponent<CreateSprite>();
		selector.SendMessage("Triggered");
		bool passed = false;
		for (int i = 0; i < 150; i++) {
			Engine.Step();
			passed |= player && Vector2.Distance(player.transform.position, new Vector2(3, 1)) < 0.001f;
		}
		Assert.True(passed);
		Assert.True(create.toEnable.activeSelf);
		Assert.False(create.toDisable.activeSelf);
		GameObject respawned = Find("Player");
		Assert.False(player);
		AssertAt(0, 0, respawned.transform);
		Assert.Same(respawned, Camera.main.GetComponent<CameraFollow>().target);
		Assert.Equal(1, TrackTriggers.Count());

		selector.SendMessage("Triggered");
		Engine.Run(3);
		Assert.True(respawned);
		Assert.Equal(1, TrackTriggers.Count());
	}

	[Fact]
	public void DialogueShowsUnderTheTargetFreezesThePlayerFitsItsBoxAndActionClearsIt()
	{
		GameObject player = Find("Player");
		DialogueScript dialogue = player.GetComponent<DialogueScript>();
		TextMesh text = DialogueText();
		MeshRenderer box = Find("Box").GetComponent<MeshRenderer>();
		Assert.False(box.enabled);

		dialogue.Say("%d3%", Find("Church"));
		Input.SetAxis("Horizontal", 1);
		Engine.Run(0.1f);
		Assert.Equal("Line 3", text.text);
		AssertAt(0, -9, text.transform);
		AssertAt(0, 0, player.transform);
		Assert.True(box.enabled);
		float width = box.transform.localScale.x;

		dialogue.Say("%d3%, and a longer line");
		Engine.Run(0.1f);
		Assert.True(box.transform.localScale.x > width);

		Press("Action");
		Assert.Equal("", text.text);
		Assert.False(box.enabled);
		Engine.Run(0.1f);
		Assert.True(player.transform.position.x > 0);
	}

	[Fact]
	public void TriggerTextSpeaksOnEntryTriggersOnLeavingAndIsSilentInPhaseTwo()
	{
		Transform player = Find("Player").transform;
		GameObject puddle = Find("Puddle");
		player.position = new Vector3(-3, 3, 0);
		Engine.Run(0.1f);
		Assert.Equal("Line 2", DialogueText().text);

		Press("Action");
		player.position = new Vector3(-3, 1.5f, 0);
		Engine.Run(0.1f);
		Assert.False(puddle.activeSelf);

		for (int i = 0; i < 38; i++) {
			TrackTriggers.Increment();
		}
		player.position = new Vector3(-3, 3, 0);
		Engine.Run(0.1f);
		Assert.False(DialogueScript.displaying);
		Assert.Equal("", DialogueText().text);
	}

	[Fact]
	public void TalkSaysThePushupCountThenSwapsTheAthleteOnceDismissed()
	{
		SpriteLeave leave = Find("Talk").GetComponent<SpriteLeave>();
		PushupScript pushups = Find("Athlete").GetComponent<PushupScript>();
		for (int i = 0; i < 3; i++) {
			pushups.Increment();
		}
		Assert.Equal("Push-ups: 3", leave.ToSay);

		leave.SendMessage("Triggered");
		Engine.Run(0.1f);
		Assert.Equal("Push-ups: 3", DialogueText().text);
		Assert.False(pushups.GetComponent<Animator>().enabled);
		Assert.True(leave.toDisable.activeSelf);
		Assert.Equal(0, TrackTriggers.Count());

		Press("Action");
		Assert.False(leave.toDisable.activeSelf);
		Assert.True(leave.toEnable.activeSelf);
		Assert.Equal(1, TrackTriggers.Count());
	}

	[Fact]
	public void ImageEffectsSetTheirShaderValuesWhenTheCameraRenders()
	{
		Invert invert = Camera.main.GetComponent<Invert>();
		Pixelated pixelated = Camera.main.GetComponent<Pixelated>();
		invert.inversion = 0.5f;
		pixelated.pixelWidth = 4;
		pixelated.pixelHeight = 6;

		Vector4 v = Render(invert, "_Inversion");
		Assert.Equal(new[] { 0.0625f, 0.0625f, 0.7071f, 0 }, new[] { v.x, v.y, (float)System.Math.Round(v.z, 4), v.w });
		v = Render(pixelated, "_PixelSize");
		Assert.Equal(new[] { 4f, 6, 0, 0 }, new[] { v.x, v.y, v.z, v.w });
	}

	// The stand-in renderer calls no OnRenderImage, so the test plays the camera's part.
	static Vector4 Render(ImageEffectBase effect, string property)
	{
		const System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
		effect.GetType().GetMethod("OnRenderImage", any).Invoke(effect, new object[] { null, null });
		var material = (Material)typeof(ImageEffectBase).GetProperty("material", any).GetValue(effect);
		return material.GetVector(property);
	}
}
