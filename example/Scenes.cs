using System.Linq;
using UnityEngine;

/// <summary>
/// The game's scenes in build order, each built from the game's own scripts as its scene file
/// would. Art is a blank placeholder: sprites with a size, clips and fonts with a name.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene("titlescene", Title);
		Engine.AddScene("townscene", Town);
		Engine.AddScene("policescene", Police);
		Engine.AddScene("sunrisescene", Sunrise);
		Engine.AddScene("morningscene", Morning);
	}

	static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static GameObject Sprite(string name, float x, float y, float size = 1, Transform parent = null, bool active = true)
	{
		GameObject g = Make(name, x, y, parent);
		g.AddComponent<SpriteRenderer>().size = new Vector2(size, size);
		g.SetActive(active);
		return g;
	}

	static AudioClip[] Clips(int count)
	{
		return Enumerable.Range(0, count).Select(i => new AudioClip { name = "blip" + i }).ToArray();
	}

	static Font[] Fonts()
	{
		return new[] { new Font("en"), new Font("fr"), new Font("de"), new Font("es") };
	}

	static TextMesh Text(string name, float x, float y, string text, Transform parent = null)
	{
		TextMesh tm = Make(name, x, y, parent).AddComponent<TextMesh>();
		tm.text = text;
		tm.gameObject.AddComponent<Localizer>().fonts = Fonts();
		return tm;
	}

	static SmartTextMesh SmartText(string name, float x, float y, Transform parent)
	{
		return Text(name, x, y, "", parent).gameObject.AddComponent<SmartTextMesh>();
	}

	static GameObject Camera(string name, float x, float y)
	{
		GameObject cam = Make(name, x, y);
		cam.transform.position = new Vector3(x, y, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		return cam;
	}

	static void Common()
	{
		Make("EscTo", 0, 0).AddComponent<EscTo>();
		Make("Fader", 0, 0).AddComponent<Fader>();
	}

	static void Title()
	{
		GameObject menu = Make("Menu", 0, 0);
		menu.AddComponent<AudioSource>();
		TitleMenu title = menu.AddComponent<TitleMenu>();
		title.text = menu.AddComponent<UnityEngine.UI.Text>();
		title.nextLevel = "townscene";
		title.blip = new AudioClip { name = "blip" };
		title.microblip = new AudioClip { name = "microblip" };
		menu.AddComponent<Localizer>().fonts = Fonts();
		Common();
	}

	/// <summary>
	/// The player: its dialogue text is a child with a box behind it, its particles an inactive child.
	/// </summary>
	static GameObject Player(string name, bool sunset)
	{
		GameObject p = Sprite(name, 0, 0);
		if (sunset) {
			p.AddComponent<PlayerControl2DSunset>().speed = 2;
		} else {
			PlayerControl2D control = p.AddComponent<PlayerControl2D>();
			control.speed = 2;
			control.audioDistanceMin = 2;
			control.audioDistanceMax = 10;
			GameObject particles = Make("Particles", 0, 0, p.transform);
			control.ps = particles.AddComponent<ParticleSystem>();
			particles.SetActive(false);
		}
		DialogueScript dialogue = p.AddComponent<DialogueScript>();
		dialogue.tm = SmartText("Dialogue", 0, -1, p.transform);
		GameObject box = Make("Box", 0, 0, dialogue.tm.transform);
		box.AddComponent<MeshRenderer>();
		box.AddComponent<FitTextMesh>();
		p.AddComponent<Animator>();
		p.AddComponent<Rigidbody2D>();
		p.AddComponent<CapsuleCollider2D>().size = new Vector2(0.5f, 1);
		return p;
	}

	/// <summary>
	/// A selector with a label and a ring; Action inside it sends Triggered to the script added.
	/// </summary>
	static T Selector<T>(string name, float x, float y) where T : Component
	{
		GameObject g = Make(name, x, y);
		g.AddComponent<Collider2D>();
		SelectorActionable selector = g.AddComponent<SelectorActionable>();
		Make("Label", 0, 0.7f, g.transform).AddComponent<TextMesh>().text = name;
		selector.childSprite = Sprite("Ring", 0, 0, 0.1f, g.transform);
		return g.AddComponent<T>();
	}

	static GameObject Trigger(string name, float x, float y)
	{
		GameObject g = Sprite(name, x, y);
		g.AddComponent<Collider2D>();
		return g;
	}

	static GameObject Group(string name)
	{
		GameObject g = Make(name, 0, 0);
		g.SetActive(false);
		return g;
	}

	static void Town()
	{
		Player("Player", false);
		// Prefabs stand under an inactive object, out of the scene until they are copied.
		GameObject prefabs = Group("Prefabs");
		GameObject prefab = Player("Player", false);
		prefab.transform.parent = prefabs.transform;
		Make("PlayerPrefab", 0, 0).AddComponent<PlayerPrefab>().player = prefab;

		GameObject cam = Camera("Main Camera", 0, 0);
		cam.AddComponent<CameraFollow>();
		cam.AddComponent<SoundPlayer>().clips = Clips(5);
		cam.AddComponent<Invert>().shader = new Shader();
		cam.AddComponent<Pixelated>().shader = new Shader();
		Make("belltower", 0, 12).AddComponent<AudioSource>();
		clocktower clock = Make("clocktower", 0, 12).AddComponent<clocktower>();
		clock.hourPivot = Make("hour", 0, 0, clock.transform).transform;
		clock.minutePivot = Make("minute", 0, 0, clock.transform).transform;
		TrackTriggers tracker = Make("TrackTriggers", 0, 0).AddComponent<TrackTriggers>();
		tracker.triggers2 = Group("Triggers2");
		tracker.triggers3 = new[] { Group("Triggers3") };
		tracker.triggers4 = Group("Triggers4");
		Sprite("Ground", 0, 0, 30).tag = "bg";

		CreateSprite create = Selector<CreateSprite>("Transform", 3, 0);
		create.toDisable = Sprite("Wall", 3, 2);
		create.toEnable = Sprite("NewWall", 3, 2, 1, null, false);
		create.lerpTargetPos = Make("Spot", 3, 1);
		create.lerpTime = 1;
		create.respawnplayer = true;

		PlayAnimation spray = Selector<PlayAnimation>("Spray", -3, 0);
		spray.toDisable = Sprite("BlankWall", -3, 2);
		spray.toEnable = Sprite("Graffiti", -3, 2, 1, null, false);

		SpriteLeave leave = Selector<SpriteLeave>("Talk", 0, 3);
		leave.ToSay = "%pushup%";
		leave.tryStopAnim = true;
		leave.toDisable = Sprite("Athlete", 1, 4);
		leave.toDisable.AddComponent<Animator>();
		leave.toDisable.AddComponent<PushupScript>().leaver = leave;
		leave.toEnable = Sprite("Mat", 1, 4, 1, null, false);

		Selector<NextScene>("Leave", 0, -3).church = Sprite("Church", 0, -8, 3);

		GameObject talker = Trigger("Talker", -3, 3);
		talker.AddComponent<TriggerText>().text = "%d2%";
		talker.AddComponent<CreateSprite>().toDisable = Sprite("Puddle", -4, 4);
		Trigger("Bike", 3, 3).AddComponent<BikeRingRing>();
		Trigger("Hydrant", 3, -3).AddComponent<PlayerPeeColor>();
		GameObject oneShot = Trigger("OneShot", -3, -3);
		oneShot.GetComponent<Collider2D>().size = new Vector2(0.1f, 0.1f);
		oneShot.AddComponent<SelectorActionableOneShot>();
		Sprite("Rotor", 6, 0, 0.2f).AddComponent<SelectorRotate>();
		GameObject flag = Make("Flag", 6, 3);
		for (int i = 0; i < 3; i++) {
			Sprite("Frame" + i, 0, 0, 1, flag.transform);
		}
		flag.AddComponent<SpriteAnimator>();
		TextMesh sign = Text("Sign", 0, 6, "%d3%");
		sign.gameObject.AddComponent<RandomTextRescale>();
		GameObject signBG = Make("SignBG", 0, 0, prefabs.transform);
		signBG.AddComponent<MeshRenderer>();
		sign.gameObject.AddComponent<SpawnBGCube>().textBG = signBG;
		Sprite("Tree", -6, 2, 2).AddComponent<SetZ>();
		Sprite("Cat", -6, -2).AddComponent<SetZEveryFrame>();
		Make("Metronome", 6, -3).AddComponent<Taala>();
		Common();
	}

	static void Police()
	{
		DialogueSceneScript dialogue = Make("Dialogue", 0, 0).AddComponent<DialogueSceneScript>();
		dialogue.gameObject.AddComponent<SoundPlayer>().clips = Clips(5);
		dialogue.camPol = Camera("PoliceCamera", -5, 0);
		dialogue.textPol = SmartText("PoliceText", 0, -2, dialogue.camPol.transform).GetComponent<TextMesh>();
		dialogue.camCit = Camera("CitizenCamera", 5, 0);
		dialogue.textCit = SmartText("CitizenText", 0, -2, dialogue.camCit.transform).GetComponent<TextMesh>();
		dialogue.camPol.SetActive(false);
		dialogue.camCit.SetActive(false);
	}

	static void Sunrise()
	{
		Make("Sunrise", 0, 0).AddComponent<SunriseScene>();
	}

	static void Morning()
	{
		Player("Player", true);
		Camera("Main Camera", 0, 0).AddComponent<CameraFollow>();
	}
}
