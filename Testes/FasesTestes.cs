using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Partida;

public class FasesTestes
{
	static ControladorDisparaObstaculos Dispara { get { return Achar<ControladorDisparaObstaculos>(); } }

	static string Clipes() { return string.Join("/", Heroi.animation.Cast<AnimationState>().Where(a => a.enabled).Select(a => a.name)); }

	[Fact]
	public void Walls()
	{
		Correr();
		C("wait 1");
		GameObject parede = GameObject.Find("Parede0");
		// The first wall: a lower one from the pool, neutral by chance, at the speed 1.55 x 2.5.
		Assert.Equal(new Vector3(-3.875f, 0, 0), parede.rigidbody.velocity);
		Assert.Equal(-0.2329847f, parede.transform.position.y);
		Assert.Contains("objects: Parede0 (materialNormalNeutralWall)", Tela());
		C("wait 1");
		string tela = Tela();
		Assert.True(Heroi.estaMorto);
		Assert.Contains("hero: Dead", tela);
		Assert.Contains("sounds: dead", tela);
		Assert.Equal(Vector3.zero, parede.rigidbody.velocity);
		C("wait 4");
		// The run starts again, with the roof hidden as at the start; next comes an upper moving wall, drifting down.
		GameObject movel = GameObject.Find("ParedeMovel0");
		Assert.False(Heroi.estaMorto);
		Assert.False(GameObject.Find("Teto").transform.Find("TetoParteLivre").gameObject.activeSelf);
		Assert.True(movel.transform.position.y > 2.5f);
		// Drifting down at 0.35 to 0.65 of the speed over 2.5.
		Assert.InRange(movel.rigidbody.velocity.y, -1.0075f, -0.5425f);
		Assert.Same(Dispara.materialNormalRightWall, movel.renderer.sharedMaterial);
		ControladorDano dano = Achar<ControladorDano>();
		ItemFase item = Dispara.itemFase;
		// A stage item met on the track is used at once and put out of the way: here the Impu shield.
		item.setTipo(1);
		dano.OnTriggerEnter(item.GetComponent<BoxCollider>());
		Assert.Equal(new Vector3(-50, 0, -6), item.transform.position);
		Assert.Contains("usarImpu", Tela());
		// Under the shield a laser only blows the missile up.
		dano.OnTriggerEnter(Dispara.laser1.GetComponent<BoxCollider>());
		Assert.False(Heroi.estaMorto);
		Assert.Contains("expMissil", Tela());
		// Nothing hurts during the checkpoint animation; then a hole makes the hero fall, in slow motion.
		BoxCollider buraco = Achar<ControlaCenario>().buraco[0].GetComponent<BoxCollider>();
		Heroi.animCheckpoint = true;
		dano.OnTriggerEnter(buraco);
		Assert.False(Heroi.estaMorto);
		Heroi.animCheckpoint = false;
		dano.OnTriggerEnter(buraco);
		C("wait 0.1");
		Assert.True(Heroi.estaMorto);
		Assert.Equal(("Fall", 0.3f), (Clipes(), Time.timeScale));
	}

