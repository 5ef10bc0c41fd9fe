using System.Reflection;
using UnityEngine;
using Xunit;

public class ScreenTests : World
{
	/// <summary>
	/// DownArrow moves to the language line and RightArrow steps it to 1, French, which is saved at
	/// once, and the chosen line is bracketed. After Action on Play, the Jouer line blanks while it
	/// blinks. The loop ends when the level changes, or after 150 frames.
	/// </summary>
	[Fact]
	public void TitleMenuStepsAndSavesTheLanguageThenPlayBlinksAndFadesToTown()
	{
		Engine.Load("titlescene");
		Engine.Step();
		var text = Object.FindObjectOfType<UnityEngine.UI.Text>();
		Press(KeyCode.DownArrow);
		Press(KeyCode.RightArrow);
		Assert.Equal(1, PlayerPrefs.GetInt("lang"));
		Assert.Equal("Jouer\n[ Français ]\nQuitter", text.text);
		Assert.Equal("fr", text.font.name);

		Press(KeyCode.UpArrow);
		Press("Action");
		bool blinked = false;
		for (int i = 0; i < 150 && Application.loadedLevelName == "titlescene"; i++) {
			Engine.Step();
			blinked |= text.text == "\nFrançais\nQuitter";
		}
		Assert.True(blinked);
		Assert.Equal("townscene", Application.loadedLevelName);
	}

	[Fact]
	public void TitleMenuQuitBlinksThenQuits()
	{
		Engine.Load("titlescene");
		Engine.Step();
		var text = Object.FindObjectOfType<UnityEngine.UI.Text>();
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Press("Action");
		bool blinked = false;
		for (int i = 0; i < 150 && !Engine.quit; i++) {
			Engine.Step();
			blinked |= text.text == "Play\nEnglish\n";
		}
		Assert.True(blinked);
		Assert.True(Engine.quit);
	}

	/// <summary>
	/// A lang preference of 2 picks fonts[2]. The TextMesh takes that font's material on its
	/// MeshRenderer, while UI Text takes the Font itself. Setting the static Localizer.lang to 3
	/// reaches UI text within one frame.
	/// </summary>
	[Fact]
	public void KeysShowInTheCurrentLanguageWithItsFontAndUITextFollowsASwitch()
	{
		Font[] fonts = { new Font("en"), new Font("fr"), new Font("de"), new Font("es") };
		var mesh = new GameObject("Mesh").AddComponent<TextMesh>();
		mesh.text = "%play% %quit%";
		mesh.gameObject.AddComponent<Localizer>().fonts = fonts;
		var ui = new GameObject("UI").AddComponent<UnityEngine.UI.Text>();
		ui.text = "%language%";
		ui.gameObject.AddComponent<Localizer>().fonts = fonts;
		PlayerPrefs.SetInt("lang", 2);
		// The resource ends with a newline, as a saved text file does; that empty line is no key.
		Assert.EndsWith("\n", ((TextAsset)Resources.Load("translation")).text);
		Engine.Step();
		Assert.Equal("Spielen Beenden", mesh.text);
		Assert.Same(fonts[2].material, mesh.GetComponent<MeshRenderer>().material);
		Assert.Equal("Deutsch", ui.text);

		Localizer.lang = 3;
		Engine.Step();
		Assert.Equal("Español", ui.text);
		Assert.Same(fonts[3], ui.font);
	}

	[Fact]
	public void PoliceLinesAlternateCamerasOnePerActionThenSunriseLoads()
	{
		Engine.Load("policescene");
		var scene = Object.FindObjectOfType<DialogueSceneScript>();
		Engine.Run(6.9f);
		Assert.False(scene.camPol.activeSelf || scene.camCit.activeSelf);
		Engine.Run(0.2f);
		Assert.Contains(scene.textPol.text, new[] { "Line 1", "Line 1b" });

		// Who speaks lines 1 to 20: p the police, c the citizen.
		string speakers = " pcpc" + "cccccccccccc" + "pccp";
		for (int line = 2; line <= 20; line++) {
			Press("Action");
			bool police = speakers[line] == 'p';
			Assert.Equal(police, scene.camPol.activeSelf);
			Assert.Equal(!police, scene.camCit.activeSelf);
			Assert.Equal("Line " + line, (police ? scene.textPol : scene.textCit).text);
		}
		Press("Action");
		Engine.Run(1);
		Assert.Equal("sunrisescene", Application.loadedLevelName);
	}

	[Fact]
	public void FaderDarkensLoadsAtFullBlackClearsAndNLoadsTheNextScene()
	{
		Engine.Load("titlescene");
		Engine.Step();
		// Until the first load the fade to black takes 0.4 s, as at start-up.
		typeof(Fader).GetField("fadelength", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0.4f);
		Fader.LoadLevel("policescene");
		Engine.Run(0.2f);
		Assert.Equal(0.5f, GUI.color.a, 0.01f);
		// The count starts at 10 for the frames Run(0.2f) took, so 20 or 21 frames put the load at
		// the end of the 0.4 s fade.
		int frames = 10;
		for (; frames < 30 && Application.loadedLevelName == "titlescene"; frames++) {
			Engine.Step();
		}
		Assert.InRange(frames, 20, 21);
		Assert.Equal("policescene", Application.loadedLevelName);
		Assert.Equal(1, GUI.color.a);

		// The fade back is half done 0.1 s after the load. Once it ends, the fader stops writing
		// GUI.color, so white set by hand survives a frame.
		Engine.Run(0.1f);
		Assert.Equal(0.5f, GUI.color.a, 0.01f);
		Engine.Run(0.12f);
		GUI.color = Color.white;
		Engine.Step();
		Assert.Equal(Color.white, GUI.color);

		Press(KeyCode.N);
		Engine.Run(0.3f);
		Assert.Equal("sunrisescene", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeFadesToTheTitleAndQuitsThereFTogglesFullscreenAndOneCopyLives()
	{
		// Clearing the static flag lets the title's EscTo count as the first. Loading the town
		// afterwards must still leave exactly one.
		EscTo.exists = false;
		Engine.Load("titlescene");
		Engine.Step();
		Engine.Load("townscene");
		Engine.Step();
		Assert.Single(Object.FindObjectsOfType<EscTo>());

		bool full = Screen.fullScreen;
		Press(KeyCode.F);
		Assert.Equal(!full, Screen.fullScreen);
		Press(KeyCode.F);
		Assert.Equal(full, Screen.fullScreen);

		Press(KeyCode.Escape);
		Engine.Run(0.5f);
		Assert.Equal("titlescene", Application.loadedLevelName);
		Assert.False(Engine.quit);
		Press(KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SunsetWalkingMovesFromTheAxesButNotWhileDialogueShows()
	{
		Engine.Load("morningscene");
		Engine.Step();
		Transform player = Find("Player").transform;
		Input.SetAxis("Horizontal", 1);
		// Horizontal 1 for 0.5 s gives x = 1. The dialogue holds x there, and the 0.5 s after
		// Action takes it to about 2.
		Engine.Run(0.5f);
		AssertAt(1, 0, player);

		player.GetComponent<DialogueScript>().Say("%d3%");
		Engine.Run(0.5f);
		AssertAt(1, 0, player);
		Press("Action");
		Engine.Run(0.5f);
		Assert.InRange(player.position.x, 2, 2.1f);
	}

	[Fact]
	public void SunriseLoadsTheMorningAfterTenSeconds()
	{
		Engine.Load("sunrisescene");
		Engine.Run(9.9f);
		Assert.Equal("sunrisescene", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("morningscene", Application.loadedLevelName);
	}
}
