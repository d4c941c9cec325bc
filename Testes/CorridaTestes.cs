using System.Linq;
using UnityEngine;
using Xunit;
using static Partida;

public class CorridaTestes
{
	static ControladorDisparaObstaculos Disparador { get { return Achar<ControladorDisparaObstaculos>(); } }

	// Only the walls a test sends come: the spawner stopped, as the tutorial keeps it.
	static void Calma() { Disparador.stopAll = true; }

	// A high (or low) wall of that type sent by the pool close ahead of the hero: a strike made now reaches it.
	static GameObject Parede(int tipo, bool baixo = false)
	{
		GameObject p = Achar<ControladorPoolObjetos>().instanciaObstaculos(new Vector3(Heroi.transform.position.x + 2.95f, baixo ? -0.2329847f : 2.041299f, -5.403657f), "Azul", Disparador.getVelocidade(), 0);
		p.GetComponent<Paredes>().setTipeWall(tipo);
		return p;
	}

	static bool Quebrada(GameObject p) { return p.transform.position.y > 20; }

	static void Esperar(System.Func<bool> ate) { for (int i = 0; i < 200 && !ate(); i++) C("wait 0.1"); }

	static void Reviver() { Esperar(() => !Heroi.estaMorto); Calma(); }

	static bool Tocando(string clip) { return Heroi.animation.IsPlaying(clip); }

	static int Ganho(System.Action golpe) { int antes = Salvo.moedas; golpe(); return Salvo.moedas - antes; }

	[Fact]
	public void Tutorial()
	{
		Menu();
		C("tap SideMenuArrow");
		C("wait 1");
		C("tap Options");
		C("wait 2");
		C("tap Menu Options Tutorial");
		Assert.Equal(0, PlayerPrefs.GetInt("jogarTutorial"));
		Assert.Contains("Menu Options Tutorial (materialTutorialOff)", Tela());
		C("tap Menu Options Tutorial");
		Assert.Equal(1, PlayerPrefs.GetInt("jogarTutorial"));
		C("tap Menu Options Back");
		C("wait 2");
		C("tap IniciaJogo");
		// The first blue wall is let through: the hero dies, then the same wall comes again.
		C("wait 16.5");
		Assert.True(Heroi.estaMorto);
		Assert.Contains("[Punch blue walls with the left fist]", Tela());
		C("wait 3.25");
		GameObject parede = Paredes().Last();
		Assert.False(Heroi.estaMorto);
		Assert.Equal((2, true), (parede.GetComponent<Paredes>().getTipo(), parede.transform.position.x > 5));
		ControladorTutorial tutorial = Achar<ControladorTutorial>();
		Jogar(5, () => tutorial.welldone.activeSelf);
		Assert.True(Quebrada(parede));
		Assert.Contains("[Well done!]", Tela());
		Assert.False(Heroi.punchRButton.enabled);
		Jogar(70, () => !tutorial.jogandoTutorial);
		Assert.Equal(0, PlayerPrefs.GetInt("jogarTutorial"));
		Assert.Contains("gui: punchLeft, punchRight, kickLeft, kickRight, pauseButton, jumpButton, rollButton, bonus,", Tela());
		Assert.False(Disparador.stopAll);

		// A tutorial left halfway from the pause menu gives its HUD back.
		PlayerPrefs.SetInt("jogarTutorial", 1);
		C("tap pauseButton");
		C("tap Home");
		C("wait 2");
		C("tap IniciaJogo");
		C("wait 10");
		Assert.False(tutorial.huds.activeSelf);
		C("tap pauseButton");
		C("tap Home");
		Assert.True(tutorial.huds.activeSelf);
	}