	[Fact]
	public void Stages()
	{
		// A survival run is 160 s, so its stages come twice as fast as the story's.
		Correr(1, ("modoSelected", 1), ("quantidadeLife", 4), ("levelLife", 3));
		ControlaFase fase = Achar<ControlaFase>();
		Parametros p = Achar<Parametros>();
		ControlaCenario cenario = Achar<ControlaCenario>();
		Jogar(20, () => p.checkpoint == 1);
		// Halfway through the first stage (12 % of 160 s = 19.2 s) spawning stops and the checkpoint comes down the track.
		Assert.Equal(9.6f, fase.counterSegundos, 1);
		Assert.True(Dispara.stopAll);
		Assert.InRange(fase.checkPoint.transform.position.x, 12.5f, 12.62f);
		Jogar(10, () => Time.timeScale < 1);
		// The hero reaches it: slow motion and a close camera; the next wall set is on.
		Assert.Equal((0.4f, 40f), (Time.timeScale, Camera.main.fieldOfView));
		Assert.Equal(1, cenario.getContadorParedes());
		Assert.True(cenario.paredesVetor[1].gameObject.activeSelf);
		Jogar(3);
		Assert.Equal((1f, 60f), (Time.timeScale, Camera.main.fieldOfView));
		// The progress marker runs from 0.8 to -0.8 over the run; the HUD shows the metres.
		Assert.Equal(0.8f - fase.counterSegundos / 100, fase.charProgresso.transform.localPosition.x, 3);
		Assert.Contains("[" + Heroi.getDistancia() + "m]", Tela());
		Jogar(15, () => p.fase == 1);
		Assert.Equal(19.2f, fase.counterSegundos, 1);
		Assert.Equal(4.075f, Dispara.getVelocidade(), 3);
		// On to stage 3. After 50 s of plain running the camera moves to another preset; the sixth
		// wall set (stage 2's checkpoint) brings the roof and a flash that lights the ambient light in the mode's colour.
		Vector3[] presets = { new Vector3(-0.5f, 1.3f, -10), new Vector3(-1, 1, -10), new Vector3(0, 0.5f, -10), new Vector3(0, 1.5f, -10), new Vector3(0, 2, -12) };
		bool preset = false;
		Jogar(120, () =>
		{
			preset |= presets.Any(c => (c - Camera.main.transform.position).magnitude < 0.01f);
			return cenario.getContadorParedes() == 6;
		});
		Assert.Equal(3, p.fase);
		Assert.True(preset);
		Assert.True(cenario.luzAmbiente1.activeSelf);
		Assert.Equal(new Color(1, 146 / 255f, 86 / 255f), cenario.luzAmbiente1.light.color);
		// With the seventh the roof rises and the buildings sink.
		C("wait 2");
		Assert.True(GameObject.Find("Teto").transform.localPosition.y > 6);
		Assert.True(GameObject.Find("PrediosFundo").transform.localPosition.y < 0);
		// A hole the spawner asks for rides in on the next floor tile that comes round.
		cenario.habilitaBuracos();
		Jogar(5, () => cenario.buraco[0].activeInHierarchy);
		Assert.False(cenario.buraco[0].transform.parent.renderer.enabled);
		Assert.InRange(cenario.buraco[0].transform.position.x, 15, 20);
		// Barriers: each call slides one of them 45 px further in, left first.
		float esquerda = fase.barreiraEsquerda.pixelInset.x, direita = fase.barreiraDireita.pixelInset.x;
		fase.atualizaBarreiras();
		fase.atualizaBarreiras();
		C("wait 1");
		Assert.Equal((esquerda + 45, direita - 45), (fase.barreiraEsquerda.pixelInset.x, fase.barreiraDireita.pixelInset.x));
	}

	/// <summary>Plays with an Impu shield up whenever one is at hand.</summary>
	static void JogarProtegido(float segundos, Func<bool> parar)
	{
		for (int i = 0; i < segundos * 2 && !parar(); i++)
		{
			if (!Heroi.usandoImpu() && !Heroi.estaMorto) C("key w");
			Jogar(0.5f, parar);
		}
	}

