/*
 * System tests cover sound settings, score saving, screenshots, HUD scaling to the screen size,
 * scenery scripts during a run and the golden and doubt wall tutorials. Most of them set fields on
 * scene controllers directly, call the method under test and then read player prefs or scene
 * objects; the run tests advance time with C and Jogar before checking positions, materials and
 * active states.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Partida;

public class SistemaTestes
{
	[Fact]
	public void Sound()
	{
		Menu();
		ControladorSons sons = Achar<ControladorSons>();
		Assert.True(sons.audioMusica.isPlaying);
		Assert.Equal("musicaMenu", sons.audioMusica.clip.name);
		C("tap SideMenuArrow");
		C("wait 2");
		C("tap Options");
		C("tap Menu Options Sound");
		// Clearing first means that only sounds from the calls below are counted.
		AudioSource.tocados.Clear();
		sons.StartCoroutine(sons.playSound(12));
		// With sound off, playing sound 12 records nothing; with sound back on, it records "soco".
		Assert.Empty(AudioSource.tocados);
		C("tap Menu Options Sound");
		sons.StartCoroutine(sons.playSound(12));
		Assert.Contains("soco", AudioSource.tocados);
		// With the music off, sound on does not start a track.
		C("tap Menu Options Music");
		C("wait 0.3");
		sons.StartCoroutine(sons.playSound(29));
		Assert.False(sons.audioMusica.isPlaying);
		C("tap Menu Options Music");
		C("tap Menu Options Back");
		C("wait 1");
		C("tap IniciaJogo");
		C("wait 0.1");
		// Right after starting a run, the music is partway through a volume fade.
		Assert.InRange(sons.audioMusica.volume, 0.01f, 0.99f);
		C("wait 8.4");
		Assert.Equal(("musicaTomoe", true), (sons.audioMusica.clip.name, sons.audioMusica.isPlaying));
		Assert.True(sons.audioMusica.volume >= 1);
		// The intro's last footsteps are at 0.75 and stopped; the run's loop follows difficulty 0, stage 0.
		Assert.Equal((0.75f, false, 0.73f), (sons.audioHero.pitch, sons.audioHero.loop, sons.audiHeroLoop.pitch));
	}

	[Fact]
	public void ScoreRecords()
	{
		Menu();
		ControladorPontuacao pontos = Achar<ControladorPontuacao>();
		Parametros parametros = Achar<Parametros>();
		parametros.dificuldade = 2;
		parametros.isSurvival = 1;
		pontos.paredesQuebradas = 7;
		pontos.distancia = 55.9f;
		pontos.noDoubts = true;
		pontos.saveScoreProgress();
		// Progress keys end in the difficulty and the survival flag, so 2 and 1 give "21"; the
		// distance key ends in the difficulty only, and 55.9 is stored as 55.
		Assert.Equal((7, 1, 55), (PlayerPrefs.GetInt("paredesQuebradas21"), PlayerPrefs.GetInt("noDoubts21"), PlayerPrefs.GetInt("distancia2")));
		pontos.zerarTudo();
		pontos.loadScoreProgress();
		Assert.Equal((7, true, 55f), (pontos.paredesQuebradas, pontos.noDoubts, pontos.distancia));

		// 7 walls, no doubts and 55 m: 350 + 1000 + 10 a metre.
		pontos.saveScore();
		Assert.Equal((1900, 1900), (PlayerPrefs.GetInt("pontuacaoHardSurvival"), pontos.highScoreSurvivalHero2));
		// Saving the score removes the stored progress keys.
		Assert.False(PlayerPrefs.HasKey("paredesQuebradas21"));
		parametros.isSurvival = 0;
		parametros.dificuldade = 1;
		pontos.paredesQuebradas = 12;
		pontos.perfect = true;
		pontos.saveScore();
		Assert.Equal(6600, PlayerPrefs.GetInt("pontuacaoMediumStory"));
		// A later run without the bonuses gets none of them.
		parametros.dificuldade = 3;
		pontos.zerarTudo();
		pontos.paredesQuebradas = 2;
		pontos.saveScore();
		// With the bonuses reset, only the walls count: 2 × 50 = 100.
		Assert.Equal(100, PlayerPrefs.GetInt("pontuacaoInsaneStory"));
	}

	[Fact]
	public void HighScoreKeptOnlyWhenBeaten()
	{
		Menu();
		ControladorPontuacao pontos = Achar<ControladorPontuacao>();
		// 20 walls score 1000 and set the record; 10 walls score 500, which does not replace it.
		foreach (int paredes in new[] { 20, 10 })
		{
			pontos.paredesQuebradas = paredes;
			pontos.saveScore();
			Assert.Equal(1000, PlayerPrefs.GetInt("pontuacaoEasyStory"));
		}
		pontos.paredesQuebradas = 21;
		pontos.saveScore();
		// 21 walls score 1050, beating 1000, so both the pref and the field change.
		Assert.Equal((1050, 1050), (PlayerPrefs.GetInt("pontuacaoEasyStory"), pontos.highScoreStoryHero0));
	}

	[Fact]
	public void Screenshot()
	{
		Menu();
		ControladorMudancaMenus menus = Achar<ControladorMudancaMenus>();
		GUITexture soco = menus.huds.First(h => h.name == "punchLeft");
		Rect antes = soco.pixelInset;
		menus.StartCoroutine(menus.executaAcao(-1));
		// During the capture the inset is doubled; on a 960-wide screen, -32 × 1920 / 480 = -128.
		Assert.Equal(-32 * Screen.width * 2 / 480, soco.pixelInset.x);
		C("wait 0.2");
		// Exactly one screenshot file may exist in Pasta after the capture.
		string arquivo = Directory.GetFiles(Pasta, "Screenshot*.png").Single();
		byte[] png = File.ReadAllBytes(arquivo);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Func<int, int> inteiro = i => png[i] << 24 | png[i + 1] << 16 | png[i + 2] << 8 | png[i + 3];
		// PNG stores the image width and height as big-endian 32-bit integers at bytes 16 and 20,
		// so these must be twice the screen size.
		Assert.Equal((Screen.width * 2, Screen.height * 2), (inteiro(16), inteiro(20)));
		// Once the capture ends, the HUD inset returns to its earlier value.
		Assert.Equal(antes, soco.pixelInset);
	}

	[Fact]
	public void HudLayout()
	{
		Screen.width = 1000;
		Screen.height = 600;
		try
		{
			Menu();
			ControladorMudancaMenus menus = Achar<ControladorMudancaMenus>();
			Func<string, GUITexture> hud = nome => menus.huds.First(h => h.name == nome);
			// Integer arithmetic: -32 * 1000 / 480 is -66 and 65 * 1000 / 480 is 135.
			Assert.Equal(new Rect(-66, -66, 135, 135), hud("punchLeft").pixelInset);
			Assert.Equal(new Rect(-84, -84, 171, 171), hud("tapButton").pixelInset);
			Assert.Equal(new Rect(-47, -47, 83, 83), hud("garudaItem").pixelInset);
			Assert.Equal(-48.54638f, hud("garudaItem").guiText.pixelOffset.y, 4);
			Assert.Equal(new Rect(-66, -66, 93 * 1.65f, 93), hud("boost").pixelInset);
			Assert.Equal(new Rect(-66, -66, 31, 80 * 600 / 671f), hud("3b").pixelInset);
			Assert.Equal(new Rect(hud("BarreiraEsquerda").pixelInset.x, -307, -160, 610), hud("BarreiraEsquerda").pixelInset);
			GUIText bonus = Heroi.bonusText.guiText;
			Assert.Equal((-48.188f * 1000 / 1073f, -4.5f * 600 / 671f, 30), (bonus.pixelOffset.x, bonus.pixelOffset.y, bonus.fontSize));
		}
		finally
		{
			Screen.width = 960;
			Screen.height = 640;
		}
	}

	[Fact]
	public void SceneryScripts()
	{
		Correr(3, ("modoSelected", 1));
		Func<string, Transform> objeto = nome => GameObject.Find(nome).transform;
		float inicio = Time.time;
		Vector3 nuvens = objeto("Nuvens").position, bloco = objeto("BlocoFlutuante").position, predio = objeto("Predio1").position;
		Material luz = objeto("LuzVolumetrica").renderer.material;
		ReguladorIntensidade regulador = Achar<ReguladorIntensidade>();
		ShadowCaster sombra = Achar<ShadowCaster>();
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		// Disabling the wave script switches the shader keyword from ON to OFF.
		Achar<GerstnerDisplace>().enabled = false;
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF") && !Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		float alfaLuz = luz.GetColor("_TintColor").a;

		// The first wall set carries a light zone, then a shadow zone, past the hero.
		Jogar(1.5f);
		Assert.True(regulador.materialLuz.GetColor("_TintColor").a < 0.45f && !sombra.characterShadowEmisser.activeSelf);
		// By 4.25 s the light zone has brightened the light material and the hero is inside the
		// shadow zone.
		Jogar(2.75f);
		Assert.True(regulador.materialLuz.GetColor("_TintColor").a > 0.45f);
		Assert.True(sombra.getEntrou() && sombra.characterShadowEmisser.activeSelf);
		// The clouds drift left by about one unit per second of game time.
		Assert.Equal(nuvens.x - (Time.time - inicio), objeto("Nuvens").position.x, 1);
		Assert.NotEqual(bloco.y, objeto("BlocoFlutuante").position.y);
		Assert.True(objeto("Predio1").position.x < predio.x);
		Assert.NotEqual(alfaLuz, luz.GetColor("_TintColor").a);
		// The gear's rotation is the Euler angles (20, 15, 5) scaled by the elapsed time.
		Assert.True(Quaternion.Euler(new Vector3(20, 15, 5) * Time.time) == objeto("Engrenagem").localRotation);
		Assert.True(-Camera.main.transform.forward == objeto("Sol").forward);
		Assert.True(Heroi.transform.position == objeto("LuzHeroi").position);
		Assert.Equal(objeto("Bone").position.y + 3.5470147f, objeto("SombraHeroi").position.y, 4);
		Assert.NotEqual(Matrix4x4.Perspective(60, 1.5f, 0.3f, 1000)[6], objeto("CameraReflexo").camera.projectionMatrix[6]);
		// After the shadow zone has passed, the shadow emitter is off again.
		Jogar(1.25f);
		Assert.False(sombra.characterShadowEmisser.activeSelf);

		// Standing still, the hero dies at a wall: the survival results show the winner's standby loop.
		C("wait 12");
		Animation vencedor = Achar<StandbyAnim>().animation;
		Assert.Equal(WrapMode.Loop, vencedor["VictoryStandby"].wrapMode);
		C("wait 2");
		Assert.True(vencedor.IsPlaying("VictoryStandby"));
	}

	[Fact]
	public void GoldenAndDoubtWallTutorials()
	{
		Correr();
		ControladorDisparaObstaculos dispara = Achar<ControladorDisparaObstaculos>();
		// Each tutorial is run in turn: after 6.1 s spawning stops and its text shows; 2 s later
		// the first wall beyond x 5 must be one of the listed types.
		foreach (var (tutorial, texto, tipos) in new[] { (dispara.tutorialGolden(), dispara.textoTutorialGolden, new[] { 3, 4 }), (dispara.tutorialDoubt(), dispara.textoTutorialDoubt, new[] { 5 }) })
		{
			dispara.StartCoroutine(tutorial);
			Jogar(6.1f);
			Assert.True(dispara.stopAll && texto.activeSelf && dispara.jogandoTutorial());
			Jogar(2);
			GameObject parede = Paredes().First(p => p.transform.position.x > 5);
			Assert.Contains(parede.GetComponent<Paredes>().getTipo(), tipos);
			// Five seconds later the tutorial has ended and that wall has risen above y 20.
			Jogar(5);
			Assert.False(dispara.stopAll || texto.activeSelf || dispara.jogandoTutorial());
			Assert.True(parede.transform.position.y > 20);
		}
	}
}
