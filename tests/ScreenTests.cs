using UnityEngine;
using Xunit;

public class ScreenTests : World
{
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
}