	[Fact]
	public void StoryEnding()
	{
		// Phoenixes and Impu shields at hand carry the player through the five stages.
		Correr(3, ("quantidadeLife", 4), ("levelLife", 3), ("quantidadeZapdos", 40), ("levelZapdos", 3));
		ControlaFase fase = Achar<ControlaFase>();
		GameObject popup = Achar<ControladorMudancaMenus>().popupBoost;
		JogarProtegido(560, () => Time.timeScale == 0 && popup.transform.localScale.x > 0.3f);
		string tela = Tela();
		Assert.Contains("camera: CameraFinal", tela);
		Assert.Contains("[Finished!]", tela);
		Assert.Contains("[Boost unlocked! Fill the bar with coins, then tap Boost.]", tela);
		Assert.True(fase.screenshotPlane.activeSelf && Heroi.transform.position.x > 8);
		Assert.DoesNotContain(Paredes(), p => p.transform.position.y < 20 && p.transform.position.x > -6);
		Assert.Equal(0, PlayerPrefs.GetInt("zerouTomoe"));
		C("tap okPopupBoost");
		C("wait 6");
		Assert.True(fase.hudEndGame.activeSelf && fase.heroisWin[0].activeSelf);
		Assert.Equal((Heroi.getDistancia() + "m", Salvo.moedas + ""), (fase.metrosEstatistica.text, fase.goldEstatistica.text));
		Assert.Equal(1, PlayerPrefs.GetInt("zerouTomoe"));
		// The end screen keeps its picture of the last frame.
		Assert.True(fase.screenshotPlane.activeSelf && fase.screenshotPlane.transform.Find("Cubo").renderer.material.mainTexture != null);
	}

	[Fact]
	public void Survival()
	{
		Correr(6, ("modoSelected", 1), ("quantidadeLife", 4), ("levelLife", 3), ("quantidadeZapdos", 20), ("levelZapdos", 3));
		ControlaFase fase = Achar<ControlaFase>();
		Parametros p = Achar<Parametros>();
		// Past the fifth stage (160 s) a stage is added 5 s later, then every 15 s.
		JogarProtegido(300, () => fase.counterSegundos >= 179.5f);
		Assert.True(fase.acabou);
		Assert.Equal((7, 180f), (p.fase, fase.countToNextFase));
		// Each whole minute a checkpoint comes, with spawning stopped for it; it is sent once and comes down the track.
		Jogar(0.5f);
		Assert.True(Dispara.stopAll);
		Assert.Equal(12.617714f - 0.5f * Dispara.getVelocidade(), fase.checkPoint.transform.position.x, 1);
		Jogar(5, () => p.fase == 8);
		Assert.Equal((8, 195f), (p.fase, fase.countToNextFase));
		Assert.Equal((1.55f + 0.08f * 8) * 2.5f, Dispara.getVelocidade(), 4);
		// The player stops: the armed Phoenix brings the hero back once, then the run is over.
		C("wait 37");
		int metros = Heroi.getDistancia();
		string tela = Tela();
		Assert.Contains("camera: CameraFinal", tela);
		Assert.Contains("[Statistics]", tela);
		Assert.Equal((metros + "m", metros + "m"), (fase.metrosEstatistica.text, fase.highscoreValor.text));
		Assert.Equal(Salvo.moedas.ToString(), fase.goldEstatistica.text);
		Assert.True(fase.newHighscore.activeSelf && fase.heroisWin[0].activeSelf);
		Assert.Equal(metros, PlayerPrefs.GetInt("highScoreTomoe"));
	}

	[Fact]
	public void SurvivalRecordIsPerHero()
	{
		Correr(3, ("modoSelected", 1), ("heroiSelected", 1), ("hayateLiberado", 1), ("highScoreHayate", 5000), ("highScoreTomoe", 7));
		// Nobody plays: the first wall ends the run, far short of this hero's record.
		C("wait 12");
		ControlaFase fase = Achar<ControlaFase>();
		Assert.Equal("5000m", fase.highscoreValor.text);
		Assert.False(fase.newHighscore.activeSelf);
		Assert.True(fase.heroisWin[1].activeSelf);
		Assert.Equal((5000, 7), (PlayerPrefs.GetInt("highScoreHayate"), PlayerPrefs.GetInt("highScoreTomoe")));
	}

	// Dodges the lasers as Jogar does, without striking back.
	static void Esquivar(float segundos, Func<bool> parar)
	{
		GameObject laser = Dispara.laser1;
		for (int i = 0; i < segundos * 60 && !parar(); i++)
		{
			float dx = laser.transform.position.x - Heroi.transform.position.x;
			if (dx < 1.9f && dx > 0.4f && laser.rigidbody.velocity.x < 0) Input.Pressionar(laser.transform.position.y < 0.8f ? "space" : "b");
			Motor.Quadro();
		}
	}

