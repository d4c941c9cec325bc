// Unity's part that the scenes played: the three levels' objects, laid out as blank placeholders
// with the components and fields the scripts read. No game rule lives here: only where things are,
// how big their boxes are and which object each field points at.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the objects of three levels in code, each level as a method handed to
/// Motor.RegistrarNivel under its name. The "Game" builder, Jogo, creates the controller objects
/// first and passes them to Heroi, Pista, MenuPrincipal, Telas, HudJogo and Cenario. Those steps
/// create the level's objects and assign them to the controllers' public fields. Some steps instead
/// find an earlier step's component through FindObjectOfType or a tag, so the call order matters.
/// Every object goes through Novo, which records it in criados. A final Preencher pass fills each
/// recorded script's still-empty public fields with empty objects, materials, clips or components
/// named after the field, parked under the far-off "Placeholders" object.
/// </summary>
public static class Cenas
{
	/// <summary>Registers levels 0 (Fase0), 1 (splash) and 2 ("Game") with the stand-in.</summary>
	public static void Registrar()
	{
		// The "Fase0" level is built inline as a single object carrying the Fase0 script, with no
		// fields wired and no Preencher pass.
		Motor.RegistrarNivel("Fase0", () => Novo("Fase0").AddComponent<Fase0>());
		Motor.RegistrarNivel("Splash", Splash);
		Motor.RegistrarNivel("Game", Jogo);
	}

	/// <summary>
	/// Builds the splash level: IniciarJogo with an inactive "loading" child, SaveSystem on its own
	/// object, Parametros and ControladorPontuacao sharing one object, and CarregaXml. Preencher is
	/// never run here, so unset fields of these scripts stay as they are.
	/// </summary>
	static void Splash()
	{
		IniciarJogo iniciar = Novo("IniciarJogo").AddComponent<IniciarJogo>();
		iniciar.loading = Novo("loading", iniciar.transform);
		// The loading object is a child of IniciarJogo's object and is switched off at once, so it
		// starts hidden.
		iniciar.loading.SetActive(false);
		Novo("SaveController").AddComponent<SaveSystem>();
		GameObject parametros = Novo("ControladorParametros");
		parametros.AddComponent<Parametros>();
		parametros.AddComponent<ControladorPontuacao>();
		Novo("CarregaXml").AddComponent<CarregaXml>();
	}

	// Where each screen's camera stands; the screen's buttons stand 3 units ahead of it.
	static readonly Vector3 camMenuPrincipal = new Vector3(-0.5660155f, -30.3f, -3f);
	/// <summary>
	/// The screens sit 100 units apart along x: options at 100, shop 200, select 300, credits 400
	/// and results 500. Each camera is at z -10, so its screen is at z -7. The HUD camera sits
	/// alone at y -200.
	/// </summary>
	static readonly Vector3 camOpcoes = new Vector3(100, 0, -10), camLoja = new Vector3(200, 0, -10),
		camSelect = new Vector3(300, 0, -10), camCreditos = new Vector3(400, 0, -10), camFinal = new Vector3(500, 0, -10),
		camHud = new Vector3(0, -200, -10);

	/// <summary>
	/// Parent of every object that Vazio and the effect pools create. Each Jogo call sets it afresh
	/// at y -1000, so its children, placed at local zero, stand there too.
	/// </summary>
	static Transform guardados;
	/// <summary>
	/// Holds every GameObject made through Novo since the last Jogo call, and Preencher walks their
	/// scripts. The list is static, so only the Clear in Jogo keeps it from carrying objects over
	/// between loads.
	/// </summary>
	static readonly List<GameObject> criados = new List<GameObject>();