	[Fact]
	public void Strikes()
	{
		Correr(3, ("zerouTomoe", 1));
		Calma();
		GameObject branca = Paredes().Last();
		Esperar(() => branca.transform.position.x - Heroi.transform.position.x < 1.5f);
		C("swipe 480 200 0 100");
		Assert.True(Tocando("Jump"));
		C("wait 1");
		Assert.False(Heroi.estaMorto);
		GameObject azul = Parede(2);
		C("tap punchLeft");
		C("wait 0.3");
		Assert.True(Quebrada(azul));
		string tela = Tela();
		Assert.Contains("text: [3], [+3]", tela);
		Assert.Contains("soco | destruirParede", tela);
		Assert.Equal(Heroi.barraAzul, Heroi.niveisBonus[0].guiTexture.texture);
		foreach (var (tipo, baixo, golpe) in new[] { (1, false, "key d"), (1, true, "key c"), (2, true, "tap kickLeft") })
		{
			GameObject p = Parede(tipo, baixo);
			C(golpe);
			C("wait 0.3");
			Assert.True(Quebrada(p), golpe);
		}
		tela = Tela();
		Assert.Contains("text: [9], [+1]", tela);
		Assert.Contains("gui: punchLeft, punchRight, kickLeft, kickRight, pauseButton, jumpButton, rollButton, boost, bonus, 1, 1b,", tela);
		Assert.Equal((1, 1), (Heroi.nivelBoost, Heroi.nivelBonus));
		GameObject duvida = Parede(5);
		C("key a");
		C("wait 0.3");
		Assert.True(Quebrada(duvida) && Heroi.hasDoubts);
		C("wait 1");
		C("key b");
		Assert.True(Tocando("Roll"));
		C("wait 1.1");
		C("key space");
		Assert.True(Tocando("Jump2"));
		C("wait 1.2");
		C("swipe 480 300 0 -100");
		Assert.True(Tocando("Roll2"));
		float x = Heroi.transform.position.x;
		for (int i = 0; i < 6; i++) C("key i");
		Assert.Equal(6, Heroi.numeroTaps);
		Assert.True(Heroi.transform.position.x > x);
		// The doubts wear off after 6 s; then a left punch on a red wall kills, the wall stopped short of the hero.
		C("wait 2.7");
		Assert.False(Heroi.hasDoubts);
		GameObject vermelha = Parede(1);
		C("key a");
		C("wait 0.3");
		Assert.True(Heroi.estaMorto);
		Assert.True(vermelha.transform.position.x > Heroi.transform.position.x + 0.5f);
	}

	[Fact]
	public void Death()
	{
		Correr(3, ("qtdeJogada", 1));
		// A wall set swap with floor holes is under way when the hero dies.
		ControlaCenario cenario = Achar<ControlaCenario>();
		Disparador.StartCoroutine(cenario.startMudaParede(true, Color.white));
		// The first wall, low and neutral, is not jumped.
		C("wait 2");
		Assert.True(Heroi.estaMorto);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Equal("materialShatter", Heroi.transform.Find("heroMesh").renderer.materials[0].name);
		Assert.Contains("hero: Dead", Tela());
		C("wait 4.5");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("You got a <color=yellow>Golden bird</color>!", Tela());
		Assert.Equal((2, 1), (Salvo.getQuantidadeJogada(), Salvo.quantidadeDoublePoints));
		C("wait 1");
		Assert.True(Heroi.estaMorto);
		C("tap okPopupItem");
		Assert.Equal(1, Time.timeScale);
		C("wait 0.5");
		Assert.True(Heroi.estaMorto);
		// The screen fades to black at 1.5 alpha a second, then the run starts over.
		Assert.Equal(0.73, Heroi.maskReset.renderer.material.color.a, 2);
		C("wait 0.5");
		Assert.False(Heroi.estaMorto);
		string tela = Tela();
		Assert.Contains("[2m]", tela);
		Assert.Contains("gui text: goldenItem x1", tela);
		// No boost button before the story is finished.
		Assert.Contains("rollButton, bonus,", tela);
		// The restart stopped that swap: the next one, without holes, leaves the floor still.
		Disparador.StartCoroutine(cenario.startMudaParede(false, Color.white));
		Jogar(30, () => cenario.getContadorParedes() == 1);
		float chao = cenario.chaos[0].transform.localPosition.x;
		C("wait 1");
		Assert.Equal((1, chao), (cenario.getContadorParedes(), cenario.chaos[0].transform.localPosition.x));
	}