	[Fact]
	public void DroneFight()
	{
		Correr(5);
		ControladorDisparaObstaculos dispara = Dispara;
		GameObject drone = dispara.drone;
		Jogar(60, () => dispara.droneOn);
		Assert.True(Heroi.getDistancia() > 100);
		Assert.Contains("droneMove | fogoDrone", Tela());
		Assert.True(dispara.stopAll);
		C("wait 3");
		Assert.True(Heroi.katana.transform.parent.gameObject.activeSelf);
		Assert.Equal("RunSword", Clipes());
		string tela = Tela();
		Assert.Contains("sounds: carregaEspada", tela);
		Assert.Contains("[A drone! Its lasers kill]", tela);
		Esquivar(10, () => dispara.laser1.rigidbody.velocity.x < 0);
		// Lasers fly at 6.3 or 5.8, less 0.9 at difficulty 0; each of this burst's 3 shots heats the drone 1/4.5 towards red.
		Assert.Equal(-5.4f, dispara.laser1.rigidbody.velocity.x, 3);
		Assert.Equal(1 / 4.5f, drone.renderer.material.GetColor("_RimColor").r, 4);
		Esquivar(10, () => dispara.textosDrone[1].activeSelf);
		Assert.Contains("[Tap the sword to strike it]", Tela());
		Esquivar(10, () => dispara.heatDrone.isPlaying);
		Assert.InRange(drone.renderer.material.GetColor("_RimColor").r, 0.95f, 1);
		Assert.Contains("droneHeat", Tela());
		Assert.True(dispara.swordBotoes.All(b => b.activeSelf));
		Jogar(10, () => drone.GetComponent<Drone>().morreu());
		C("wait 0.1");
		Assert.True(dispara.explosaoDrone.isPlaying);
		Assert.Contains("droneExp", Tela());
		// The katana is put away 2 s after the explosion, and spawning resumes 2 s after that.
		C("wait 3.5");
		Assert.False(Heroi.katana.transform.parent.gameObject.activeSelf);
		Assert.True(dispara.stopAll);
		C("wait 1.5");
		Assert.False(dispara.stopAll || dispara.droneOn);
		Assert.Equal(10, drone.transform.position.y, 0);
		Assert.DoesNotContain(dispara.swordBotoes, b => b.activeSelf);
		// Both parts of the drone tutorial were seen: it is not shown again.
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialDrone"));
	}

	// Sets the stage clock and lets the stage controller see it.
	static void Relogio(ControlaFase fase, float segundos)
	{
		fase.counterSegundos = segundos;
		C("wait 0.05");
	}

	[Fact]
	public void StageAndCheckpointTimes()
	{
		Menu();
		ControlaFase fase = Achar<ControlaFase>();
		Parametros p = Achar<Parametros>();
		foreach (var (modo, dificuldade, total) in new[] { (0, 0, 320f), (0, 2, 360f), (1, 0, 160f), (1, 1, 180f) })
		{
			Salvo.modoSelected = modo;
			p.dificuldade = dificuldade;
			fase.ResetToDefault();
			Assert.Equal((total, 0.12f * total), (fase.tempoSegundosFimFase, fase.countToNextFase));
		}
		// Survival at difficulty 1: the stages end at 12, 30, 53, 73 and 100 % of 180 s, each with its checkpoint halfway.
		float inicio = 0;
		float[] fins = { 21.6f, 54, 95.4f, 131.4f, 180 };
		for (int i = 0; i < 5; i++)
		{
			float meio = (inicio + fins[i]) / 2;
			Relogio(fase, meio - 0.1f);
			Assert.Equal((i, 0), (p.fase, p.checkpoint));
			// Each new stage runs faster: (1.55 + 0.22 x difficulty + 0.08 x stage) x 2.5.
			if (i > 0) Assert.Equal((1.77f + 0.08f * i) * 2.5f, Dispara.getVelocidade(), 4);
			Relogio(fase, meio + 0.1f);
			Assert.Equal((i, 1), (p.fase, p.checkpoint));
			// Holes in the floor from the second checkpoint of stage 2 on.
			Assert.Equal(i >= 2, Dispara.disparaBuracosChao);
			Relogio(fase, fins[i] + 0.01f);
			inicio = fins[i];
		}
		// Past the last stage survival adds a stage after 5 s, then every 15 s, and a checkpoint at each whole minute.
		Assert.Equal((6, 185f), (p.fase, fase.countToNextFase));
		Assert.InRange(fase.checkPoint.transform.position.x, 12.3f, 12.5f);
		Relogio(fase, 185.01f);
		Assert.Equal((7, 200f), (p.fase, fase.countToNextFase));
	}

