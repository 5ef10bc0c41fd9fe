/*
 * Checks the town scene's scripts end to end: walking and the camera, selectors and what their
 * triggers do, dialogue, the trigger count that opens new groups, image effects, the metronome's
 * audio and the decorations. xUnit builds a new instance for each test, so the constructor gives
 * every test a freshly loaded town, stepped once. Tests act through Press, Input axes, SendMessage
 * and direct position changes, then advance time and read the live objects. Degrees and Render
 * help read rotations and shader values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TownTests : World
{
	public TownTests()
	{
		Engine.Load("townscene");
		Engine.Step();
	}

	/// <summary>
	/// Horizontal 1 for 0.5 s gives (1, 0), that is 2 units a second. With both axes at 1, the next
	/// 0.5 s still covers 1, not the 1.414 of an unscaled diagonal. The static displaying flag
	/// alone stops movement and zeroes the animator speed.
	/// </summary>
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
		// At (0, 5.96) the player is 6.04 from the tower, near the middle of that range, so the
		// volume is about one half.
		player.position = new Vector3(0, 5.96f, 0);
		Engine.Step();
		Assert.Equal(0.5f, Find("belltower").GetComponent<AudioSource>().volume, 2);
	}

	/// <summary>
	/// After 1 s the camera lies between its start and the player at (1.5, 1.5), equal in x and y,
	/// with z kept at -10. It then turns toward a fresh prefab copy named Player at (-6, -6).
	/// </summary>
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

	/// <summary>
	/// The player must pass within 0.001 of (3, 1) within 150 frames. It is tested through its bool
	/// conversion because it gets destroyed. The respawn appears at the origin and becomes the
	/// camera's target, with a count of 1. A second Triggered changes neither the respawn nor the
	/// count.
	/// </summary>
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

	/// <summary>
	/// The line shows at (0, -9) under the Church, and the player stays put though Horizontal is
	/// held. A longer line widens the box. Action empties the text and hides the box at once, and
	/// the held axis then moves the player.
	/// </summary>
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

	/// <summary>
	/// Triggered shows the count and stops the athlete's animator. The swap and the count wait for
	/// Action.
	/// </summary>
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

	/// <summary>
	/// T triggers the first of the four selectors, in FindObjectsOfType order. Inside Leave at (0,
	/// -3), its first child shows as a label. One Action plays one blip and grows the ring to about
	/// 2 in 0.5 s while its sprite fades. A second Action adds nothing.
	/// </summary>
	[Fact]
	public void SelectorLabelShowsInsideActionTriggersOnceThenTheRingGrowsAndFadesAndTStartsTheFirstUntriggered()
	{
		SelectorActionable[] selectors = Object.FindObjectsOfType<SelectorActionable>();
		Press(KeyCode.T);
		Assert.Equal(new[] { true, false, false, false }, selectors.Select(s => s.triggered));
		Engine.Run(3);

		// The Leave selector's NextScene blips once for each Triggered it gets.
		Transform player = Find("Player").transform;
		GameObject leave = Find("Leave"), label = leave.transform.Cast<Transform>().First().gameObject;
		List<AudioClip> played = Camera.main.GetComponent<AudioSource>().played;
		player.position = new Vector3(0, -3, 0);
		Engine.Step();
		Assert.True(label.activeSelf);
		player.position = Vector3.zero;
		Engine.Step();
		Assert.False(label.activeSelf);

		player.position = new Vector3(0, -3, 0);
		Engine.Step();
		int blips = played.Count;
		Press("Action");
		Assert.Equal(blips + 1, played.Count);
		Assert.InRange(leave.transform.localScale.x, 1.05f, 1.2f);
		Engine.Run(0.5f);
		Assert.InRange(leave.transform.localScale.x, 1.95f, 2.05f);
		Assert.True(leave.GetComponent<SelectorActionable>().childSprite.GetComponent<SpriteRenderer>().color.a < 0.05f);
		Assert.False(label.activeSelf);
		Press("Action");
		Assert.Equal(blips + 1, played.Count);
	}

	/// <summary>
	/// Entering at (-3, -3) triggers it within 0.9 s, and by 1.1 s the object is destroyed.
	/// </summary>
	[Fact]
	public void OneShotSelectorStartsOnTheFirstEntryAndIsGoneAboutScaletimeLater()
	{
		GameObject oneShot = Find("OneShot");
		Engine.Run(2);
		Assert.False(oneShot.GetComponent<SelectorActionableOneShot>().triggered);
		Find("Player").transform.position = new Vector3(-3, -3, 0);
		Engine.Run(0.9f);
		Assert.True(oneShot.GetComponent<SelectorActionableOneShot>().triggered);
		Engine.Run(0.2f);
		Assert.False(oneShot);
	}

	/// <summary>
	/// Triggered switches the animator and turns toDisable off at once. toEnable follows between
	/// 0.2 and 0.4 s later, with the count. A repeat adds nothing.
	/// </summary>
	[Fact]
	public void SprayPaintPlaysOnThePlayerSwapsTheWallAfterWaitspawnAndCountsOnce()
	{
		PlayAnimation spray = Find("Spray").GetComponent<PlayAnimation>();
		spray.SendMessage("Triggered");
		Assert.Equal("spraypaint", Find("Player").GetComponent<Animator>().state);
		Assert.False(spray.toDisable.activeSelf);
		Engine.Run(0.2f);
		Assert.False(spray.toEnable.activeSelf);
		Engine.Run(0.2f);
		Assert.True(spray.toEnable.activeSelf);
		Assert.Equal(1, TrackTriggers.Count());

		spray.SendMessage("Triggered");
		Engine.Run(0.5f);
		Assert.Equal(1, TrackTriggers.Count());
	}

	/// <summary>
	/// Each count is checked right after its increment. Group 2 opens at 6, group 3 and the
	/// particles at 38 (when the sprite hides), and group 4 at 61.
	/// </summary>
	[Fact]
	public void CountsUnlockTheTriggerGroupsTurnThePlayerToParticlesAndTickTheClock()
	{
		TrackTriggers tracker = Find("TrackTriggers").GetComponent<TrackTriggers>();
		GameObject player = Find("Player");
		Transform hour = Find("hour").transform, minute = Find("minute").transform;
		for (int count = 1; count <= 61; count++) {
			TrackTriggers.Increment();
			Assert.Equal(count >= 6, tracker.triggers2.activeSelf);
			Assert.Equal(count >= 38, tracker.triggers3[0].activeSelf);
			Assert.Equal(count >= 61, tracker.triggers4.activeSelf);
			Assert.Equal(count >= 38, player.GetComponent<PlayerControl2D>().ps.gameObject.activeSelf);
			Assert.Equal(count < 38, player.GetComponent<SpriteRenderer>().enabled);
			// The minute hand has gone round once at count 61.
			if (count < 61) {
				// Degrees gives angles only within one turn each way, so the minute hand's full
				// turn at 61 is left out of this comparison.
				Assert.Equal(60 * Degrees(hour.rotation), Degrees(minute.rotation), 0.01);
			}
		}
		Assert.Equal(-6, Degrees(hour.rotation), 0.01);
	}

	[Fact]
	public void LeavingHidesThePlayerAtTheChurchSlowsTheCameraAndFadesToThePolice()
	{
		GameObject player = Find("Player");
		CameraFollow follow = Camera.main.GetComponent<CameraFollow>();
		float speed = follow.speed;
		Find("Leave").SendMessage("Triggered");
		Assert.False(player.GetComponent<PlayerControl2D>().enabled);
		Engine.Run(1.1f);
		Assert.False(player.activeSelf);
		AssertAt(0, -8, player.transform);
		Assert.Equal(speed / 2, follow.speed);
		Engine.Run(6.8f);
		Assert.Equal("townscene", Application.loadedLevelName);
		Engine.Run(0.6f);
		Assert.Equal("policescene", Application.loadedLevelName);
	}

	/// <summary>
	/// Sounds are recorded in the main camera AudioSource's played list. Entering (3, 3) rings
	/// blip2. A Shadow collider placed there rings nothing, and after 38 increments neither does
	/// the player.
	/// </summary>
	[Fact]
	public void BlipsPlayOnTheMainCameraAndTheBikeRingsForThePlayerOnlyBeforePhaseTwo()
	{
		List<AudioClip> played = Camera.main.GetComponent<AudioSource>().played;
		SoundPlayer.PlayBlip(3);
		Assert.Equal(new[] { "blip3" }, played.Select(c => c.name));

		Transform player = Find("Player").transform;
		player.position = new Vector3(3, 3, 0);
		Engine.Step();
		Assert.Equal(new[] { "blip3", "blip2" }, played.Select(c => c.name));
		player.position = Vector3.zero;
		new GameObject("Shadow").AddComponent<Collider2D>().transform.position = new Vector3(3, 3, 0);
		Engine.Step();
		for (int i = 0; i < 38; i++) {
			TrackTriggers.Increment();
		}
		player.position = new Vector3(3, 3, 0);
		Engine.Step();
		Assert.Equal(2, played.Count);
	}

	[Fact]
	public void MetronomeClicksEachBeatTheSameInBothChannelsAndSofterOnAccents()
	{
		// Unity's mixer hands the filter an interleaved stereo buffer, here 2 s of silence.
		var data = new float[2 * 96000];
		Taala taala = Find("Metronome").GetComponent<Taala>();
		// The private filter is invoked once with two channels, as the engine does for each
		// buffer.
		typeof(Taala).GetMethod("OnAudioFilterRead", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(taala, new object[] { data, 2 });

		// A click starts where sound follows at least 1000 silent samples.
		var onsets = new List<int>();
		var peaks = new List<float>();
		// Starting last at -1000 lets a sound at sample 0 open a click.
		int last = -1000;
		for (int n = 0; n < data.Length / 2; n++) {
			Assert.Equal(data[2 * n], data[2 * n + 1]);
			float v = Mathf.Abs(data[2 * n]);
			if (v < 1e-6f) {
				continue;
			}
			if (n - last >= 1000) {
				onsets.Add(n);
				peaks.Add(0);
			}
			peaks[peaks.Count - 1] = System.Math.Max(peaks[peaks.Count - 1], v);
			last = n;
		}
		// Start ran a frame before this buffer, so the first beat sounds at once and the next early.
		Assert.Equal(5, onsets.Count);
		// The first gap is shorter, so the check starts with the second gap; each later one must
		// be 20571 samples, give or take one.
		for (int i = 2; i < onsets.Count; i++) {
			Assert.InRange(onsets[i] - onsets[i - 1], 20570, 20572);
		}
		// The first beat wraps both accent cycles, the fifth the four-beat one.
		Assert.True(peaks[0] < peaks[4] && peaks[4] < peaks.Skip(1).Take(3).Min());
	}

	/// <summary>
	/// Sampled at 0.1, 0.3, 0.5 and 0.7 s, the flag shows one child at a time, moving to the next
	/// of its three frames every 0.2 s.
	/// </summary>
	[Fact]
	public void DecorationsAnimatePulseTurnTakeDepthFromTheirLowestEdgeAndTintThePlayer()
	{
		Transform flag = Find("Flag").transform;
		var shown = new List<string>();
		Engine.Run(0.1f);
		for (int i = 0; i < 4; i++) {
			shown.Add(string.Join(",", flag.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name)));
			Engine.Run(0.2f);
		}
		Assert.Equal(new[] { "Frame0", "Frame1", "Frame2", "Frame0" }, shown);

		Transform rotor = Find("Rotor").transform;
		double angle = Degrees(rotor.rotation);
		Engine.Run(1);
		Assert.Equal(angle + 30, Degrees(rotor.rotation), 0.01);

		// The sign's size drifts each frame; a random reset sets its brightness from the new size.
		TextMesh sign = Find("Sign").GetComponent<TextMesh>();
		float scale = sign.transform.localScale.x;
		Engine.Step();
		Assert.NotEqual(scale, sign.transform.localScale.x);
		Color before = sign.color;
		for (int i = 0; i < 30 && sign.color.Equals(before); i++) {
			Engine.Step();
		}
		Assert.NotEqual(before, sign.color);
		// For example, a scale of 1.1 gives a red of (0.4 - 0.1) / 0.4 = 0.75.
		Assert.Equal((0.4f - Mathf.Abs(1 - sign.transform.localScale.x)) / 0.4f, sign.color.r, 0.001);

		// The tree has no SetZ and keeps z = 1 when moved. The cat's z follows its height: -2.5 at
		// the start and 0.5 at y = 1.
		Transform tree = Find("Tree").transform, cat = Find("Cat").transform;
		Assert.Null(tree.GetComponent<SetZ>());
		Assert.Equal(1, tree.position.z);
		Assert.Equal(-2.5f, cat.position.z);
		tree.position = new Vector3(-6, 4, 1);
		cat.position = new Vector3(-6, 1, 0);
		Engine.Step();
		Assert.Equal(1, tree.position.z);
		Assert.Equal(0.5f, cat.position.z);

		Find("Player").transform.position = new Vector3(3, -3, 0);
		Engine.Step();
		Assert.Equal(Color.yellow, Find("Player").GetComponent<SpriteRenderer>().color);
	}

	/// <summary>
	/// For a turn of θ about z, q.z = sin(θ/2) and q.w = cos(θ/2), so doubling their atan2 gives θ.
	/// For example, 90° gives z = w ≈ 0.7071 and atan2 of 45°. Results lie in (-360, 360].
	/// </summary>
	static double Degrees(Quaternion q)
	{
		return 2 * System.Math.Atan2(q.z, q.w) * 180 / System.Math.PI;
	}

	// The stand-in renderer calls no OnRenderImage, so the test plays the camera's part.
	static Vector4 Render(ImageEffectBase effect, string property)
	{
		const System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
		// Both render textures are null. The material is then fetched by reflection, public or
		// not, and its vector is read.
		effect.GetType().GetMethod("OnRenderImage", any).Invoke(effect, new object[] { null, null });
		var material = (Material)typeof(ImageEffectBase).GetProperty("material", any).GetValue(effect);
		return material.GetVector(property);
	}
}