	[Fact]
	public void Items()
	{
		Correr(3, ("quantidadeLife", 2), ("quantidadeZapdos", 1), ("quantidadeGaruda", 1), ("quantidadeDoublePoints", 1));
		Assert.Contains("gui text: phoenixItem x2, impuItem x1, garudaItem x1, goldenItem x1", Tela());
		// The player arms the Phoenix (q) at once and runs past the stage's checkpoint.
		Jogar(40, () => Quebrada(GameObject.Find("checkpoint")));
		int metros = Heroi.getDistancia();
		float relogio = Achar<ControlaFase>().counterSegundos;
		Assert.Equal((1, 1), (Achar<Parametros>().checkpoint, Salvo.quantidadeLife));
		Assert.Equal(Heroi.hudPhoenixOn, Heroi.hudsItens[0].texture);
		Jogar(3);
		Assert.True(Heroi.getDistancia() > metros);
		// Back at the checkpoint: its distance and the stage clock it saved.
		Esperar(() => Tocando("Phoenix2"));
		Assert.Equal((metros, relogio), (Heroi.getDistancia(), Achar<ControlaFase>().counterSegundos));
		Reviver();
		Assert.Equal((1, 0), (Achar<Parametros>().checkpoint, Salvo.getQuantidadeJogada()));
		// At level 0 one Phoenix a run: the slot greys and q does nothing more.
		Assert.Equal(Heroi.hudsDesativadas, Heroi.hudsItens[0].texture);
		C("key q");
		Assert.Equal(1, Salvo.quantidadeLife);

		Calma();
		C("key w");
		Assert.Equal((0, Heroi.impuUsando), (Salvo.quantidadeZapdos, Heroi.hudsItens[1].texture));
		GameObject branca = Parede(0, true);
		C("wait 1");
		Assert.True(Quebrada(branca));
		Assert.False(Heroi.estaMorto);
		C("key r");
		C("wait 0.3");
		C("key e");
		Disparador.dispararParedeTutorial("Vermelho", false);
		GameObject vermelha = Paredes().Last();
		// Broken by a Garuda pass before it could reach the hero.
		C("wait 2.8");
		Assert.True(Quebrada(vermelha));
		Assert.Equal((Heroi.garudaUsando, Heroi.goldenUsando), (Heroi.hudsItens[2].texture, Heroi.hudsItens[3].texture));
		Assert.True(Heroi.hudMoedasAdicionadasExtra.gameObject.activeSelf);
		Assert.Equal(Heroi.hudMoedasAdicionadas.text, Heroi.hudMoedasAdicionadasExtra.text);
		Assert.Equal((0, 0), (Salvo.quantidadeGaruda, Salvo.quantidadeDoublePoints));

		ItemFase item = Achar<ItemFase>();
		item.lancarItem(Disparador.getVelocidade());
		Esperar(() => item.transform.position.x - Heroi.transform.position.x < 1.5f);
		if (item.transform.position.y > 1.4f) C("key space");
		Tela(); // clears the sounds heard so far
		C("wait 0.5");
		// This one is a Phoenix (tipo 0): armed from the track, none taken from the count.
		Assert.Equal((0, -6f), (item.tipo, item.transform.position.z));
		Assert.Contains("usarPhoenix", Tela());
		Assert.Equal(1, Salvo.quantidadeLife);
	}