	static int[] Tipos(int vezes, Func<GameObject> disparar)
	{
		return Enumerable.Range(0, vezes).Select(i => disparar().GetComponent<Paredes>().getTipo()).Distinct().OrderBy(t => t).ToArray();
	}

	[Fact]
	public void WallTypesAndMaterials()
	{
		Menu();
		ControladorDisparaObstaculos d = Dispara;
		ControladorPoolObjetos pool = Achar<ControladorPoolObjetos>();
		Paredes parede = pool.scriptObstaculos[0];
		Material[] porTipo = { d.materialNormalNeutralWall, d.materialNormalRightWall, d.materialNormalLeftWall, d.materialExtraCoinRightWall, d.materialExtraCoinLeftWall, d.materialDoubtWall };
		for (int tipo = 0; tipo < 6; tipo++)
		{
			parede.setTipeWall(tipo);
			Assert.Same(porTipo[tipo], parede.renderer.sharedMaterial);
		}
		// The checkpoint type has no material of its own: the wall keeps the one it had.
		parede.setTipeWall(6);
		Assert.Equal(6, parede.getTipo());
		Assert.Same(d.materialDoubtWall, parede.renderer.sharedMaterial);
		// A roll of 0..100 up to the extra-coins chance gives an extra-coin wall, then up to the doubts chance a doubt wall.
		Vector3 p = Vector3.zero;
		Assert.Equal(new[] { 3, 4 }, Tipos(20, () => pool.instanciaObstaculos(p, 0, 100, -1, 4, 0)));
		Assert.Equal(new[] { 5 }, Tipos(20, () => pool.instanciaObstaculos(p, 0, -1, 100, 4, 0)));
		Assert.Equal(new[] { 0, 1, 2 }, Tipos(40, () => pool.instanciaObstaculos(p, 0, -1, -1, 4, 0)));
		// Moving walls are never neutral, and drift as asked.
		Assert.Equal(new[] { 1, 2 }, Tipos(20, () => pool.instanciaObstaculos(p, 1, -1, -1, 4, 0)));
		Assert.Equal(new Vector3(-4, 1.5f, 0), pool.instanciaObstaculos(p, 1, -1, -1, 4, 1.5f).rigidbody.velocity);
		// In a group wave only every fourth wall has a colour.
		int[] grupo = Enumerable.Range(0, 8).Select(i => pool.instanciaObstaculos(p, 2, -1, -1, 0, 0).GetComponent<Paredes>().getTipo()).ToArray();
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, grupo.Where((t, i) => i % 4 != 3));
		Assert.DoesNotContain(0, new[] { grupo[3], grupo[7] });
		// By colour name, as the tutorials fire them.
		Assert.Equal(new[] { 0, 1, 2, 5 }, new[] { "Branca", "Vermelho", "Azul", "Preto" }.Select(c => pool.instanciaObstaculos(p, c, 4, 0).GetComponent<Paredes>().getTipo()));
	}
}
