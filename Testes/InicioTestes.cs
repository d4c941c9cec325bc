/*
 * These tests check start-up, the menu's texts, saved data and the first seconds of a run by
 * driving the game through Partida's helpers and then reading scene objects, player prefs and the
 * screen description. Each test works on scene state, so the order of commands and the waits
 * between them decide what the assertions see.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Partida;

public class InicioTestes
{
	[Fact]
	public void Boot()
	{
		Abrir();
		Assert.Equal("Fase0", Application.loadedLevelName);
		// A tenth of a second after opening is enough to move from the first scene to the splash.
		C("wait 0.1");
		Assert.Equal("Splash", Application.loadedLevelName);
		GameObject loading = GameObject.Find("IniciarJogo").transform.Find("loading").gameObject;
		// The loading indicator stays off until about five seconds in and is on by 5.0 s; the game
		// scene follows by 5.2 s.
		C("wait 4.8");
		Assert.False(loading.activeSelf);
		C("wait 0.2");
		Assert.True(loading.activeSelf);
		C("wait 0.2");
		Assert.Equal("Game", Application.loadedLevelName);
		// These controllers must outlive the splash scene, while the splash's own object must be
		// gone.
		foreach (string vivo in new[] { "SaveController", "ControladorParametros", "CarregaXml" })
			Assert.NotNull(GameObject.Find(vivo));
		Assert.Null(GameObject.Find("IniciarJogo"));
	}

	[Fact]
	public void Texts()
	{
		Menu();
		Assert.Contains("[Tap for freedom]", Tela());
		ControladorIdioma idioma = Achar<ControladorIdioma>();
		Assert.Equal("Shop", idioma.shopMenuText.text);
		Assert.Equal("{0}No record yet{1}", idioma.scoreMenu);
		Assert.Equal("Medium", idioma.medium);
		idioma.defineIdiomaMainMenu();
		Assert.Equal("Loading...", idioma.loadingText.text);
	}

	[Fact]
	public void SavedData()
	{
		Menu();
		SaveSystem salvo = Salvo;
		salvo.moedas = 1234;
		salvo.quantidadeGaruda = 2;
		salvo.levelLife = 1;
		salvo.musicOn = false;
		salvo.hayateLiberado = 1;
		salvo.saveGame();
		// The coin value changed after saveGame is the one expected after reopening, so
		// saveProgress also stores the coins.
		salvo.moedas = 1300;
		salvo.saveProgress(1, 2, 1);
		for (int i = 0; i < 17; i++) salvo.somaQuantidadeJogada();
		Assert.Equal(16, salvo.getQuantidadeJogada());

		Reabrir();
		// After reopening, the wait covers the splash so the game scene and its save controller
		// exist again.
		C("wait 6.5");
		salvo = Salvo;
		// soundOn is never set in this test, so it must come back true.
		Assert.Equal((1300, 2, 1, false, true, 1), (salvo.moedas, salvo.quantidadeGaruda, salvo.levelLife, salvo.musicOn, salvo.soundOn, salvo.hayateLiberado));
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("ultimoCheckpointHero1"), PlayerPrefs.GetInt("ultimaFaseHero1")));
		// Player prefs are also written as text under Pasta, so the coin count must appear in that
		// file.
		Assert.Contains("1300", File.ReadAllText(Path.Combine(Pasta, "PlayerPrefs.txt")));
	}

	[Fact]
	public void StartARun()
	{
		Menu();
		C("tap IniciaJogo");
		C("wait 3");
		// Scaling by (1, 1, 0) drops the depth, so only the hero's x and y are compared.
		Assert.Equal(new Vector3(-0.5660155f, -31.00541f, 0), Vector3.Scale(Heroi.transform.position, new Vector3(1, 1, 0)));
		Assert.False(GameObject.Find("PlacaMain"));
		C("wait 9");
		string tela = Tela();
		Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);
		Assert.Equal(new Vector3(-1.759758f, -0.2186108f, -5.425896f), Heroi.transform.position);
		Assert.Contains("hero: Run3", tela);
		Assert.Contains("[0m]", tela);
		Assert.Contains("[Punch blue walls with the left fist]", tela);
		Assert.True(Achar<ControladorTutorial>().jogandoTutorial);
	}
}