	[Fact]
	public void BoostAndBonus()
	{
		Correr(3, ("zerouTomoe", 1));
		Calma();
		Jogar(2.5f);
		// Two gold walls, then five blue ones: a blue chain, and coins enough for the boost bar.
		foreach (string cor in new[] { "Amarela", "Amarela", "Azul", "Azul", "Azul", "Azul", "Azul" })
		{
			Disparador.dispararParedeTutorial(cor, false);
			Jogar(1);
		}
		Jogar(2);
		Assert.Equal((5, 4f), (Heroi.nivelBonus, Heroi.bonusBlue));
		Assert.True(Heroi.nivelBoost >= 5);
		Assert.Contains("gui text: boostText BOOST, bonusText BONUS", Tela());
		C("tap boost");
		C("key g");
		Assert.Equal(1.3f, Time.timeScale);
		Assert.Contains("bonusText  4x", Tela());
		Disparador.dispararParedeTutorial("Azul", false);
		Jogar(1.6f);
		// 2 coins, x4.
		Assert.Equal("+8", Heroi.hudMoedasAdicionadas.text);
		// 5 boost segments of 3 s at time x1.3: 11.5 s.
		C("wait 9.65");
		Assert.True(Heroi.usandoBoost);
		C("wait 0.7");
		Assert.False(Heroi.usandoBoost);
		Assert.Equal(1, Time.timeScale);
		// The bonus lasts 36 s of game time, 15 of them under the boost: 32.5 s.
		C("wait 20.3");
		Assert.True(Heroi.usandoBonus);
		C("wait 0.7");
		Assert.False(Heroi.usandoBonus);
		Assert.Equal(1f, Heroi.bonusBlue);
		Assert.DoesNotContain("bonusText", Tela());
	}

	[Fact]
	public void WallSideAgainstWallType()
	{
		Correr(3, ("qtdeJogada", 16));
		Calma();
		Jogar(2.5f);
		// Left strikes break types 2 and 4, right ones 1 and 3, both the doubt (5) and checkpoint (6) walls; any other strike kills.
		foreach (var (tipo, tecla, quebra) in new[] { (2, "a", true), (4, "z", true), (6, "a", true), (1, "d", true), (3, "c", true), (6, "d", true),
			(3, "a", false), (2, "d", false), (0, "a", false), (5, "a", true), (5, "d", true) })
		{
			GameObject p = Parede(tipo, tecla == "z" || tecla == "c");
			C("key " + tecla);
			// 0.7 s: under doubts a strike comes 0.5 s late.
			C("wait 0.7");
			Assert.True(quebra == Quebrada(p) && quebra != Heroi.estaMorto, tecla + " on " + tipo);
			if (quebra) continue;
			// Killed by the strike itself: the wall stopped short of the hero.
			Assert.True(p.transform.position.x > Heroi.transform.position.x + 0.5f);
			Reviver();
		}
	}

	[Fact]
	public void CoinsBonusChainAndBoostBar()
	{
		Correr(3, ("zerouTomoe", 1), ("quantidadeDoublePoints", 1));
		Calma();
		Jogar(2.5f);
		ControladorAcoes heroi = Heroi;
		// The boost bar fills a segment for every 5 coins of the run, up to 5.
		int soma = 0;
		while (soma < 25)
		{
			soma += Ganho(() => heroi.adicionarMoedasNormais(Color.green));
			Assert.Equal(soma / 5, heroi.nivelBoost);
			Assert.Equal(System.Math.Min(soma / 5, 5), heroi.niveisBoost.Count(n => n.activeSelf));
		}
		int cheio = heroi.nivelBoost;
		heroi.adicionarMoedasNormais(Color.green);
		Assert.Equal(cheio, heroi.nivelBoost);
		Assert.True(heroi.boostText.activeSelf);

		int[] normais = Enumerable.Range(0, 300).Select(_ => Ganho(() => heroi.adicionarMoedasNormais(Color.blue))).ToArray();
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, normais.Distinct().OrderBy(m => m));
		int[] extras = Enumerable.Range(0, 300).Select(_ => Ganho(() => heroi.adicionarMoedasExtras(Color.blue))).ToArray();
		Assert.All(extras, m => Assert.True(m >= 10 && m <= 50 || m >= 80 && m <= 100, m + ""));
		Assert.InRange(extras.Count(m => m < 20), 180, 240);
		Assert.InRange(extras.Count(m => m >= 80), 5, 30);
		// The second hero earns 1.4 times as much.
		Salvo.heroiSelected = 1;
		Assert.Equal(new[] { 1, 2, 4, 5, 7 }, Enumerable.Range(0, 300).Select(_ => Ganho(() => heroi.adicionarMoedasNormais(Color.blue))).Distinct().OrderBy(m => m));
		Salvo.heroiSelected = 0;
		C("key r");
		int[] dobradas = Enumerable.Range(0, 300).Select(_ => Ganho(() => heroi.adicionarMoedasNormais(Color.blue))).ToArray();
		Assert.Equal(new[] { 2, 4, 6, 8, 10 }, dobradas.Distinct().OrderBy(m => m));
		Assert.Equal(("+" + dobradas.Last() / 2, true), (heroi.hudMoedasAdicionadasExtra.text, heroi.hudMoedasAdicionadasExtra.gameObject.activeSelf));