	/// <summary>
	/// Builds the "Game" level. Heroi must run before MenuPrincipal and HudJogo, which find its
	/// ControladorAcoes. Pista must run before Cenario, which reads the wall sets Pista stores in
	/// ControlaCenario. Preencher runs last, so it fills only what the steps left null.
	/// </summary>
	static void Jogo()
	{
		// Starting from an empty list keeps the final Preencher pass to this build's objects
		// alone.
		criados.Clear();
		// With no parent, Novo takes the coordinates as a world position, so this object sits at
		// (0, -1000, 0).
		guardados = Novo("Placeholders", null, 0, -1000, 0).transform;

		// The controllers come first, in the order their Awakes read each other.
		ControladorDisparaObstaculos dispara = Novo("ControladorDisparaObjetos").AddComponent<ControladorDisparaObstaculos>();
		// ControlaFase, ControlaCenario and ControladorDistancia share one object. This method
		// makes only one of each, so the later FindObjectOfType calls find these instances.
		GameObject fase = Novo("ControladorFase");
		ControlaFase controlaFase = fase.AddComponent<ControlaFase>();
		ControlaCenario cenario = fase.AddComponent<ControlaCenario>();
		ControladorDistancia distancia = fase.AddComponent<ControladorDistancia>();
		ControladorPoolObjetos pool = Novo("ControladorPool").AddComponent<ControladorPoolObjetos>();
		ControladorTutorial tutorial = Novo("ControladorTutorial").AddComponent<ControladorTutorial>();
		// Both menu scripts share the ControladorMenu object.
		GameObject menu = Novo("ControladorMenu");
		ControladorMudancaMenus menus = menu.AddComponent<ControladorMudancaMenus>();
		ControladorAcoesMenus acoesMenus = menu.AddComponent<ControladorAcoesMenus>();
		ControladorSons sons = Novo("ControladorSons").AddComponent<ControladorSons>();
		ControladorIdioma idioma = Novo("ControladorIdioma").AddComponent<ControladorIdioma>();
		Novo("AjustaBotoes").AddComponent<AjustaPsicoesBotoes>();

		// Cameras: the game's, then the menus', credits' and results' ones (inactive), and the HUD's.
		GameObject camMain = NovaCamera("Main Camera", camMenuPrincipal, true);
		// NovaCamera gives every camera a Camera and an Animation. The dynamic-position script
		// goes only on the game camera.
		camMain.AddComponent<PosicaoCameraDinamica>();
		// Sets the length of the camera's "instrucaoPlay" clip to 1.5; the hero's "Dead" clip gets
		// the same length in Heroi.
		camMain.animation["instrucaoPlay"].clip.length = 1.5f;
		menus.cameraMenu = NovaCamera("CameraMenu", camOpcoes, false);
		menus.camCreditos = NovaCamera("CameraCreditos", camCreditos, false);
		// The same object is ControlaFase's starting camera and the transform that MenuPrincipal
		// hangs the popups, pause screen and masks on.
		controlaFase.cameraInicial = camMain;
		controlaFase.cameraFinal = NovaCamera("CameraFinal", camFinal, false);
		// This is built with Novo rather than NovaCamera, so the HUD camera has no Animation and
		// no MainCamera tag, and it stays active.
		GameObject hud = Novo("HudsCamera", null, camHud.x, camHud.y, camHud.z);
		hud.AddComponent<Camera>();
		menus.hudsCamera = hud;
		// (0, 1, -10) is the only camera position given here that is not one of the screen
		// constants above.
		menus.posCameraJogo = new Vector3(0, 1, -10);
		menus.posCameraMainMenu = camMenuPrincipal;
		menus.posCameraOptions = camOpcoes;
		menus.posCameraShop = camLoja;
		menus.posCameraSelect = camSelect;
		menus.posCameraCreditos = camCreditos;
		// These are plain values handed to ControladorDisparaObstaculos; nothing in this method
		// reads them back.
		dispara.posCameraCluster = new Vector3(0.6f, 1.6f, -9);
		dispara.rotCameraCluster = new Vector3(8, 10, 0);

		Heroi(dispara, menus, tutorial, acoesMenus);
		Pista(dispara, controlaFase, cenario, pool, sons);
		MenuPrincipal(menus, acoesMenus, idioma, camMain.transform);
		Telas(menus, acoesMenus, idioma, controlaFase);
		HudJogo(menus, tutorial, dispara, controlaFase, cenario, distancia, idioma, hud.transform);
		Cenario();

		// The music object's looping AudioSource plays the clip named musicaMenu, which
		// ControladorSons also keeps as musicaMenu.
		sons.audioMusica = Novo("Musica").AddComponent<AudioSource>();
		sons.musicaMenu = new AudioClip { name = "musicaMenu" };
		sons.audioMusica.clip = sons.musicaMenu;
		sons.audioMusica.loop = true;

		// ToList takes a snapshot first. Vazio creates objects through Novo, which adds them to
		// criados, and enumerating the live list while it grows would throw. Objects created
		// during this pass are therefore not filled themselves.
		foreach (MonoBehaviour m in criados.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>())) Preencher(m);
	}

	/// <summary>
	/// Builds the hero, its effects and the on-screen buttons, and wires them into ControladorAcoes
	/// and into the menu, tutorial and obstacle controllers. Cenario later looks up the hero by the
	/// HeroController tag set here.
	/// </summary>
	static void Heroi(ControladorDisparaObstaculos dispara, ControladorMudancaMenus menus, ControladorTutorial tutorial, ControladorAcoesMenus acoesMenus)
	{
		// The 90 degree turn about y makes the hero's local z point along world x, the axis the
		// track's walls, holes and floor tiles are laid on.
		GameObject heroi = Novo("Hero", null, -1.759758f, -0.2186108f, -5.425896f);
		heroi.tag = "HeroController";
		heroi.transform.rotation = Quaternion.Euler(0, 90, 0);
		// The root's box is 1.2 by 1.2 by 3. Body gets its own narrower box, 0.6 wide and 1.8
		// tall, whose centre at y 0.9 puts its bottom at the body's origin.
		heroi.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 3f);
		ControladorAcoes acoes = heroi.AddComponent<ControladorAcoes>();
		Animation anim = heroi.AddComponent<Animation>();
		// Keep the names Armature and hips_main: the jump and roll curves reach this bone with
		// Find on that exact path.
		Transform quadril = Novo("hips_main", Novo("Armature", heroi.transform).transform).transform;
		Novo("Bone", quadril);
		Novo("spine", Novo("hips", quadril).transform);
		GameObject corpo = Novo("Body", quadril);
		corpo.tag = "Hero";
		corpo.AddComponent<ControladorDano>();
		BoxCollider caixa = corpo.AddComponent<BoxCollider>();
		caixa.center = new Vector3(0, 0.9f, 0);
		caixa.size = new Vector3(0.6f, 1.8f, 0.6f);
		acoes.colliderCima = Novo("ColliderCima", quadril).AddComponent<BoxCollider>();
		acoes.colliderCima.enabled = false;
		// The scene's jump lifts the body over a low wall, the roll ducks it under a high one.
		anim["Jump"].clip.curva = (t, s) => t.Find("Armature/hips_main").localPosition = new Vector3(0, 2.2f * Mathf.Sin(Mathf.PI * s), 0);
		// Both curves peak at s = 0.5, where sin(pi s) is 1. There the jump lifts hips_main to
		// local y 2.2 and the roll squashes its y scale to 1 - 0.65 = 0.35. At s = 0 and s = 1
		// both are back at rest (y 0, scale 1).
		anim["Roll"].clip.curva = (t, s) => t.Find("Armature/hips_main").localScale = new Vector3(1, 1 - 0.65f * Mathf.Sin(Mathf.PI * s), 1);
		anim["Dead"].clip.length = 1.5f;

		GameObject malha = Novo("heroMesh", heroi.transform);
		malha.tag = "heroMesh";
		// The two materials are named matTomoe and matOlhos, and ControladorMudancaMenus receives
		// this renderer as meshHero.
		SkinnedMeshRenderer pele = malha.AddComponent<SkinnedMeshRenderer>();
		pele.materials = new[] { new Material { name = "matTomoe" }, new Material { name = "matOlhos" } };
		menus.meshHero = pele;

		// NovoGaruda passes one flag to both habilitado and darMoeda. The two fakes get false for
		// both; the Garuda created below gets true for both.
		acoes.garudaFake1 = NovoGaruda("garudaFake1", heroi.transform, false);
		acoes.garudaFake2 = NovoGaruda("garudaFake2", heroi.transform, false);
		acoes.katana = Novo("katana", Novo("Bainha", heroi.transform).transform);
		acoes.katana.AddComponent<MeshRenderer>();
		// The Animation goes on the Bainha parent, not on the katana itself.
		acoes.katana.transform.parent.gameObject.AddComponent<Animation>();

		// The Garuda bird flies along the track; the box that Garuda and Impu switch on stands just ahead of the hero, turned to the track.
		acoes.efeitoGaruda = Novo("EfeitoGaruda", null, -0.8f, 0.9f, -5.4f);
		// EfeitoGaruda has no parent, so (-0.8, 0.9, -5.4) is its world position, about 0.96 along
		// x from the hero at x -1.76.
		acoes.efeitoGaruda.AddComponent<TrailRenderer>();
		acoes.efeitoGaruda.AddComponent<Rigidbody>();
		Garuda garuda = NovoGaruda("Garuda", heroi.transform, true);
		// These are local values, so the offset turns with the hero. After the hero's 90 degree
		// turn, the local z of 1.16 points along world x.
		garuda.transform.localPosition = new Vector3(0, 1.12f, 1.16f);
		garuda.transform.localRotation = Quaternion.Euler(0, -90, 0);
		// The real Garuda's box starts disabled, while the two fakes keep their boxes enabled.
		garuda.GetComponent<BoxCollider>().enabled = false;

		acoes.efeitoPhoenix = Novo("EfeitoPhoenix", heroi.transform);
		acoes.efeitoPhoenix.AddComponent<ParticleEmitter>();
		acoes.efeitoPhoenix.AddComponent<Light>();
		Novo("Luz", acoes.efeitoPhoenix.transform).AddComponent<Animation>();
		acoes.efeitoDoubleCoins = Emissor("efeitoDoubleCoins", heroi.transform);
		acoes.efeitoDoubts = Emissor("efeitoDoubts", heroi.transform);
		// Each of the two emitters gets its own effectStart emitter as a child.
		foreach (ParticleEmitter e in new[] { acoes.efeitoDoubleCoins, acoes.efeitoDoubts }) Emissor("effectStart", e.transform);

		// The on-screen buttons: viewport positions; AjustaPsicoesBotoes sizes them.
		Transform huds = Novo("HUDs").transform;
		// Botao2D places GUITextures in viewport fractions: (0.86, 0.45) is 86% across and 45% up
		// the screen.
		acoes.swordButton = Botao2D("swordButton", huds, 0.86f, 0.45f);
		acoes.runButton = Botao2D("tapButton", huds, 0.14f, 0.45f);
		acoes.hudsItens = new GUITexture[4];
		acoes.hudsItensQtde = new GUIText[4];
		string[] itens = { "phoenixItem", "impuItem", "garudaItem", "goldenItem" };
		for (int i = 0; i < 4; i++)
		{
			// The four item icons run along the top at x 0.35, 0.45, 0.55 and 0.65, each with a
			// GUIText for its count. Both arrays keep the order phoenix, impu, garuda, golden.
			acoes.hudsItens[i] = Botao2D(itens[i], huds, 0.35f + 0.1f * i, 0.92f);
			acoes.hudsItensQtde[i] = acoes.hudsItens[i].gameObject.AddComponent<GUIText>();
		}
		acoes.punchLButton = Botao2D("punchLeft", huds, 0.07f, 0.3f);
		acoes.punchRButton = Botao2D("punchRight", huds, 0.93f, 0.3f);
		acoes.kickLButton = Botao2D("kickLeft", huds, 0.07f, 0.12f);
		acoes.kickRButton = Botao2D("kickRight", huds, 0.93f, 0.12f);
		acoesMenus.pauseButton = Botao2D("pauseButton", huds, 0.95f, 0.92f);
		acoes.jumpButton = Botao2D("jumpButton", huds, 0.5f, 0.2f);
		acoes.rollButton = Botao2D("rollButton", huds, 0.5f, 0.08f);
		acoes.boostButton = Botao2D("boost", huds, 0.72f, 0.08f);
		acoes.bonusButton = Botao2D("bonus", huds, 0.28f, 0.08f);
		// HUDs has no parent and sits at the origin, so Novo's world offset puts boostText at
		// (0.72, 0.2, 0), the viewport point above the boost button at (0.72, 0.08).
		acoes.boostText = Novo("boostText", huds, 0.72f, 0.2f, 0);
		acoes.boostText.AddComponent<GUIText>().text = "BOOST";
		Botao2D("backBoost", acoes.boostText.transform, 0.72f, 0.2f);
		acoes.bonusText = Novo("bonusText", huds, 0.28f, 0.2f, 0);
		acoes.bonusText.AddComponent<GUIText>().text = "BONUS";
		Botao2D("backBonus", acoes.bonusText.transform, 0.28f, 0.2f);
		// The level markers are named "1" to "5" for boost and "1b" to "5b" for bonus, stepping
		// 0.03 across. Boost markers run from x 0.69 to 0.81, bonus markers from 0.19 to 0.31.
		acoes.niveisBoost = Enumerable.Range(1, 5).Select(i => Botao2D(i + "", huds, 0.66f + 0.03f * i, 0.14f).gameObject).ToArray();
		acoes.niveisBonus = Enumerable.Range(1, 5).Select(i => Botao2D(i + "b", huds, 0.16f + 0.03f * i, 0.14f).gameObject).ToArray();
		GUITexture direita = Botao2D("BarreiraDireita", huds, 1, 0.5f), esquerda = Botao2D("BarreiraEsquerda", huds, 0, 0.5f);
		// The insets shift each barrier's drawn rectangle inward from its edge by 16% of the
		// screen width, with width and height 0.
		direita.pixelInset = new Rect(-0.16f * Screen.width, 0, 0, 0);
		esquerda.pixelInset = new Rect(0.16f * Screen.width, 0, 0, 0);
		// Jogo added ControlaFase before calling Heroi, so this lookup finds that instance.
		ControlaFase controlaFase = UnityEngine.Object.FindObjectOfType(typeof(ControlaFase)) as ControlaFase;
		controlaFase.barreiraDireita = direita;
		controlaFase.barreiraEsquerda = esquerda;

		// The list holds, in this order, 2 action buttons, 4 item icons, 11 controls and barriers,
		// then 5 boost and 5 bonus markers: 27 entries in all.
		menus.huds = new[] { acoes.swordButton, acoes.runButton }.Concat(acoes.hudsItens)
			.Concat(new[] { acoes.punchRButton, acoes.punchLButton, acoes.kickRButton, acoes.kickLButton, acoesMenus.pauseButton,
				acoes.jumpButton, acoes.rollButton, acoes.boostButton, acoes.bonusButton, direita, esquerda })
			.Concat(acoes.niveisBoost.Concat(acoes.niveisBonus).Select(g => g.guiTexture)).ToArray();
		menus.itensTexto = acoes.hudsItensQtde;
		menus.textHuds = new[] { acoes.bonusText, acoes.boostText };
		tutorial.botaoSoco1 = acoes.punchLButton;
		tutorial.botaoSoco2 = acoes.punchRButton;
		tutorial.botaoChute1 = acoes.kickLButton;
		tutorial.botaoChute2 = acoes.kickRButton;
		tutorial.botaoBonus = acoes.bonusButton;
		tutorial.itens = acoes.hudsItens;
		tutorial.itensTexto = acoes.hudsItensQtde;
		dispara.swordBotoes = new[] { acoes.swordButton.gameObject, acoes.runButton.gameObject };
	}

	/// <summary>
	/// Builds the track's pools and moving parts and hands them to the pool, stage, scenery, sound
	/// and obstacle controllers.
	/// </summary>
	static void Pista(ControladorDisparaObstaculos dispara, ControlaFase controlaFase, ControlaCenario cenario, ControladorPoolObjetos pool, ControladorSons sons)
	{
		// Each wall pool is paired with an array of its Paredes scripts, so entry i of a script
		// array belongs to entry i of the matching wall array.
		pool.obstaculos = Enumerable.Range(0, 8).Select(i => Parede("Parede" + i)).ToArray();
		pool.obstaculosMoveis = Enumerable.Range(0, 6).Select(i => Parede("ParedeMovel" + i)).ToArray();
		pool.obstaculosConjunto = Enumerable.Range(0, 8).Select(i => Parede("ParedeConjunto" + i)).ToArray();
		pool.scriptObstaculos = pool.obstaculos.Select(p => p.GetComponent<Paredes>()).ToArray();
		pool.scriptObstaculosMoveis = pool.obstaculosMoveis.Select(p => p.GetComponent<Paredes>()).ToArray();
		pool.scriptObstaculosConjunto = pool.obstaculosConjunto.Select(p => p.GetComponent<Paredes>()).ToArray();
		// One count sizes all four effect pools (explosion, dust, flame and pebbles) at six each.
		int explosoes = 6;
		pool.paredeExp = Enumerable.Range(0, explosoes).Select(i =>
		{
			// Pooled effects are created under guardados at local zero, so each one starts near
			// (0, -1000, 0).
			GameObject exp = Novo("ParedeExp" + i, guardados);
			exp.AddComponent<Animation>();
			for (int b = 0; b < 4; b++) Novo("bloco" + b, exp.transform).AddComponent<MeshRenderer>();
			return exp;
		}).ToArray();
		pool.paredePoeira = Enumerable.Range(0, explosoes).Select(i =>
		{
			GameObject poeira = Novo("ParedePoeira" + i, guardados);
			poeira.AddComponent<ParticleEmitter>();
			poeira.AddComponent<MeshRenderer>();
			Emissor("Faisca", poeira.transform);
			GameObject particulas = Novo("Pedras", poeira.transform);
			particulas.AddComponent<ParticleSystem>();
			particulas.AddComponent<MeshRenderer>();
			return poeira;
		}).ToArray();
		pool.paredeFlame = Enumerable.Range(0, explosoes).Select(i => Novo("ParedeFlame" + i, guardados, typeof(ParticleSystem))).ToArray();
		pool.paredePoeiraPedrinha = Enumerable.Range(0, explosoes).Select(i => Novo("ParedePedrinha" + i, guardados, typeof(ParticleEmitter), typeof(MeshRenderer))).ToArray();

		// The checkpoint wall; its trigger stands ahead of it, low, where the hero's body meets it first.
		GameObject checkpoint = Parede("checkpoint");
		// This overrides the (-20, 40, 0) that Parede gave, so the checkpoint starts on the track.
		// Its wall box becomes 0.4 by 3 by 3, taller than the pooled walls' 2.
		checkpoint.transform.position = new Vector3(-32.617714f, 1.070677f, -5.670644f);
		checkpoint.GetComponent<BoxCollider>().size = new Vector3(0.4f, 3, 3);
		BoxCollider gatilho = Novo("Checkpoint", checkpoint.transform, typeof(CheckpointSlowDown), typeof(BoxCollider)).GetComponent<BoxCollider>();
		// The trigger child sits at the checkpoint's origin, and this centre offsets its box.
		// Relative to the wall it spans x -4.1 to -1.1 and y -1.2 to -0.6. At the wall's height of
		// 1.07, that is world y -0.13 to 0.47.
		gatilho.center = new Vector3(-2.6f, -0.9f, 0);
		gatilho.size = new Vector3(3, 0.6f, 3);
		controlaFase.checkPoint = checkpoint;

		// Floor tiles scroll under the hero; holes ride on them.
		Transform chao = Novo("Chao", null, 0, -0.7f, -5.4f).transform;
		cenario.chaos = Enumerable.Range(0, 4).Select(i => Novo("Chao" + i, chao, typeof(MeshRenderer))).ToArray();
		// The tiles are children of Chao at local x -10, 0, 10 and 20, one 10-unit step apart.
		// posIniChao below equals the last tile's 20, and minPos mirrors it at -20.
		for (int i = 0; i < 4; i++) cenario.chaos[i].transform.localPosition = new Vector3(-10 + 10 * i, 0, 0);
		cenario.posIniChao = 20;
		cenario.minPos = -20;
		cenario.multiplicadorDistanciaChao = 1;
		// dummyChao and the ambient light are parked under guardados.
		cenario.dummyChao = Novo("dummyChao", guardados, typeof(MeshRenderer));
		cenario.luzAmbiente1 = Novo("luzAmbiente1", guardados, typeof(Light));
		// The array is sized before the hole loop, so each hole's AudioSource sits at the same
		// index as the hole in cenario.buraco.
		sons.audioBuracos = new AudioSource[4];
		cenario.buraco = Enumerable.Range(0, 4).Select(i =>
		{
			// Holes start at world x -20 at the floor's height of -0.7, and the loop leaves them
			// inactive.
			GameObject b = Novo("Buraco" + i, null, -20, -0.7f, -5.4f, typeof(MeshRenderer));
			b.tag = "Buraco";
			BoxCollider c = b.AddComponent<BoxCollider>();
			// The centre lifts the box so it spans y 0.1 to 0.6 above the hole's origin, 0.8 along
			// the track.
			c.center = new Vector3(0, 0.35f, 0);
			c.size = new Vector3(0.8f, 0.5f, 3);
			sons.audioBuracos[i] = b.AddComponent<AudioSource>();
			sons.audioBuracos[i].clip = new AudioClip { name = "buraco" };
			foreach (string p in new[] { "Particula1", "Particula2" }) Novo(p, b.transform, typeof(ParticleSystem), typeof(MeshRenderer));
			b.SetActive(false);
			return b;
		}).ToArray();

		// The scenery's wall sets, one for each stage and checkpoint of a run, standard and grid.
		cenario.paredesVetorStandard = Cenarios("ParedesStandard");
		cenario.paredesVetorGrid = Cenarios("ParedesGrid");
		// Clone gives a new array holding the same ten references. paredesVetor starts as the
		// standard look, and later writes to its slots leave paredesVetorStandard untouched.
		cenario.paredesVetor = (MoveObjectConstant[])cenario.paredesVetorStandard.Clone();
		// Deactivating the shared parent hides all ten grid sets at once. The standard group stays
		// active, with only set 0 showing.
		cenario.paredesVetorGrid[0].transform.parent.gameObject.SetActive(false);

		Transform predios = Novo("PrediosFundo").transform;
		// Three background buildings stand at world x 15, 30 and 45, y 10 and z 20, each with
		// multiplier 0.3 and a lower bound of -30.
		MoveObjectConstant[] p3 = Enumerable.Range(1, 3).Select(i => Movel("Predio" + i, predios, 15 * i, 10, 20, 0.3f, -30)).ToArray();
		dispara.predio1 = p3[0];
		dispara.predio2 = p3[1];
		dispara.predio3 = p3[2];
		GameObject teto = Novo("Teto", null, 0, 6, -5.4f);
		Movel("TetoParteLivre", teto.transform, 0, 6, -5.4f, 1, -30);

		// The stage item is parked at x -1000 with a 0.6 by 0.6 by 3 box.
		dispara.itemFase = Novo("ItemFase", null, -1000, 0, -5.5f, typeof(ItemFase), typeof(Rigidbody), typeof(MeshRenderer)).GetComponent<ItemFase>();
		dispara.itemFase.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 3);

		dispara.drone = Novo("drone", null, 4.7f, 10, -5.4f, typeof(Drone), typeof(MeshRenderer), typeof(Animation));
		dispara.drone.transform.rotation = Quaternion.Euler(270, 90, 0);
		dispara.drone.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1.5f);
		// The laser is a child of the drone, moved to local (0, 0.07, 0.28) after creation so it
		// follows the drone's rotation. It carries the "Laser" tag and a 0.3 box.
		dispara.laser1 = Novo("laser1", dispara.drone.transform, typeof(Rigidbody), typeof(MeshRenderer));
		dispara.laser1.tag = "Laser";
		dispara.laser1.transform.localPosition = new Vector3(0, 0.07f, 0.279211f);
		dispara.laser1.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);

		// Walls that pass the hero high up are taken off the track here.
		ControladorDestruir destruir = Novo("Destruidor", null, -14, 3.5f, -5.4f, typeof(ControladorDestruir)).GetComponent<ControladorDestruir>();
		// The box is centred at height 3.5 and is 5 tall, so it covers y 1 to 6, above the floor
		// at -0.7, and it is 10 deep across z.
		destruir.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 5, 10);
	}

	/// <summary>
	/// Builds the main menu screen, the side menu, the quit and item popups, the pause screen and
	/// the two masks. The last four are hung on the game camera, so they travel with it.
	/// </summary>
	static void MenuPrincipal(ControladorMudancaMenus menus, ControladorAcoesMenus acoesMenus, ControladorIdioma idioma, Transform camMain)
	{
		// The screen lies 3.7 along z from the main camera at z -3, so at z 0.7; the two plates
		// sit farther away at z 2.
		Transform tela = Novo("MenuPrincipal", null, camMenuPrincipal.x, camMenuPrincipal.y, camMenuPrincipal.z + 3.7f).transform;
		menus.placaMain = Novo("PlacaMain", null, camMenuPrincipal.x, camMenuPrincipal.y, 2, typeof(MeshRenderer));
		menus.placaMainExplosion = Novo("PlacaMainExplosion", null, camMenuPrincipal.x, camMenuPrincipal.y, 2, typeof(Animation));
		menus.placaMainExplosion.SetActive(false);
		menus.subHudsMainMenu = Novo("SubHudsMainMenu", tela);
		// Rotulo(GameObject) adds the TextMesh to the button itself, so the text returned is the
		// button's own label.
		idioma.tapForFreedomText = Rotulo(Botao("IniciaJogo", menus.subHudsMainMenu.transform, 0, -0.8f, 3, 0.6f));
		menus.highScoreValorMenu = Rotulo("HighScoreMenu", menus.subHudsMainMenu.transform, 0, 1.2f);
		idioma.selectMenuText = Rotulo(Botao("Select", menus.subHudsMainMenu.transform, -1.8f, -1.6f, 1.2f, 0.4f));
		idioma.loadingText = Rotulo("Loading", tela, 0, -2.5f);
		acoesMenus.comingsoon = Novo("ComingSoon", tela, typeof(Animation));

		// The side menu opens leftwards from the screen's right edge; turned round, its buttons stand off-screen until then.
		menus.sidemenu = Novo("SideMenu", null, 0, 0, camMenuPrincipal.z + 3.68f);
		// The half turn about y reverses local x and z in world space, so the arrow's local x of
		// 1.126 lands at world x -1.126 from the menu's origin.
		menus.sidemenu.transform.rotation = Quaternion.Euler(0, 180, 0);
		GameObject seta = Botao("SideMenuArrow", menus.sidemenu.transform, 0, 0, 0.4f, 0.6f);
		seta.transform.localPosition = new Vector3(1.126046f, 0, 0);
		seta.transform.localEulerAngles = new Vector3(0, 0, 180);
		string[] lado = { "Options", "Shop", "Creditos", "Leadboards", "Achievments", "Missions", "SocialFacebook", "SocialTwitter", "Socialg+" };
		for (int i = 0; i < lado.Length; i++)
		{
			// Botao places by world offset, and the localPosition below then overrides it in the
			// turned frame. The first five buttons form a column at local x -0.5 and the next four
			// a column at -1.3, with rows at y 1.4, 0.8, 0.2, -0.4 and -1.0. For example,
			// "SocialTwitter" (i = 6) lands at (-1.3, 0.8).
			GameObject b = Botao(lado[i], menus.sidemenu.transform, 0, 0, 0.7f, 0.35f);
			b.transform.localPosition = new Vector3(i < 5 ? -0.5f : -1.3f, 1.4f - 0.6f * (i % 5), 0);
		}
		// Find by name picks the side menu's "Shop" button made in the loop. The pause screen's
		// "Shop" has another parent and is not reached.
		idioma.shopMenuText = Rotulo(menus.sidemenu.transform.Find("Shop").gameObject);

		// The quit popup is stored both as popupQuit and as hudQuitGame.
		menus.popupQuit = Popup("PopupQuit", camMain);
		idioma.quitText = Rotulo("quit", menus.popupQuit.transform, 0, 0.5f);
		idioma.yesQuitText = Rotulo(Botao("yesQuit", menus.popupQuit.transform, -0.6f, -0.3f, 0.8f, 0.4f));
		idioma.noQuitText = Rotulo(Botao("noQuit", menus.popupQuit.transform, 0.6f, -0.3f, 0.8f, 0.4f));
		menus.hudQuitGame = menus.popupQuit;
		menus.popupItem = Popup("PopupItem", camMain);
		Novo("imagem", menus.popupItem.transform, typeof(MeshRenderer));
		Rotulo("texto", menus.popupItem.transform, 0, 0.4f);
		Botao("okPopupItem", menus.popupItem.transform, 0, -0.4f, 0.8f, 0.4f);

		// The pause screen and the fade masks ride in front of the game camera.
		acoesMenus.hudsMenuPaused = Novo("HudsMenuPaused", camMain, 0, 0, 2.6f);
		idioma.pausedText = Rotulo("paused", acoesMenus.hudsMenuPaused.transform, 0, 0.9f);
		Botao("Pause", acoesMenus.hudsMenuPaused.transform, 0, 0.2f, 1.2f, 0.4f);
		Botao("Home", acoesMenus.hudsMenuPaused.transform, -1.2f, -0.6f, 0.8f, 0.4f);
		idioma.shopPausedText = Rotulo(Botao("Shop", acoesMenus.hudsMenuPaused.transform, 0, -0.6f, 0.8f, 0.4f));
		Botao("Options", acoesMenus.hudsMenuPaused.transform, 1.2f, -0.6f, 0.8f, 0.4f);
		acoesMenus.hudsMenuPaused.SetActive(false);
		menus.hudsPause = acoesMenus.hudsMenuPaused;
		// Mask sits 0.5 along z from the camera and MaskReset 0.4, so MaskReset is 0.1 nearer the
		// camera.
		menus.mask = Novo("Mask", camMain, 0, 0, 0.5f, typeof(MeshRenderer));
		// Heroi has already made the only ControladorAcoes, and it is found here to receive
		// maskReset.
		ControladorAcoes acoes = UnityEngine.Object.FindObjectOfType(typeof(ControladorAcoes)) as ControladorAcoes;
		acoes.maskReset = Novo("MaskReset", camMain, 0, 0, 0.4f, typeof(MeshRenderer));
	}

	/// <summary>
	/// Builds the options, shop, mode-select, credits and results screens, each 3 along z from its
	/// camera constant. Their texts and buttons are wired into ControladorMudancaMenus,
	/// ControladorIdioma and ControlaFase.
	/// </summary>
	static void Telas(ControladorMudancaMenus menus, ControladorAcoesMenus acoesMenus, ControladorIdioma idioma, ControlaFase controlaFase)
	{
		// Options.
		Transform opcoes = Novo("TelaOptions", null, camOpcoes.x, camOpcoes.y, camOpcoes.z + 3).transform;
		menus.hudSound = Botao("Menu Options Sound", opcoes, -1, 0.6f, 1, 0.6f);
		menus.hudMusic = Botao("Menu Options Music", opcoes, 1, 0.6f, 1, 0.6f);
		menus.hudTutorial = Botao("Menu Options Tutorial", opcoes, 0, -0.3f, 1, 0.6f);
		Botao("Menu Options Back", opcoes, -2, -1.3f, 0.8f, 0.4f);
		// Both popups hang on the menu camera, which Jogo created inactive, so they start inactive
		// with it.
		menus.popupTutorial = Popup("PopupTutorial", menus.cameraMenu.transform);
		idioma.tText = Rotulo("tutPop", menus.popupTutorial.transform, 0, 0.5f);
		idioma.yesTText = Rotulo(Botao("yesTutorial", menus.popupTutorial.transform, -0.6f, -0.3f, 0.8f, 0.4f));
		idioma.noTText = Rotulo(Botao("noTutorial", menus.popupTutorial.transform, 0.6f, -0.3f, 0.8f, 0.4f));
		menus.popupLoja = Popup("PopupLoja", menus.cameraMenu.transform);
		idioma.LText = Rotulo("lojaPop", menus.popupLoja.transform, 0, 0.5f);
		idioma.yesLText = Rotulo(Botao("yesPopup", menus.popupLoja.transform, -0.6f, -0.3f, 0.8f, 0.4f));
		idioma.noLText = Rotulo(Botao("noPopup", menus.popupLoja.transform, 0.6f, -0.3f, 0.8f, 0.4f));

		// Shop: a button for each tab, and each tab's arrows and pages.
		Transform loja = Novo("TelaLoja", null, camLoja.x, camLoja.y, camLoja.z + 3).transform;
		menus.hudsSHop = Novo("HudsShop", loja);
		menus.hudAbaChar = Botao("charLoja", loja, -2, 1.5f, 0.8f, 0.35f);
		menus.hudAbaItem = Botao("itemLoja", loja, -1, 1.5f, 0.8f, 0.35f);
		menus.hudAbaUpgrade = Botao("upgradeLoja", loja, 0, 1.5f, 0.8f, 0.35f);
		menus.hudAbaMusica = Botao("musicaLoja", loja, 1, 1.5f, 0.8f, 0.35f);
		menus.hudAbaMoedas = Botao("moedaLoja", loja, 2, 1.5f, 0.8f, 0.35f);
		Botao("Menu Loja Back", loja, -2.2f, -1.5f, 0.8f, 0.35f);
		menus.moedasGoldLoja = Rotulo("MoedasLoja", menus.hudsSHop.transform, 2, -1.5f);
		// Each Aba builds a tab with next and previous buttons and two pages named page1 and
		// page2. The loops below look these pages up by name.
		menus.abaItem = Aba("tabIten", loja);
		menus.abaChar = Aba("tabChar", loja);
		menus.abaUpgrade = Aba("tabUpgrade", loja);
		menus.abaMusica = Aba("tabMusica", loja);
		menus.abaMoedas = Aba("tabMoedas", loja);

		string[] aves = { "Phoenix", "Impu", "Garuda", "Goldenbird" };
		menus.qtdeItensLoja = new TextMesh[4];
		TextMesh[] nivel = new TextMesh[4], desc = new TextMesh[4], sobe = new TextMesh[4], preco = new TextMesh[4], texto = new TextMesh[4];
		MeshRenderer[][] blocos = new MeshRenderer[4][];
		for (int i = 0; i < 4; i++)
		{
			// Items 0 and 1 go on page1 and items 2 and 3 on page2, alternating x between -1.2 and
			// 1.2. Goldenbird (i = 3) lands on page2 at x 1.2.
			float x = i % 2 == 0 ? -1.2f : 1.2f;
			Transform pagina = menus.abaItem.transform.Find(i < 2 ? "page1" : "page2");
			// Botao divides by the page's accumulated scale, so the 1.6-wide button still measures
			// 1.6 in world units, or about 1.6 / 0.2347 ≈ 6.82 locally.
			desc[i] = Rotulo(Botao("buy" + aves[i], pagina, x, 0.4f, 1.6f, 0.5f));
			nivel[i] = Rotulo("nivel" + aves[i], pagina, x, -0.3f);
			menus.qtdeItensLoja[i] = Rotulo("qtde" + aves[i], pagina, x, -0.7f);
			pagina = menus.abaUpgrade.transform.Find(i < 2 ? "page1" : "page2");
			sobe[i] = Rotulo(Botao("upgrade" + aves[i], pagina, x, 0.4f, 1.6f, 0.5f));
			preco[i] = Rotulo("preco" + aves[i], pagina, x, -0.2f);
			texto[i] = Rotulo("texto", Novo("upgradeTexto" + aves[i], pagina).transform, x, -0.6f);
			// Each upgrade entry gets three blocks named bloco0 to bloco2, all at its page's
			// origin.
			blocos[i] = Enumerable.Range(0, 3).Select(b => Novo("bloco" + b, pagina, typeof(MeshRenderer)).GetComponent<MeshRenderer>()).ToArray();
		}
		// The per-bird arrays spread into named fields in the order of aves: 0 Phoenix, 1 Impu, 2
		// Garuda, 3 Goldenbird.
		idioma.descPhoenixText = desc[0]; idioma.descImpuText = desc[1]; idioma.descGarudaText = desc[2]; idioma.descGoldenBirdText = desc[3];
		menus.textoLevelPhoenix = nivel[0]; menus.textoLevelImpu = nivel[1]; menus.textoLevelGaruda = nivel[2]; menus.textoLevelGoldenbird = nivel[3];
		idioma.upPhoenixText = sobe[0]; idioma.upImpuText = sobe[1]; idioma.upGarudaText = sobe[2]; idioma.upGoldenBirdText = sobe[3];
		menus.precoUpgradePhoenix = preco[0]; menus.precoUpgradeImpu = preco[1]; menus.precoUpgradeGaruda = preco[2]; menus.precoUpgradeGoldenbird = preco[3];
		menus.textoUpgradePhoenix = texto[0]; menus.textoUpgradeImpu = texto[1]; menus.textoUpgradeGaruda = texto[2]; menus.textoUpgradeGoldenbird = texto[3];
		menus.upgradeBlockPhoenix = blocos[0]; menus.upgradeBlockImpu = blocos[1]; menus.upgradeBlockGaruda = blocos[2]; menus.upgradeBlockGoldenbird = blocos[3];

		Transform tomoe = menus.abaChar.transform.Find("page1"), hayate = menus.abaChar.transform.Find("page2");
		// Each buy button's MeshRenderer and its own TextMesh label go to separate fields.
		GameObject botaoTomoe = Botao("BuyTomoe", tomoe, 0, -0.8f, 1.4f, 0.4f), botaoHayate = Botao("BuyHayate", hayate, 0, -0.8f, 1.4f, 0.4f);
		menus.botaoTomoe = botaoTomoe.GetComponent<MeshRenderer>();
		menus.botaoHayate = botaoHayate.GetComponent<MeshRenderer>();
		menus.textoBotaoTomoe = Rotulo(botaoTomoe);
		menus.textoBotaoHayate = Rotulo(botaoHayate);
		Rotulo("Comprar", tomoe, 0, -1.2f);
		Rotulo("Comprar", hayate, 0, -1.2f);
		idioma.easyShopText = Rotulo("easy", tomoe, 0, 0.8f);
		idioma.mediumShopText = Rotulo("medium", hayate, 0, 0.8f);
		menus.precoHayate = new[] { Novo("precoHayate", hayate) };

		Transform moedas = menus.abaMoedas.transform.Find("page1");
		TextMesh[] remove = new TextMesh[4], compra = new TextMesh[4], precos = new TextMesh[4], antigos = new TextMesh[4];
		for (int i = 0; i < 4; i++)
		{
			// Four coin packs, Buy1 to Buy4, stand at x -1.8, -0.6, 0.6 and 1.8.
			float x = -1.8f + 1.2f * i;
			compra[i] = Rotulo(Botao("Buy" + (i + 1), moedas, x, -0.6f, 1, 0.4f));
			remove[i] = Rotulo("removeads", moedas, x, 0.6f);
			precos[i] = Rotulo("preco", moedas, x, 0.1f);
			antigos[i] = Rotulo("precoAntigo", moedas, x, -0.2f);
		}
		idioma.removeads1Text = remove[0]; idioma.removeads2Text = remove[1]; idioma.removeads3Text = remove[2]; idioma.removeads4Text = remove[3];
		idioma.buyGold1Text = compra[0]; idioma.buyGold2Text = compra[1]; idioma.buyGold3Text = compra[2]; idioma.buyGold4Text = compra[3];
		idioma.preco1Text = precos[0]; idioma.preco2Text = precos[1]; idioma.preco3Text = precos[2]; idioma.preco4Text = precos[3];
		idioma.precoD2Text = antigos[1]; idioma.precoD3Text = antigos[2]; idioma.precoD4Text = antigos[3];
		// The tabs are switched off only after every Find above has run on them, so the shop opens
		// with all five hidden.
		foreach (GameObject aba in new[] { menus.abaItem, menus.abaChar, menus.abaUpgrade, menus.abaMusica, menus.abaMoedas }) aba.SetActive(false);

		// Mode select.
		Transform select = Novo("TelaSelect", null, camSelect.x, camSelect.y, camSelect.z + 3).transform;
		// Standard and Survival sit side by side at x -1.2 and 1.2, each labelled with its own
		// TextMesh.
		menus.botaoStandard = Botao("Standard", select, -1.2f, 0.7f, 1.4f, 0.5f);
		menus.botaoSurvival = Botao("Survival", select, 1.2f, 0.7f, 1.4f, 0.5f);
		idioma.standardSelectText = Rotulo(menus.botaoStandard);
		idioma.survivalSelectText = Rotulo(menus.botaoSurvival);
		idioma.playSelectText = Rotulo(Botao("Play Select", select, 1.8f, -1.3f, 1, 0.4f));
		idioma.changeSelectText = Rotulo(Botao("Change Select", select, -0.3f, -1.3f, 1, 0.4f));
		Botao("Menu Select Back", select, -2.2f, -1.3f, 0.8f, 0.4f);
		menus.heroiSelect = Rotulo("heroi", select, 0, 1.5f);
		idioma.dificultySelectText = Rotulo("dificulty", select, -0.6f, -0.2f);
		menus.dificuldadeSelect = Rotulo("dificuldade", select, 0.6f, -0.2f);
		menus.levelCompletedSelect = Novo("LevelCompleted", select);
		idioma.levelCompletedText = Rotulo("levelCompleted", menus.levelCompletedSelect.transform, 0, -0.7f);
		menus.highScoreTextoSelect = Novo("HighScoreTexto", select);
		idioma.levelCompletedHighscoreText = Rotulo("highscore", menus.highScoreTextoSelect.transform, -0.6f, -0.7f);
		menus.highScoreValorSelect = Rotulo("highScoreValor", select, 0.6f, -0.7f);
		menus.heroiModeloSelect = new[] { Novo("ModeloTomoe", select), Novo("ModeloHayate", select) };

		// Credits.
		Transform creditos = Novo("TelaCreditos", null, camCreditos.x, camCreditos.y, camCreditos.z + 3).transform;
		idioma.creditsText = Rotulo("credits", creditos, 0, 1.4f);
		idioma.createdByText = Rotulo("createdBy", creditos, 0, 0.6f);
		idioma.staffText = Rotulo("staff", creditos, 0, 0);
		Botao("Menu Creditos Back", creditos, -2.2f, -1.4f, 0.8f, 0.4f);

		// Results, seen by the final camera.
		Transform final = Novo("TelaFinal", null, camFinal.x, camFinal.y, camFinal.z + 3).transform;
		// Result texts go under HudEndGame, with labels at x -1.2, values at 1.2 and rows at 0.8,
		// 0.4 and 0. Only the title sits directly on the screen.
		controlaFase.hudEndGame = Novo("HudEndGame", final, typeof(Animation));
		Transform fim = controlaFase.hudEndGame.transform;
		controlaFase.tituloWin = Rotulo("titulo", final, 0, 1.5f);
		idioma.metersText = Rotulo("meters", fim, -1.2f, 0.8f);
		controlaFase.metrosEstatistica = Rotulo("metros", fim, 1.2f, 0.8f);
		idioma.goldText = Rotulo("gold", fim, -1.2f, 0.4f);
		controlaFase.goldEstatistica = Rotulo("ouro", fim, 1.2f, 0.4f);
		controlaFase.highscoreTexto = Novo("HighscoreTexto", fim);
		idioma.highscoreEndText = Rotulo("highscoreEnd", controlaFase.highscoreTexto.transform, -1.2f, 0);
		controlaFase.highscoreValor = Rotulo("highscoreValor", fim, 1.2f, 0);
		controlaFase.newHighscore = Novo("NewHighscore", fim);
		idioma.newEndText = Rotulo("new", controlaFase.newHighscore.transform, 2.2f, 0);
		Botao("Replay", fim, -1.8f, -1.2f, 0.8f, 0.4f);
		Botao("Home", fim, -0.6f, -1.2f, 0.8f, 0.4f);
		idioma.shopEndText = Rotulo(Botao("ShopScore", fim, 0.6f, -1.2f, 0.8f, 0.4f));
		Botao("SelectScore", fim, 1.8f, -1.2f, 0.8f, 0.4f);
		Botao("Options", fim, 1.8f, -1.7f, 0.8f, 0.4f);
		controlaFase.heroisWin = new[] { Novo("TomoeWin", final, typeof(Animation), typeof(StandbyAnim)), Novo("HayateWin", final, typeof(Animation), typeof(StandbyAnim)) };
		// Both win heroes get isVictory set and start hidden, and so does the whole results HUD
		// below.
		foreach (GameObject h in controlaFase.heroisWin) { h.GetComponent<StandbyAnim>().isVictory = true; h.SetActive(false); }
		controlaFase.hudEndGame.SetActive(false);
		// The boost popup shows at the story's first ending, over the results.
		menus.popupBoost = Popup("PopupBoost", controlaFase.cameraFinal.transform);
		idioma.popupBoostText = Rotulo("popupBoostText", menus.popupBoost.transform, 0, 0.4f);
		Botao("okPopupBoost", menus.popupBoost.transform, 0, -0.4f, 0.8f, 0.4f);
		// ScreenshotPlane sits 1 along z from the screen and starts hidden along with its Cubo
		// child.
		controlaFase.screenshotPlane = Novo("ScreenshotPlane", final, 0, 0, 1, typeof(Animation));
		Novo("Cubo", controlaFase.screenshotPlane.transform, typeof(MeshRenderer));
		controlaFase.screenshotPlane.SetActive(false);
	}

	/// <summary>
	/// Builds the in-game texts under the HUD camera. Some are shared: the instruction text goes to
	/// both ControlaCenario and ControladorTutorial, and wellDone to both ControladorIdioma and
	/// ControladorTutorial.
	/// </summary>
	static void HudJogo(ControladorMudancaMenus menus, ControladorTutorial tutorial, ControladorDisparaObstaculos dispara, ControlaFase controlaFase, ControlaCenario cenario, ControladorDistancia distancia, ControladorIdioma idioma, Transform hud)
	{
		ControladorAcoes acoes = UnityEngine.Object.FindObjectOfType(typeof(ControladorAcoes)) as ControladorAcoes;
		// HudsCamera is at (0, -200, -10), so Textos stands at (0, -200, -7), 3 ahead of it like
		// the screens.
		Transform t = Novo("Textos", hud, 0, 0, 3).transform;
		acoes.hudMoedas = Rotulo("moedas", t, 2.2f, 1.5f);
		acoes.hudMoedasAdicionadas = Rotulo("moedasAdicionadas", t, 2.2f, 1.1f);
		acoes.hudMoedasAdicionadasExtra = Rotulo("moedasAdicionadasExtra", t, 2.2f, 0.8f);
		menus.hudMoedasAdicionadas = acoes.hudMoedasAdicionadas.gameObject;
		distancia.hudDistancia = Rotulo("distancia", t, 0, 1.5f);
		cenario.barraProgresso = Novo("BarraProgresso", t, 0, 1.2f, 0);
		controlaFase.charProgresso = Novo("charProgresso", cenario.barraProgresso.transform);
		cenario.instrucao = Rotulo("instrucao", t, -2, -1);
		tutorial.instrucao = cenario.instrucao.gameObject;
		menus.textosTutorial = Novo("TextosTutorial", t);
		// Six tutorial texts, tutorial1 to tutorial6, share one point. Both arrays keep them in
		// step order.
		TextMesh[] passos = Enumerable.Range(1, 6).Select(i => Rotulo("tutorial" + i, menus.textosTutorial.transform, 0, 0.4f)).ToArray();
		idioma.tutorial1Text = passos[0]; idioma.tutorial2Text = passos[1]; idioma.tutorial3Text = passos[2];
		idioma.tutorial4Text = passos[3]; idioma.tutorial5Text = passos[4]; idioma.tutorial6Text = passos[5];
		tutorial.textos = passos.Select(p => p.gameObject).ToArray();
		idioma.wellDoneText = Rotulo("wellDone", t, 0, 0);
		tutorial.welldone = idioma.wellDoneText.gameObject;
		TextMesh[] drone = Enumerable.Range(0, 3).Select(i => Rotulo("tutorialDrone" + i, t, 0, 0.8f)).ToArray();
		idioma.tutorialDrone0Text = drone[0]; idioma.tutorialDrone1Text = drone[1]; idioma.tutorialDrone2Text = drone[2];
		dispara.textosDrone = drone.Select(d => d.gameObject).ToArray();
		dispara.textoTutorialGolden = Novo("tutorialGolden", t);
		dispara.textoTutorialDoubt = Novo("tutorialDoubt", t);
		// All tutorial, drone, wellDone, golden and doubt texts start hidden.
		foreach (GameObject g in passos.Concat(drone).Select(p => p.gameObject).Concat(new[] { tutorial.welldone, dispara.textoTutorialGolden, dispara.textoTutorialDoubt }))
			g.SetActive(false);
	}

	/// <summary>The scenery scripts, each on an object of its own.</summary>
	static void Cenario()
	{
		// The hero is found by the tag Heroi set, so Cenario must run after Heroi.
		GameObject heroi = GameObject.FindGameObjectWithTag("HeroController");
		// The clouds start at world (30, 8, 20) with vel -1 and minPos -30.
		ObjectScroller nuvens = Novo("Nuvens", null, 30, 8, 20, typeof(ObjectScroller)).GetComponent<ObjectScroller>();
		nuvens.vel = -1;
		nuvens.minPos = -30;
		Novo("BlocoFlutuante", null, -3, -29, 3, typeof(FloatBlock));
		Novo("LuzVolumetrica", null, 0, 4, 0, typeof(MeshRenderer), typeof(LuzVolumetrica));
		Novo("Engrenagem", null, 6, 5, 2, typeof(SimpleRotate));
		Novo("Sol", null, 0, 12, 30, typeof(faceCamera));
		Novo("SombraHeroi", null, -1.76f, 3.3f, -5.4f, typeof(FollowHeroAxis));
		// With no position given, the light starts at the origin, and only its FollowTransform
		// target is set, to the hero.
		Novo("LuzHeroi", null, typeof(FollowTransform)).GetComponent<FollowTransform>().targetTransform = heroi.transform;
		Novo("Cartazes", null, 0, 5, 5, typeof(ControladorCartaz));
		Novo("Agua", null, 0, -3, 0, typeof(WaterBase), typeof(Displace));
		Novo("Agua2", null, 0, -3, 20, typeof(WaterBase), typeof(GerstnerDisplace));
		// The reflection camera sits at y -500. Its ObliqueNear plane is PlanoAgua, a bare
		// transform at y -3, the same height as Agua and Agua2.
		GameObject reflexo = Novo("CameraReflexo", null, 0, -500, 0, typeof(Camera), typeof(ObliqueNear));
		reflexo.GetComponent<ObliqueNear>().plane = Novo("PlanoAgua", null, 0, -3, 0).transform;
		// Zones the hero runs through on the first wall set of each look: a light that dims and a shadow that appears.
		ControlaCenario cenario = UnityEngine.Object.FindObjectOfType(typeof(ControlaCenario)) as ControlaCenario;
		// Only set 0 of each look gets zones, and the grid's set 0 is inside the group Pista
		// deactivated.
		foreach (MoveObjectConstant conjunto in new[] { cenario.paredesVetorStandard[0], cenario.paredesVetorGrid[0] })
		{
			// The light zone sits at x 6 and the shadow zone at x 16 from the set's position, both
			// at y -0.3 and z -5.4.
			Zona("ZonaLuz", conjunto.transform, 6, typeof(ReguladorIntensidade));
			Zona("ZonaSombra", conjunto.transform, 16, typeof(ShadowCaster));
		}
	}

	// ---- building blocks ----

	static GameObject Novo(string nome, Transform pai = null, params Type[] tipos) { return Novo(nome, pai, 0, 0, 0, tipos, true); }
	/// <summary>
	/// The short overload puts the object at local zero under its parent. This one takes x, y and z
	/// as a world offset from the parent's position, or as the world position when there is no
	/// parent. Both end in the seven-argument Novo.
	/// </summary>
	static GameObject Novo(string nome, Transform pai, float x, float y, float z, params Type[] tipos) { return Novo(nome, pai, x, y, z, tipos, false); }

	/// <summary>
	/// Records the object in criados before doing anything else with it.
	/// </summary>
	static GameObject Novo(string nome, Transform pai, float x, float y, float z, Type[] tipos, bool local)
	{
		GameObject g = new GameObject(nome);
		criados.Add(g);
		// The parent is set first, so a local position is then read in the parent's frame.
		if (pai != null) g.transform.parent = pai;
		// With a parent and local false, the offset is added to the parent's world position,
		// ignoring the parent's rotation and scale. A child given (1, 0, 0) under a parent at (5,
		// 2, 0) lands at world (6, 2, 0) however the parent is turned.
		if (local || pai == null) g.transform.localPosition = new Vector3(x, y, z);
		else g.transform.position = pai.position + new Vector3(x, y, z);
		foreach (Type t in tipos) g.AddComponent(t);
		return g;
	}

	/// <summary>
	/// Every camera made here is tagged MainCamera, the inactive ones included.
	/// </summary>
	static GameObject NovaCamera(string nome, Vector3 pos, bool ativa)
	{
		GameObject c = Novo(nome, null, pos.x, pos.y, pos.z, typeof(Camera), typeof(Animation));
		c.tag = "MainCamera";
		c.SetActive(ativa);
		return c;
	}

	/// <summary>
	/// Multiplies local scales down from the root, ignoring rotation. A child with scale (2, 1, 1)
	/// under a parent with (0.5, 1, 1) gives (1, 1, 1). A null transform counts as scale one, which
	/// ends the recursion.
	/// </summary>
	static Vector3 Escala(Transform t) { return t == null ? Vector3.one : Vector3.Scale(Escala(t.parent), t.localScale); }

	/// <summary>A button 3D: a box of that world size, at that world offset from its parent.</summary>
	static GameObject Botao(string nome, Transform pai, float x, float y, float largura, float altura)
	{
		// z -0.05 puts the button just in front of its parent toward the cameras; labels from the
		// second Rotulo sit at -0.1, a little nearer still.
		GameObject b = Novo(nome, pai, x, y, -0.05f, typeof(MeshRenderer));
		Vector3 e = Escala(pai);
		// Dividing by the accumulated scale cancels it, so the box measures largura by altura in
		// world units. A 0.8 by 0.4 button in a popup scaled (0.31, 0.24, 0.041) gets a local size
		// of about 2.58 by 1.67 by 2.44.
		b.AddComponent<BoxCollider>().size = new Vector3(largura / e.x, altura / e.y, 0.1f / e.z);
		return b;
	}

	static TextMesh Rotulo(GameObject g) { return g.AddComponent<TextMesh>(); }
	/// <summary>
	/// This form makes a separate child object at a world offset, while the form above labels the
	/// object itself.
	/// </summary>
	static TextMesh Rotulo(string nome, Transform pai, float x, float y) { return Novo(nome, pai, x, y, -0.1f).AddComponent<TextMesh>(); }

	static GUITexture Botao2D(string nome, Transform pai, float x, float y)
	{
		GUITexture g = Novo(nome, pai).AddComponent<GUITexture>();
		// The position is set after Novo and overwrites it, so the parent's position plays no
		// part.
		g.transform.position = new Vector3(x, y, 0);
		// The default drawing rectangle is 60 by 60 pixels centred on the position.
		g.pixelInset = new Rect(-30, -30, 60, 60);
		return g;
	}

	static ParticleEmitter Emissor(string nome, Transform pai) { return Novo(nome, pai).AddComponent<ParticleEmitter>(); }

	static Garuda NovoGaruda(string nome, Transform pai, bool habilitado)
	{
		GameObject g = Novo(nome, pai);
		g.AddComponent<BoxCollider>();
		Garuda garuda = g.AddComponent<Garuda>();
		garuda.habilitado = habilitado;
		garuda.darMoeda = habilitado;
		return garuda;
	}

	static GameObject Parede(string nome)
	{
		// New walls start away from the track at (-20, 40, 0), tagged "Paredes", with a 0.4 by 2
		// by 3 box.
		GameObject p = Novo(nome, null, -20, 40, 0, typeof(Paredes), typeof(Rigidbody), typeof(MeshRenderer));
		p.tag = "Paredes";
		p.AddComponent<BoxCollider>().size = new Vector3(0.4f, 2, 3);
		return p;
	}

	static MoveObjectConstant Movel(string nome, Transform pai, float x, float y, float z, float multiplicador, float minimo)
	{
		MoveObjectConstant m = Novo(nome, pai, x, y, z, typeof(MeshRenderer), typeof(MoveObjectConstant)).GetComponent<MoveObjectConstant>();
		m.multiplicadorDistancia = multiplicador;
		m.minPos = minimo;
		return m;
	}

	static MoveObjectConstant[] Cenarios(string nome)
	{
		Transform grupo = Novo(nome).transform;
		// Ten sets named Cenario0 to Cenario9 all sit at the group's origin, and only the first
		// stays active.
		MoveObjectConstant[] sets = Enumerable.Range(0, 10).Select(i => Movel("Cenario" + i, grupo, 0, 0, 0, 1, -40)).ToArray();
		foreach (MoveObjectConstant m in sets.Skip(1)) m.gameObject.SetActive(false);
		return sets;
	}

	static void Zona(string nome, Transform pai, float x, Type tipo)
	{
		GameObject zona = Novo(nome, pai, x, -0.3f, -5.4f, tipo);
		zona.AddComponent<BoxCollider>().size = new Vector3(4, 0.6f, 3);
		// Only shadow zones get a characterShadowEmisser child, created hidden and stored in the
		// ShadowCaster.
		if (zona.GetComponent<ShadowCaster>() is ShadowCaster sombra) (sombra.characterShadowEmisser = Novo("characterShadowEmisser", zona.transform)).SetActive(false);
	}

	/// <summary>A popup in front of a camera, laid out at its open size (the menu script closes it).</summary>
	static GameObject Popup(string nome, Transform camera)
	{
		// The world-offset overload puts the popup 2.5 along world z from the camera's current
		// position; as the camera's child, it then moves with it.
		GameObject p = Novo(nome, camera, 0, 0, 2.5f);
		// The scale shrinks everything under the popup, and Botao compensates its boxes through
		// Escala.
		p.transform.localScale = new Vector3(0.31f, 0.24f, 0.041f);
		return p;
	}

	static GameObject Aba(string nome, Transform loja)
	{
		GameObject aba = Novo(nome, loja);
		Botao("next", aba.transform, 2.4f, 0, 0.4f, 0.6f);
		Botao("previous", aba.transform, -2.4f, 0, 0.4f, 0.6f);
		foreach (string p in new[] { "page1", "page2" })
		{
			GameObject pagina = Novo(p, aba.transform);
			// Both pages get the same local offset and the same squashed scale, so they overlap at
			// one spot.
			pagina.transform.localPosition = new Vector3(-0.2331f, 0, 0);
			pagina.transform.localScale = new Vector3(0.2347178f, 1.062817f, 1.062817f);
		}
		return aba;
	}

	// Array lengths the scripts index; any other unset array gets 2.
	static readonly Dictionary<string, int> tamanhos = new Dictionary<string, int>
	{
		{ "texturasPedras", 5 }, { "texturas", 3 }, { "hudsAtivadas", 4 }, { "coinsEffect", 4 }, { "chao", 4 }, { "objetosTomoe", 1 },
	};

	/// <summary>Gives every public field the scene left unset a blank placeholder named after it.</summary>
	static void Preencher(MonoBehaviour m)
	{
		// Only public instance fields are visited; value-type fields are never null and so are
		// never replaced.
		foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type t = f.FieldType;
			object v = f.GetValue(m);
			// Array fields are filled when they are null or empty, their name does not end in
			// ParaHabilitar, and Vazio can build their element type. The Vazio call here only
			// tests the type, but for GameObject and component types it also leaves one extra
			// object named after the field. Other null fields not ending in ParaHabilitar get
			// Vazio's value and stay null when it returns null.
			if (t.IsArray && !f.Name.EndsWith("ParaHabilitar") && (v == null || ((Array)v).Length == 0) && Vazio(t.GetElementType(), f.Name) != null)
			{
				// The length comes from tamanhos by field name, or is 2 otherwise. Elements are
				// named with the field name plus an index, so a field "chao" gets chao0 to chao3.
				Array a = Array.CreateInstance(t.GetElementType(), tamanhos.TryGetValue(f.Name, out int n) ? n : 2);
				for (int i = 0; i < a.Length; i++) a.SetValue(Vazio(t.GetElementType(), f.Name + i), i);
				f.SetValue(m, a);
			}
			else if (v == null && !f.Name.EndsWith("ParaHabilitar")) f.SetValue(m, Vazio(t, f.Name));
		}
	}

	/// <summary>
	/// Returns an empty object of the asked type, or null for anything not handled, such as
	/// strings, scripts and Transform.
	/// </summary>
	static object Vazio(Type t, string nome)
	{
		// A GameObject comes with a MeshRenderer, an Animation and a Rigidbody, under guardados.
		if (t == typeof(GameObject)) return Novo(nome, guardados, typeof(MeshRenderer), typeof(Animation), typeof(Rigidbody));
		if (t == typeof(Material)) return new Material { name = nome };
		// Both texture types get a 1 by 1 Texture2D.
		if (t == typeof(Texture) || t == typeof(Texture2D)) return new Texture2D(1, 1) { name = nome };
		if (t == typeof(AudioClip)) return new AudioClip { name = nome };
		if (t == typeof(Mesh)) return new Mesh { name = nome };
		// Transform is left out because every GameObject already has one and AddComponent cannot
		// add another.
		if (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t) && t != typeof(Transform))
		{
			GameObject g = Novo(nome, guardados);
			if (typeof(ParticleSystem).IsAssignableFrom(t)) g.AddComponent<MeshRenderer>();
			Component c = g.AddComponent(t);
			// An AudioSource also gets an empty clip with the field's name.
			if (c is AudioSource a) a.clip = new AudioClip { name = nome };
			return c;
		}
		return null;
	}
}