		// The bonus chain: walls of one colour add segments, another colour starts it over; green ones do not count.
		foreach (Color cor in new[] { Color.blue, Color.blue, Color.blue, Color.green }) heroi.controlaBonus(cor);
		Assert.Equal(3, heroi.nivelBonus);
		heroi.controlaBonus(Color.red);
		Assert.Equal(1, heroi.nivelBonus);
		Assert.Equal(heroi.barraVermelha, heroi.niveisBonus[0].guiTexture.texture);
		Assert.False(heroi.niveisBonus[1].activeSelf);
		for (int i = 0; i < 4; i++) heroi.controlaBonus(Color.red);
		Assert.Equal((5, 4f, 1f), (heroi.nivelBonus, heroi.bonusRed, heroi.bonusBlue));
		C("key g");
		heroi.controlaBonus(Color.blue);
		Assert.Equal(0, heroi.nivelBonus);
		// Under the red bonus red walls pay x4 (and x2 under the Golden bird), blue ones do not.
		Assert.Equal(new[] { 8, 16, 24, 32, 40 }, Enumerable.Range(0, 300).Select(_ => Ganho(() => heroi.adicionarMoedasNormais(Color.red))).Distinct().OrderBy(m => m));
		Assert.Equal(new[] { 2, 4, 6, 8, 10 }, Enumerable.Range(0, 300).Select(_ => Ganho(() => heroi.adicionarMoedasNormais(Color.blue))).Distinct().OrderBy(m => m));
	}

	[Fact]
	public void PlayCountRewardsAndPhoenixPerLevel()
	{
		Correr(3, ("qtdeJogada", 3), ("quantidadeLife", 1), ("levelLife", 1));
		Calma();
		foreach (var (jogada, item) in new[] { (4, "Garuda"), (10, "Impu"), (15, "Phoenix") })
		{
			PlayerPrefs.SetInt("qtdeJogada", jogada - 1);
			Parede(0);
			Esperar(() => Time.timeScale == 0);
			Assert.Equal(jogada, Salvo.getQuantidadeJogada());
			Assert.Contains("<color=yellow>" + item + "</color>!", Tela());
			C("tap okPopupItem");
			Reviver();
		}
		Assert.Equal((1, 1, 2, 0), (Salvo.quantidadeGaruda, Salvo.quantidadeZapdos, Salvo.quantidadeLife, Salvo.quantidadeDoublePoints));
		// At level 1 a run allows two Phoenixes: the one spent does not grey the slot, a second one arms.
		C("key q");
		Parede(0);
		Esperar(() => Tocando("Phoenix2"));
		Reviver();
		Assert.Equal((15, 1), (Salvo.getQuantidadeJogada(), Salvo.quantidadeLife));
		Assert.Equal(Heroi.hudsAtivadas[0], Heroi.hudsItens[0].texture);
		C("key q");
		Assert.Equal(0, Salvo.quantidadeLife);
	}
}
