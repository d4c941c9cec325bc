/*
 * Runs the game's menu flow (main menu intro, pause, options, credits, mode select and shop) and
 * in-app coin purchases through Unibiller. Every button sends an integer code to executaAcao,
 * which refuses re-entry through the bloqueada flag, dispatches to the per-screen methods and
 * saves the game when done. Screen switches share one pattern: stop gameplay (estaMorto, stopAll,
 * walls halted), swap between the main camera and a menu camera, and record the live one in
 * cameraAtiva for other components. Start must run before any action, because it resolves the
 * sibling controllers by scene object name and captures the original HUD materials. Most visual
 * transitions are coroutines that step scale, position or alpha by Time.deltaTime each frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ControladorMudancaMenus : MonoBehaviour {

	#region HUD's para habilitar/desabilitar
	/// <summary>
	/// Gameplay GUITextures. Index 10 gets special handling in tutorial mode, and
	/// desabilitaHudsJogo touches indices 6 to 24, so the array needs at least 25 entries in that
	/// order.
	/// </summary>
	public GUITexture[] huds;
	public GameObject textosTutorial;
	/// <summary>
	/// Filled by desabilitaHuds during the tutorial with only the tutorial texts it actually hid,
	/// so habilitaHuds can bring back exactly those; slots past the last hidden one stay null.
	/// </summary>
	public GameObject[] textosTutorialParaHabilitar;
	/// <summary>
	/// Snapshot of the HUD textures that were enabled when desabilitaHuds ran in tutorial mode,
	/// packed from index 0; habilitaHuds skips the null tail.
	/// </summary>
	public GUITexture[] hudsParaHabilitar;
	public GameObject hudsCamera;
	public GameObject hudQuitGame;

	public GameObject hudsPause;
	public GameObject hudMusic;
	public GameObject hudSound;
	public GameObject hudTutorial;
	/// <summary>
	/// The "on" counterparts of these three materials are not assigned in the inspector; Start
	/// reads them from the renderers before anything swaps them.
	/// </summary>
	public Material materialMusicOff;
	public Material materialSoundOff;
	public Material materialTutorialOff;

	/// <summary>
	/// Page arrow materials. executaAcao ignores next/previous clicks when the arrow's material
	/// name contains "Off", so the off material's name must contain that text and the on material's
	/// must not.
	/// </summary>
	public Material materialSetaOn;
	public Material materialSetaOff;
	public GUIText[] itensTexto;
	public GUIText[] itensTextoParaHabilitar;
	public GameObject hudsSHop;
	#endregion
	#region Posições e objetos da câmera
	/// <summary>
	/// Fixed camera placements for each screen; the main camera uses posCameraJogo and
	/// posCameraMainMenu, while cameraMenu is moved to the options, shop and select positions.
	/// </summary>
	public Vector3 posCameraJogo;
	public Vector3 posCameraOptions;
	public Vector3 posCameraMainMenu;
	public Vector3 posCameraShop;
	public Vector3 posCameraSelect;
	public GameObject camCreditos;
	public Vector3 posCameraCreditos;
	#endregion
	#region Placas inicio do menu principal
	public GameObject title;
	public GameObject placaMain;
	public GameObject placaMainExplosion;
	public GameObject sidemenu;
	public GameObject subHudsMainMenu;
	public ParticleEmitter particulaImpacto;
	public ParticleSystem particulaImpacto2;
	public ParticleSystem particulaImpacto3;
	public GameObject[] textHuds;
	#endregion
	#region Materiais dos itens/upgrades/moedas/herois
	public Material matPhoenix;
	public Material matImpu;
	public Material matGaruda;
	public Material matGolden;

	/// <summary>
	/// Price labels for the second hero, hidden once that hero is unlocked or selected.
	/// </summary>
	public GameObject[] precoHayate;
	public MeshRenderer botaoTomoe;
	public TextMesh textoBotaoTomoe;
	public MeshRenderer botaoHayate;
	public TextMesh textoBotaoHayate;

	public TextMesh moedasGoldLoja;
	public SkinnedMeshRenderer meshHero;
	public Mesh meshTomoe;
	public Mesh meshHayate;
	public Material matTomoe;
	public Material matHayate;

	public TextMesh precoUpgradePhoenix;
	public TextMesh precoUpgradeImpu;
	public TextMesh precoUpgradeGaruda;
	public TextMesh precoUpgradeGoldenbird;

	/// <summary>
	/// One block per bought upgrade level; verificaUpgradeHUDS enables the first levelX entries, so
	/// each array needs at least 3 renderers.
	/// </summary>
	public MeshRenderer[] upgradeBlockPhoenix;
	public MeshRenderer[] upgradeBlockImpu;
	public MeshRenderer[] upgradeBlockGaruda;
	public MeshRenderer[] upgradeBlockGoldenbird;
	#endregion
	#region Objetos menu select mode
	public GameObject botaoStandard;
	public GameObject botaoSurvival;
	public GameObject maskHayate;

	public TextMesh heroiSelect;
	public GameObject[] heroiModeloSelect;

	public TextMesh dificuldadeSelect;
	public GameObject highScoreTextoSelect;
	public TextMesh highScoreValorSelect;

	public GameObject levelCompletedSelect;

	public GameObject botaoSelecionadoSelect;
	#endregion
	#region Materiais dos botões selecionado/não selecionado
	public Material matBotaoOn;
	public Material matBotaoOff;
	#endregion
	#region Abas e páginas
	public GameObject abaChar;
	public GameObject abaItem;
	public GameObject abaUpgrade;
	public GameObject abaMusica;
	public GameObject abaMoedas;

	public GameObject hudAbaChar;
	public GameObject hudAbaItem;
	public GameObject hudAbaUpgrade;
	public GameObject hudAbaMusica;
	public GameObject hudAbaMoedas;

	public Material matAbaCharOff;
	public Material matAbaItemOff;
	public Material matAbaUpgradeOff;
	public Material matAbaMusicaOff;
	public Material matAbaMoedaOff;
	public Material matAbaCharOn;
	public Material matAbaItemOn;
	public Material matAbaUpgradeOn;
	public Material matAbaMusicaOn;
	public Material matAbaMoedaOn;

	/// <summary>
	/// Set true whenever a menu screen over the game (options, shop, select, credits) is open and
	/// false when play resumes or another screen takes over.
	/// </summary>
	public bool shopOn = false;
	/// <summary>
	/// Item stock labels in fixed order: life, Zapdos, Garuda, double points, matching the indices
	/// written in verificaItensHUDS.
	/// </summary>
	public TextMesh[] qtdeItensLoja;
	public GameObject luzHero;
	public GameObject mask;
	public TextMesh textoLevelPhoenix, 
                    textoLevelImpu,
                    textoLevelGaruda,
                    textoLevelGoldenbird;

    public TextMesh textoUpgradePhoenix,
                    textoUpgradeImpu,
                    textoUpgradeGaruda,
                    textoUpgradeGoldenbird;
    #endregion
    #region Outros objetos
    public GameObject cameraMenu;
	public GameObject hudMoedasAdicionadas;

	public GameObject popupQuit;
	public GameObject popupLoja;
	public GameObject popupItem;
	public GameObject popupTutorial;
	public GameObject popupBoost;

	public GameObject[] objetosTomoe;
	#endregion
	//In Game select
	public int selecionadoInGame;
	//Aba e página atuais + animatables
	private int abaAtual, paginaAtual;
	/// <summary>
	/// Arrow and page objects of the open shop tab, looked up again each time a tab opens; they
	/// stay null until the first tab is shown.
	/// </summary>
	private GameObject next, previous;
	private GameObject page1, page2;
	/// <summary>
	/// Static, so the mask fade state is shared by every instance and survives as long as the
	/// script domain does. A newer controlaMascara call flips aparecerMask, which ends any loop
	/// still running in the other direction.
	/// </summary>
	[System.NonSerialized] static bool aparecerMask = false;
	/// <summary>
	/// Mask opacity shared by the fade loops in controlaMascara; iniciaJogo sets it to -1 so that
	/// any fade-out loop still running exits on its next check.
	/// </summary>
	[System.NonSerialized] static float alpha = 1f;
	/// <summary>
	/// Screenshot number appended to the file name; it lives only in memory, so after a restart
	/// numbering begins at 0 again and earlier files are overwritten.
	/// </summary>
	[System.NonSerialized] static int counterSS = 0;
	public TextMesh highScoreValorMenu;
	/// <summary>
	/// Shop tab ids used by habilitaAba and habilitaPagina; action 58 passes aba_Musicas directly.
	/// </summary>
	[System.NonSerialized] static int aba_Personagem = 0, aba_Item = 1, aba_Upgrade = 2, aba_Musicas = 3, aba_Moedas = 4;

	private GameObject cameraFilha;

	private ControladorDisparaObstaculos controladorDisparaObjetos;
	private ControladorAcoes controladorAcoes;
    private ControladorIdioma controladorIdioma;
    private ControladorSons controladorSons;
	public GameObject controladorShadow;
	private ControladorTutorial controladorTutorial;
	private ControlaCenario controlaCenario;
	private CheckpointSlowDown controladorSlowDown;
    /// <summary>
    /// Camera currently rendering the active screen; every screen switch updates it and other
    /// components read it through getCameraAtiva.
    /// </summary>
    private Camera cameraAtiva;
	private GameObject hero, camMain;
	/// <summary>
	/// True when the next side-menu toggle should open it; flipped only after the slide animation
	/// finishes.
	/// </summary>
	private bool abrirSideMenu = true;
	/// <summary>
	/// World point at the right screen edge, mid-height, 3.68 units in front of the main camera;
	/// the side menu's closed x position.
	/// </summary>
	private Vector3 offsetSidemenu;
	private Transform arrowSidemenu;
	private BoxCollider garudaObj;
	private GameObject[] paredes;
	/// <summary>
	/// Checkpoint wall velocity saved by pararParedes and given back by voltaParedes; it stays at
	/// zero until pararParedes has run once.
	/// </summary>
	private Vector3 velCheckpoint;
	private SaveSystem saveSystem;
	/// <summary>
	/// Re-entry guard for executaAcao. Clicks that arrive while an action is still yielding (start,
	/// restart, side menu) are dropped, not queued.
	/// </summary>
	private bool bloqueada = false;
	/// <summary>
	/// Code of the last screen-changing action. selecionarChar and clickTutorialButtonOptions
	/// branch on it, and some actions deliberately leave it unchanged.
	/// </summary>
	public int ultimaAcao = 1;
	/// <summary>
	/// Drone state saved when pausing (action 12) and restored by resume (9) or leaving options
	/// (11), because pausing forces the drone off.
	/// </summary>
	private bool droneOnAntigo;
	private Parametros parametros;

	private Material materialMusicOn,
	materialSoundOn,
	materialTutorialOn;
	private bool soundOn = true, musicOn = true, tutorialOn = true;

    void Awake()
    {
        // Camera.main must already exist at Awake, since both camMain and the initial cameraAtiva
        // come from it.
        camMain = Camera.main.gameObject;
        cameraAtiva = camMain.camera;
        // Handlers are attached before Initialise so that callbacks raised during initialisation
        // are not missed.
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseComplete += onPurchased;
        Unibiller.Initialise();
    }

    void onBillerReady(UnibillState state)
    {
        UnityEngine.Debug.Log("onBillerReady:" + state);
    }

    void onTransactionsRestored(bool success)
    {
        UnityEngine.Debug.Log("Transactions restored.");
    }

    /// <summary>
    /// Called by Unibiller when a purchase completes, possibly long after comprarMoedas. It uses
    /// saveSystem, which is resolved in Start, so it relies on Start having run.
    /// </summary>
    void onPurchased(PurchasableItem item)
    {
        UnityEngine.Debug.Log("Purchase OK: " + item.Id);
        // Ids are matched by substring in this order, and each recognised pack adds its coins and
        // sets the persistent remove_ads flag; an unrecognised id changes no coins.
        if (item.Id.Contains("1coins"))
        {
            saveSystem.moedas = saveSystem.moedas + 2000;
            PlayerPrefs.SetInt("remove_ads", 1);
        }
        else if (item.Id.Contains("2coins"))
        {
            saveSystem.moedas = saveSystem.moedas + 4500;
            PlayerPrefs.SetInt("remove_ads", 1);
        }
        else if (item.Id.Contains("3coins"))
        {
            saveSystem.moedas = saveSystem.moedas + 12000;
            PlayerPrefs.SetInt("remove_ads", 1);
        }
        else if (item.Id.Contains("4coins"))
        {
            saveSystem.moedas = saveSystem.moedas + 26000;
            PlayerPrefs.SetInt("remove_ads", 1);
        }
        // Refreshes the shop's coin and stock labels so the new balance shows at once.
        verificaItensHUDS();
        // Hides ads whenever the flag is set, including on a later purchase of any id once any
        // pack has been bought before.
        if (PlayerPrefs.HasKey("remove_ads") && PlayerPrefs.GetInt("remove_ads") == 1)
            AdMobUnityPlugin.HideAds();
    }

    void onCancelled(PurchasableItem item)
    {
        UnityEngine.Debug.Log("Purchase cancelled: " + item.Id);
    }

	// Use this for initialization
	void Start () {
		// Each lookup needs a scene object with exactly this name and component; the order matters
		// only for hero, which must be found before its ControladorAcoes is read.
		controladorDisparaObjetos = (ControladorDisparaObstaculos) GameObject.Find("ControladorDisparaObjetos").GetComponent("ControladorDisparaObstaculos");
		parametros = (Parametros) GameObject.Find("ControladorParametros").GetComponent("Parametros"); 
		hero = GameObject.FindGameObjectWithTag("HeroController");
		controlaCenario = (ControlaCenario) GameObject.Find("ControladorFase").GetComponent("ControlaCenario");
		controladorAcoes = (ControladorAcoes) hero.GetComponent("ControladorAcoes");
		controladorTutorial = (ControladorTutorial) GameObject.Find("ControladorTutorial").GetComponent("ControladorTutorial");
		controladorSlowDown = (CheckpointSlowDown) GameObject.Find("Checkpoint").GetComponent("CheckpointSlowDown");
		paredes = GameObject.FindGameObjectsWithTag("Paredes");
		saveSystem = (SaveSystem) GameObject.Find("SaveController").GetComponent("SaveSystem");
		controladorSons = (ControladorSons) GameObject.Find("ControladorSons").GetComponent("ControladorSons");
        controladorIdioma = (ControladorIdioma)GameObject.Find("ControladorIdioma").GetComponent("ControladorIdioma");
		arrowSidemenu = sidemenu.transform.Find("SideMenuArrow");

		// Captures the "on" materials as the renderers are in the scene, before any toggle
		// replaces them with the "off" ones.
		materialMusicOn = hudMusic.renderer.material;
		materialSoundOn = hudSound.renderer.material;
		materialTutorialOn = hudTutorial.renderer.material;

		// Preallocated so habilitaHuds has arrays to iterate even if it runs before desabilitaHuds
		// has filled them.
		hudsParaHabilitar = new GUITexture[huds.Length];
		itensTextoParaHabilitar = new GUIText[itensTexto.Length];
		textosTutorialParaHabilitar = new GameObject[textosTutorial.transform.childCount];

		// Places the side menu at its closed position for the current screen size.
		calculaOffsetSidemenu();
		// The game starts in the menu, so the hero counts as dead and the obstacle spawner is
		// halted until play starts.
		controladorAcoes.estaMorto = true;
		controladorDisparaObjetos.stopAll = true;

		garudaObj = (BoxCollider)GameObject.Find("Garuda").GetComponent("BoxCollider");

		// Popups start collapsed; the item and boost popups instead play a closing animation,
		// which controlaPopup always starts from full size.
		popupLoja.transform.localScale = Vector3.zero;
		popupQuit.transform.localScale = Vector3.zero;
		popupTutorial.transform.localScale = Vector3.zero;
		verificaUpgradeHUDS();
		desabilitaHuds();
		alteraModo();
		StartCoroutine(controlaPopup(false, popupItem));
		StartCoroutine(controlaPopup(false, popupBoost));

		// Seeds the pending hero choice from the saved one so that action 0 keeps the saved hero
		// unless the player picks another.
		selecionadoInGame = saveSystem.heroiSelected;

		atualizaScoreMainMenu();
	}

	/// <summary>
	/// Writes the saved best distance for the selected hero into the main menu label. A zero score
	/// shows the localised invitation text at size 0.55 instead; for example highScoreHayate 1520
	/// with hero 1 gives the highscore word, a newline and "1520m" at size 1. Hero indices other
	/// than 0 and 1 leave the label untouched.
	/// </summary>
	public virtual void atualizaScoreMainMenu() {
		string hs = null;
		if (saveSystem.heroiSelected == 0) {
			if (saveSystem.highScoreTomoe == 0) {
				// scoreMenu is a format string whose {0} and {1} receive the colour tag pair.
				hs = string.Format(controladorIdioma.scoreMenu, "<color=yellow>", "</color>");
				highScoreValorMenu.characterSize = 0.55f;
			}
			else {
				hs = saveSystem.highScoreTomoe + "m";
				highScoreValorMenu.characterSize = 1;
			}
			highScoreValorMenu.text = controladorIdioma.highscore + ":\n" + hs;
		}
		else if (saveSystem.heroiSelected == 1) {
			if (saveSystem.highScoreHayate == 0) {
				hs = string.Format(controladorIdioma.scoreMenu, "<color=yellow>", "</color>");
				highScoreValorMenu.characterSize = 0.55f;
			}
			else {
				hs = saveSystem.highScoreHayate + "m";
				highScoreValorMenu.characterSize = 1;
			}
			highScoreValorMenu.text = controladorIdioma.highscore + ":\n" + hs;
		}
	}

	/// <summary>
	/// Moves and rotates the camera in parallel but waits only on the rotation; the position
	/// coroutine may still be running when this returns.
	/// </summary>
	public virtual IEnumerator conj(Vector3 pos, Vector3 rot, float coef, float coef2) {
		StartCoroutine(cam(pos, coef));
		yield return StartCoroutine(camR(rot, coef2));
	}

	/// <summary>
	/// Lerps from the camera's current position with a factor that grows by deltaTime*coef each
	/// frame, so movement eases out and ends once the factor reaches 1 and Lerp returns pos. With
	/// coef 2 at 60 fps that takes about 30 frames. Unity's Vector3 inequality is tolerance-based,
	/// so the loop exits on near equality.
	/// </summary>
	public virtual IEnumerator cam(Vector3 pos, float coef) {
		float cont = 0;
		while(camMain.transform.position != pos) {
			camMain.transform.position = Vector3.Lerp(camMain.transform.position, pos, cont);
			cont += Time.deltaTime * coef;
			yield return null;
		}
	}

	/// <summary>
	/// Same easing as cam, for rotation. The exit test compares eulerAngles, which Unity reports in
	/// 0 to 360, so rot must be given in that range or the loop only ends through the Slerp
	/// clamping once cont passes 1 and the angles match.
	/// </summary>
	public virtual IEnumerator camR(Vector3 rot, float coef) {
		float cont = 0;
		while(camMain.transform.eulerAngles != rot) {
			camMain.transform.rotation = Quaternion.Slerp(camMain.transform.rotation, Quaternion.Euler(rot), cont);
			cont += Time.deltaTime * coef;
			yield return null;
		}
	}

	/// <summary>
	/// Plays the hero's walk and punch through the main sign at fixed menu coordinates, moving 6
	/// units per scaled second along -z. It ends with Time.timeScale at 0.2, the hero light on and
	/// the hero at double scale; nothing here restores them.
	/// </summary>
	public virtual IEnumerator teaser() {
		GameObject heroMesh = GameObject.FindWithTag("heroMesh");
		Color rimColorOriginal = heroMesh.renderer.material.GetColor("_RimColor");
		heroMesh.renderer.material.SetColor("_RimColor", Color.white);
		luzHero.active = true;
		hero.transform.position = new Vector3(-0.5660155f, -31.00541f, 6.733496f);
		float posZ = hero.transform.position.z;
		hero.transform.localScale = new Vector3(2, 2, 2);
		hero.transform.rotation = Quaternion.Euler(0, 180, 0);
		
		// Walk phase: from z 6.73 to 4.98 is 1.75 units, about 0.29 s at normal time scale.
		while(hero.transform.position.z >= 4.980786f) {
			posZ -= Time.deltaTime * 6;
			hero.transform.position = new Vector3(-0.5660155f, -31.00541f, posZ);
			yield return null;
		}
        hero.animation.CrossFade("PunchRight2");
		while(hero.transform.position.z >= 1.6f) {
			posZ -= Time.deltaTime * 6;
			hero.transform.position = new Vector3(-0.5660155f, -31.00541f, posZ);
			yield return null;
		}

		placaMain.active = false;
		placaMainExplosion.SetActive(true);
		placaMainExplosion.animation.Play();
		subHudsMainMenu.SetActive(false);

		particulaImpacto.emit = true;
		particulaImpacto2.Play();
		particulaImpacto3.Play();
		// Slow motion at 0.2: the last 2 units (1.6 to -0.4) take 2/6 game seconds, about 1.67
		// real seconds.
		Time.timeScale = 0.2f;
		while(hero.transform.position.z >= -0.4f) {
			posZ -= Time.deltaTime * 6;
			hero.transform.position = new Vector3(-0.5660155f, -31.00541f, posZ);
			yield return null;
		}
		particulaImpacto.emit = false;

		alpha = 1;
	}

	/// <summary>
	/// Projects the right edge of the screen, at mid-height and 3.68 units in front of the main
	/// camera, into world space and moves the side menu there, keeping its own z. Must run after
	/// camMain is set in Awake.
	/// </summary>
	public virtual void calculaOffsetSidemenu() {
		float screenWidth = Screen.width * 1f;
		float ratio = screenWidth / Screen.height;
		Vector3 vec = camMain.camera.ScreenToWorldPoint(new Vector3(screenWidth, Screen.height / 2f, 3.68f));
		offsetSidemenu = vec;
		
		Vector3 vec2 = new Vector3(vec.x, vec.y, sidemenu.transform.position.z);
		sidemenu.transform.position = vec2;
	}

	/// <summary>
	/// True only while the hero is alive and no checkpoint slowdown is running; the slowdown is not
	/// queried when the hero is dead.
	/// </summary>
	public virtual bool podeExecutar() {
		bool p = !controladorAcoes.estaMorto;

		if(p)
			p = !controladorSlowDown.executandoSlowDown();
		
		return p;
	}

	public virtual int getUltimaAcao() {
		return ultimaAcao;
	}

	/// <summary>
	/// Central dispatcher for all menu buttons, keyed by integer codes. Because bloqueada is set
	/// for the whole call, including the frames spent in awaited coroutines, a second click during
	/// that time does nothing. Every accepted code, including the no-op 32, first hides the pause
	/// HUD, effects, credits camera and shadow object, and ends by unlocking and saving.
	/// </summary>
	public virtual IEnumerator executaAcao(int acao) {
		if(!bloqueada) {
			bloqueada = true;
			hudsPause.SetActive(false);
			controladorAcoes.desabilitaEfeitos();
			camCreditos.SetActive(false);
			controladorShadow.SetActive(false);

            if (acao == 0)
            {
                //jogar
                GoogleAnalyticsHelper.logEvent("menu", "iniciou jogo", 0);
                GoogleAnalyticsHelper.logEvent("jogo", "Modo: "+saveSystem.modoSelected , 0);
                // ultimaAcao must be 0 before selecionarChar runs so that it commits the pending
                // hero instead of showing the tutorial popup.
                ultimaAcao = acao;
                shopOn = false;
                cameraAtiva = camMain.camera;
                StartCoroutine(controladorAcoes.pausarAnimacoes(false));
                selecionarChar(selecionadoInGame);
                // Waits for the full intro animation and gameplay setup; barriers are raised
                // afterwards only outside the tutorial.
                yield return StartCoroutine(iniciaJogo());
                if (!controladorTutorial.jogandoTutorial)
                    controladorDisparaObjetos.aparecerBarreiras();
            }
            else if (acao == 1)
            {
                //ir para o main menu
                GoogleAnalyticsHelper.logEvent("menu", "entrou no main menu", 0);
                StartCoroutine(controladorSons.playSound(19));
                atualizaScoreMainMenu();
                camMain.active = true;
                cameraAtiva = camMain.camera;
                cameraMenu.SetActive(false);
                ultimaAcao = acao;
                shopOn = false;
                controladorDisparaObjetos.saiuScoreScreen();
                // Resets the scene to its menu state after the camera switch above.
                iniciaMainMenu();
            }
            else if (acao == 2)
            {
                //shop
                GoogleAnalyticsHelper.logEvent("menu", "entrou na loja", 0);
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                iniciaShop();
            }
            else if (acao == 3)
            {
                //abrir/fechar side menu
                ultimaAcao = acao;
                shopOn = false;
                // Waits for the slide so the toggle state flips before the next action is
                // accepted.
                yield return StartCoroutine(iniciaSideMenu());
            }
            else if (acao == 4)
            {
                //Tutorial
                StartCoroutine(controladorSons.playSound(19));
                clickTutorialButtonOptions();
            }
            else if (acao == 5)
            {
                //Reiniciar
                GoogleAnalyticsHelper.logEvent("menu", "reiniciou jogo", 0);
                GoogleAnalyticsHelper.logEvent("jogo", "Modo: " + saveSystem.modoSelected, 0);
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                cameraAtiva = camMain.camera;
                shopOn = false;
                StartCoroutine(controladorAcoes.pausarAnimacoes(false));
                controladorDisparaObjetos.saiuScoreScreen();
                // Restart skips the intro animation; reiniciaJogo covers the reset with the mask
                // instead.
                yield return StartCoroutine(reiniciaJogo());
            }
            else if (acao == 6)
            {
                //options
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                iniciaOptionsMenu();
            }
            else if (acao == 7)
            {
                //Som
                clickSoundButtonOptions();
                StartCoroutine(controladorSons.playSound(19));
            }
            else if (acao == 8)
            {
                //Musica
                StartCoroutine(controladorSons.playSound(19));
                clickMusicButtonOptions();
            }
            else if (acao == 9)
            {
                //Resume
                controladorDisparaObjetos.droneOn = droneOnAntigo;
                StartCoroutine(controladorSons.playSound(19));
                camMain.active = true;
                cameraAtiva = camMain.camera;
                cameraMenu.SetActive(false);
                // This screen transition sets Time.timeScale to 0 here; resumeJogo then restarts
                // the spawner and revives the hero.
                Time.timeScale = 0;
                shopOn = false;
                controladorAcoes.voltarParedes();
                ultimaAcao = acao;
                hudsPause.SetActive(true);
                resumeJogo();
            }
            else if (acao == 10)
            {
                //Options
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                iniciaOptionsMenu();
            }
            else if (acao == 11)
            {
                //voltar do options menu
                controladorDisparaObjetos.droneOn = droneOnAntigo;
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                shopOn = false;
                habilitaHuds();
                StartCoroutine(controladorAcoes.pausarAnimacoes(false));
                controladorSons.despausar();
            }
            else if (acao == 12)
            {
                //Clique em pause
                droneOnAntigo = controladorDisparaObjetos.droneOn;
                controladorDisparaObjetos.droneOn = false;
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                desabilitaHuds();
                controladorSons.pausar();
            }
            else if (acao == 13)
            {
                //Abre quit game
                StartCoroutine(controladorSons.playSound(22));
                ultimaAcao = acao;
                shopOn = false;
                abreQuitGame();
            }
            else if (acao == 14)
            {
                //SIM hudQuitGame
                quitGame();
            }
            else if (acao == 15)
            {
                //NÃO hudQuitGame
                StartCoroutine(controladorSons.playSound(19));
                // Cancelling the quit popup records the main menu (1) as the last action rather
                // than 15.
                ultimaAcao = 1;
                cancelaQuitGame();
            }
            else if (acao == 16)
            {
                //Options (HUD MENU)
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                controladorDisparaObjetos.saiuScoreScreen();
                desabilitaHuds();
                iniciaOptionsMenu();
            }
            else if (acao == 17)
            {
                //aba item
                StartCoroutine(controladorSons.playSound(22));
                iniciaAbaItem();
            }
            else if (acao == 18)
            {
                //aba upgrade
                StartCoroutine(controladorSons.playSound(22));
                iniciaAbaUpgrade();
            }
            else if (acao == 19)
            {
                //Next page
                if (!next.renderer.material.name.Contains("Off"))
                {
                    StartCoroutine(controladorSons.playSound(22));
                    nextPage();
                }
            }
            else if (acao == 20)
            {
                //Previous page
                if (!previous.renderer.material.name.Contains("Off"))
                {
                    StartCoroutine(controladorSons.playSound(22));
                    previousPage();
                }
            }
            else if (acao == 21)
            {
                //Comprar Phoenix
                StartCoroutine(controladorSons.playSound(23));
                // comprarItem indices map to stock: 0 life, 1 Zapdos, 2 Garuda, 3 double points;
                // actions 21 to 24 pass 0 to 3 in that order.
                comprarItem(0);
            }
            else if (acao == 22)
            {
                //Comprar Garuda
                StartCoroutine(controladorSons.playSound(23));
                comprarItem(1);
            }
            else if (acao == 23)
            {
                //Comprar Impu
                StartCoroutine(controladorSons.playSound(23));
                comprarItem(2);
            }
            else if (acao == 24)
            {
                //Comprar Golden Bird
                StartCoroutine(controladorSons.playSound(23));
                comprarItem(3);
            }
            else if (acao == 25)
            {
                //Pular do GameOver Screen
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                controladorDisparaObjetos.saiuScoreScreen();
                iniciaShop();
            }
            else if (acao == 26)
            {
                //Pular do GameOver Screen p/ Options Menu
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                controladorDisparaObjetos.saiuScoreScreen();
                desabilitaHuds();
                // Same as 25, but also hides the gameplay HUDs before opening the shop.
                iniciaShop();
            }
            else if (acao == 27)
            {
                //Upgrade Phoenix
                StartCoroutine(controladorSons.playSound(23));
                // upgradeItem uses the same index order as comprarItem: 0 life, 1 Zapdos, 2
                // Garuda, 3 double points.
                upgradeItem(0);
            }
            else if (acao == 28)
            {
                //Upgrade Garuda
                StartCoroutine(controladorSons.playSound(23));
                upgradeItem(1);
            }
            else if (acao == 29)
            {
                //Upgrade Impu
                StartCoroutine(controladorSons.playSound(23));
                upgradeItem(2);
            }
            else if (acao == 30)
            {
                //Upgrade Golden Bird
                StartCoroutine(controladorSons.playSound(23));
                upgradeItem(3);
            }
            else if (acao == 31)
            {
                //Check popup loja
                StartCoroutine(controladorSons.playSound(22));
                StartCoroutine(controlaPopup(false, popupLoja));
            }
            else if (acao == 32)
            {
                //Null pra não fazer nada
            }
            else if (acao == 33)
            {
                //Tutorial diferenciado
                StartCoroutine(controladorSons.playSound(22));
                StartCoroutine(controlaPopup(false, popupTutorial));
            }
            else if (acao == 34)
            {
                //Vai musica do options menu
                StartCoroutine(controladorSons.voltarMusica());
                ultimaAcao = acao;
            }
            else if (acao == -1)
            {
                //Screenshot
                ultimaAcao = acao;
                // Captures asynchronously; bloqueada is released before the capture coroutine
                // finishes.
                StartCoroutine(captureSS());
            }
            else if (acao == 35)
            {
                //Vai pra pagina de select do modo
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                controladorDisparaObjetos.saiuScoreScreen();
                iniciaSelect();
            }
            else if (acao == 36)
            {
                //Button Modo 0
                StartCoroutine(controladorSons.playSound(19));
                clickSelectMode0Button();
                // alteraModo redraws the mode buttons and the high-score or completed labels for
                // the new mode.
                alteraModo();
            }
            else if (acao == 37)
            {
                //Button Modo 1
                StartCoroutine(controladorSons.playSound(19));
                clickSelectMode1Button();
                alteraModo();
            }
            else if (acao == 38)
            {
                //Aba personagens da loja
                StartCoroutine(controladorSons.playSound(22));
                iniciaAbaChar();
            }
            else if (acao == 39)
            {
                //Vai pra loja da tela select mode
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                iniciaShop();
            }
            else if (acao == 40)
            {
                //Aba moedas da loja
                StartCoroutine(controladorSons.playSound(22));
                iniciaAbaMoeda();
            }
            else if (acao == 41)
            {
                //Compra bloco 1
                comprarMoedas(0);
            }
            else if (acao == 42)
            {
                //Compra bloco 2
                comprarMoedas(1);
            }
            else if (acao == 43)
            {
                //Compra bloco 3
                comprarMoedas(2);
            }
            else if (acao == 44)
            {
                //Compra bloco 4
                comprarMoedas(3);
            }
            else if (acao == 45)
            {
                //Botão créditos do main menu
                StartCoroutine(controladorSons.playSound(19));
                ultimaAcao = acao;
                iniciaCreditos();
            }
            else if (acao == 46)
            {
                //face obvifen
                Application.OpenURL("https://www.facebook.com/obvifenstudios");
            }
            else if (acao == 47)
            {
                //twitter obvifen
                Application.OpenURL("https://twitter.com/obvifenstudio");
            }
            else if (acao == 48)
            {
                //obvifen
                Application.OpenURL("http://www.url.com");
            }
            else if (acao == 49)
            {
                //Info do phoenix
                StartCoroutine(controladorSons.playSound(22));
                // The item info popup is shared: each info action swaps its image material and
                // rewrites its text before opening it.
                popupItem.transform.Find("imagem").gameObject.renderer.material = matPhoenix;
                TextMesh texto = popupItem.transform.Find("texto").gameObject.GetComponent("TextMesh") as TextMesh;
                // The localised text is a format string with four slots, filled with an opening
                // and closing colour tag and an opening and closing bold-colour tag.
                texto.text = string.Format(controladorIdioma.popupPhoenix, "<color=yellow>", "</color>", "<b><color=yellow>", "</color></b>");
                StartCoroutine(controlaPopup(true, popupItem));
            }
            else if (acao == 50)
            {
                //Tapar popupItem
                Time.timeScale = 1 * controladorAcoes.velocidadeBoost;
                StartCoroutine(controladorSons.playSound(22));
                StartCoroutine(controlaPopup(false, popupItem));
            }
            else if (acao == 51)
            {
                //Info do impu
                StartCoroutine(controladorSons.playSound(22));
                popupItem.transform.Find("imagem").gameObject.renderer.material = matImpu;
                TextMesh texto = popupItem.transform.Find("texto").gameObject.GetComponent("TextMesh") as TextMesh;
                texto.text = string.Format(controladorIdioma.popupImpu, "<color=yellow>", "</color>", "<b><color=yellow>", "</color></b>");
                StartCoroutine(controlaPopup(true, popupItem));
            }
            else if (acao == 52)
            {
                //Info do garuda
                StartCoroutine(controladorSons.playSound(22));
                popupItem.transform.Find("imagem").gameObject.renderer.material = matGaruda;
                TextMesh texto = popupItem.transform.Find("texto").gameObject.GetComponent("TextMesh") as TextMesh;
                texto.text = string.Format(controladorIdioma.popupGaruda, "<color=yellow>", "</color>", "<b><color=yellow>", "</color></b>");
                StartCoroutine(controlaPopup(true, popupItem));
            }
            else if (acao == 53)
            {
                //Info do goldenBird
                StartCoroutine(controladorSons.playSound(22));
                popupItem.transform.Find("imagem").gameObject.renderer.material = matGolden;
                TextMesh texto = popupItem.transform.Find("texto").gameObject.GetComponent("TextMesh") as TextMesh;
                texto.text = string.Format(controladorIdioma.popupGoldenBird, "<color=yellow>", "</color>", "<b><color=yellow>", "</color></b>");
                StartCoroutine(controlaPopup(true, popupItem));
            }
            else if (acao == 54)
            {
                //Info do boost
                StartCoroutine(controladorSons.playSound(22));
                StartCoroutine(controlaPopup(true, popupBoost));
            }
            else if (acao == 55)
            {
                //Tapar popupBoost
                Time.timeScale = 1 * controladorAcoes.velocidadeBoost;
                StartCoroutine(controladorSons.playSound(22));
                StartCoroutine(controlaPopup(false, popupBoost));
            }
            else if (acao == 56)
            {
                //botão comprar select (personagem)
                StartCoroutine(controladorSons.playSound(23));
                // The same button buys the locked hero or, once unlocked, selects it.
                if (saveSystem.hayateLiberado == 0)
                    comprarChar(0);
                else
                    selecionarChar(1);
            }
            else if (acao == 57)
            {
                //botão selecionar select (personagem)
                StartCoroutine(controladorSons.playSound(23));
                selecionarChar(0);
            }
            else if (acao == 58)
            {
                //Aba musicas da loja
                StartCoroutine(controladorSons.playSound(22));
                // The music tab only switches tabs; habilitaPagina has nothing to animate for it.
                habilitaAba(aba_Musicas);
            }
            // Released only when the whole dispatch, including awaited coroutines, has finished;
            // the save covers every action, even ones that changed nothing.
            bloqueada = false;
            saveGame();
		}
	}

	/// <summary>
	/// Swaps the scenery first in every case. Choosing a different hero while the last action was
	/// not 0, 25 or 39 only records selecionadoInGame and shows the tutorial popup;
	/// saveSystem.heroiSelected stays as it was. Otherwise the choice is committed to the save, to
	/// parametros.dificuldade and to the hero's mesh and materials. Example: from the shop
	/// (ultimaAcao 2) with hero 0 saved, picking 1 shows the popup; the next start (action 0) calls
	/// this again with 1 and commits it.
	/// </summary>
	public virtual void selecionarChar(int charN) {
		controlaCenario.trocarCenarioPersonagem();
		if(ultimaAcao != 25 && saveSystem.heroiSelected != charN && ultimaAcao != 0 && ultimaAcao != 39) {
			StartCoroutine(controlaPopup(true, popupTutorial));
			selecionadoInGame = charN;
		}
		else {
			saveSystem.heroiSelected = charN;
			selecionadoInGame = charN;
			parametros.dificuldade = charN;
			// Two material slots: slot 0 gets the hero's own material and slot 1 keeps whatever
			// the renderer already has there.
			Material[] m = new Material[2];

            if (charN == 0)
            {
                //Tomoe
                botaoTomoe.material = matBotaoOn;
                textoBotaoTomoe.text = controladorIdioma.selected;
                botaoHayate.material = matBotaoOff;
                // The second hero's button reads "select" once unlocked and "unlock" while still
                // locked.
                if(saveSystem.hayateLiberado == 1)
                textoBotaoHayate.text = controladorIdioma.selecti;
                else
                textoBotaoHayate.text = controladorIdioma.unlock;
                meshHero.sharedMesh = meshTomoe;
	            m[0] = matTomoe;
                m[1] = meshHero.materials[1];
                meshHero.materials = m;
				foreach(GameObject o in objetosTomoe)
					o.SetActive(true);
            }
            else if (charN == 1)
            {
                //Hayate
                botaoHayate.material = matBotaoOn;
                textoBotaoHayate.text = controladorIdioma.selected;
                botaoTomoe.material = matBotaoOff;
                textoBotaoTomoe.text = controladorIdioma.selecti;
                meshHero.sharedMesh = meshHayate;
                m[0] = matHayate;
                m[1] = meshHero.materials[1];
                meshHero.materials = m;
				foreach(GameObject o in objetosTomoe)
					o.SetActive(false);
				foreach(GameObject o in precoHayate)
					o.SetActive(false);
            }
            else if (charN == 2)
            {
                //TEAM?
            }
            else if (charN == 3)
            {
                //UFU?
            }
		
			// Hands the new material set to ControladorAcoes as the one to restore after effects.
			controladorAcoes.setMaterialOriginal(m);
		}
	}

	/// <summary>
	/// Starts a store purchase for coin pack 0 to 3; any other value starts nothing. The save below
	/// runs immediately, before the store has answered, so it stores the balance as it was.
	/// </summary>
	public virtual void comprarMoedas(int bloco) {
		if (bloco == 0)
        {
            Unibiller.initiatePurchase("com.obvifen.breakfree.1coins");
        }
        else if (bloco == 1)
        {
            Unibiller.initiatePurchase("com.obvifen.breakfree.2coins");
        }
        else if (bloco == 2)
        {
            Unibiller.initiatePurchase("com.obvifen.breakfree.3coins");
        }
        else if (bloco == 3)
        {
            Unibiller.initiatePurchase("com.obvifen.breakfree.4coins");
        }
        saveSystem.saveGame();
    }

	/// <summary>
	/// The quit HUD is activated first so that the scaling popup is visible.
	/// </summary>
	public virtual void abreQuitGame() {
		hudQuitGame.SetActive(true);
		StartCoroutine(controlaPopup(true, popupQuit));
	}

	public virtual void cancelaQuitGame() {
		StartCoroutine(controlaPopup(false, popupQuit));
	}

	public virtual void quitGame() {
		// Application.Quit has no effect inside the editor.
		Application.Quit();
	}

	/// <summary>
	/// Records standard mode (0) in the save and highlights its button; alteraModo, called right
	/// after by the dispatcher, refreshes the rest of the select screen.
	/// </summary>
	public virtual void clickSelectMode0Button() {
		saveSystem.modoSelected = 0;
		botaoStandard.renderer.material = matBotaoOn;
		botaoSurvival.renderer.material = matBotaoOff;
	}
	
	public virtual void clickSelectMode1Button() {
		saveSystem.modoSelected = 1;
		botaoStandard.renderer.material = matBotaoOff;
		botaoSurvival.renderer.material = matBotaoOn;
	}

	/// <summary>
	/// Toggles the tutorial only when the options screen was reached through action 10 or the music
	/// return 34; from anywhere else the tutorial popup opens instead. The choice is stored in
	/// PlayerPrefs under jogarTutorial, and switching it on also writes 0 to tutorialDrone.
	/// </summary>
	public virtual void clickTutorialButtonOptions() {
		if(ultimaAcao == 10 || ultimaAcao == 34) {
			if(tutorialOn)
				hudTutorial.renderer.material = materialTutorialOff;
			else
				hudTutorial.renderer.material = materialTutorialOn;
			tutorialOn = !tutorialOn;
            if (tutorialOn)
            {
                PlayerPrefs.SetInt("jogarTutorial", 1);
                PlayerPrefs.SetInt("tutorialDrone", 0);
            }
            else
                PlayerPrefs.SetInt("jogarTutorial", 0);
		}
		else
			StartCoroutine(controlaPopup(true, popupTutorial));
	}

	
	/// <summary>
	/// Flips the music flag, persists it in the save and either stops or resumes the music through
	/// the sound controller.
	/// </summary>
	public virtual void clickMusicButtonOptions() {
		if(musicOn) {
			musicOn = !musicOn;
			saveSystem.musicOn = musicOn;
			hudMusic.renderer.material = materialMusicOff;
			StartCoroutine(controladorSons.pararMusica());
		}
		else {
			musicOn = !musicOn;
			saveSystem.musicOn = musicOn;
			hudMusic.renderer.material = materialMusicOn;
			StartCoroutine(controladorSons.voltarMusica());
		}
	}
	
	/// <summary>
	/// Only flips the sound flag, its button material and the saved value; the sound controller is
	/// not called here.
	/// </summary>
	public virtual void clickSoundButtonOptions() {
		if(soundOn) 
			hudSound.renderer.material = materialSoundOff;
		else 
			hudSound.renderer.material = materialSoundOn;
		soundOn = !soundOn;
		saveSystem.soundOn = soundOn;
	}

	/// <summary>
	/// Rescales gameplay GUITextures relative to a 480-pixel-wide (buttons) or 600-pixel-high
	/// (barriers) layout, multiplied by coeficiente. The arithmetic is integer and truncates: at
	/// width 800 and coeficiente 1, a kick button gets posX = -32*800/480 = -53 and size 65*800/480
	/// = 108. Textures whose names match none of the patterns keep their inset.
	/// </summary>
	private void recalculaHUDS(int coeficiente) {
        foreach (GUITexture gt in huds)
        {
            float posX, sizeX, sizeY, posY;
            if (gt.name.Contains("kick") || gt.name.Contains("punch") || gt.name.Contains("pause"))
            {
                posX = - 32 * Screen.width * coeficiente / 480;
                sizeX = 65 * Screen.width * coeficiente / 480;
                // Buttons are square and centred: the same value is used for x and y offset and
                // for width and height.
                gt.pixelInset = new Rect(posX, posX, sizeX, sizeX);
            }
            else if (gt.name.Contains("Item"))
            {
                posX = -23 * Screen.width * coeficiente / 480;
                sizeX = 40 * Screen.width * coeficiente / 480;
                gt.pixelInset = new Rect(posX, posX, sizeX, sizeX);
            }
            else
            {
                sizeY = 610 * Screen.height * coeficiente / 600;
                posY = -307 * Screen.height * coeficiente / 600;
                // Barriers keep their x offset; their width is 16% of the scaled screen width, and
                // the left one uses a negative width.
                if (gt.name.Equals("BarreiraDireita"))
                {
                    gt.pixelInset = new Rect(gt.pixelInset.x, posY, Screen.width * coeficiente * 0.16f, sizeY);
                }
                else if (gt.name.Equals("BarreiraEsquerda"))
                    gt.pixelInset = new Rect(gt.pixelInset.x, posY, -Screen.width * coeficiente * 0.16f, sizeY);
            }
        }
    }
	
	/// <summary>
	/// Saves a PNG at twice the screen resolution. HUD insets are enlarged to match, the main
	/// camera renders into a temporary RenderTexture that is read back and encoded, and the insets
	/// are set back to scale 1. The end-of-frame waits let each state change take effect before the
	/// next step.
	/// </summary>
	public virtual IEnumerator captureSS() {
        Debug.Log("ENTROUUUUU");
        int coeficiente = 2;
        recalculaHUDS(coeficiente);
        yield return new WaitForEndOfFrame();
		// The RenderTexture has a 24-bit depth buffer at the enlarged size.
		RenderTexture rt = new RenderTexture(Screen.width * coeficiente, Screen.height * coeficiente, 24);
		camMain.camera.targetTexture = rt;
        yield return new WaitForEndOfFrame();
        Texture2D screenShot = new Texture2D( Screen.width * coeficiente, Screen.height * coeficiente, TextureFormat.RGB24, false);
        camMain.camera.Render();
        yield return new WaitForEndOfFrame();
        // ReadPixels copies from whatever RenderTexture is active, so rt must be made active
        // first.
        RenderTexture.active = rt;
        yield return new WaitForEndOfFrame();
        screenShot.ReadPixels(new Rect(0, 0, Screen.width * coeficiente, Screen.height * coeficiente), 0, 0);        
        // The camera and active target are cleared before rt is destroyed so neither points at a
        // released texture.
        camMain.camera.targetTexture = null;
        RenderTexture.active = null; 
        Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);
        yield return new WaitForEndOfFrame();
        // Files go to the app's persistent data folder as Screenshot0.png, Screenshot1.png and so
        // on.
        string filename = Application.persistentDataPath + "/Screenshot" + counterSS + ".png";
        Debug.Log("antes de salvar " + Application.persistentDataPath);
        System.IO.File.WriteAllBytes(filename, bytes);
        Debug.Log("depois de salvar");
        recalculaHUDS(1);
        counterSS++;
    }
	
	/// <summary>
	/// Intro played before each new run. The double-size hero walks along -z at 6 units per scaled
	/// second from the menu spot; z thresholds trigger the punch, sounds, the sign explosion and
	/// slow motion. Time then runs at 1.2 while the camera trails the hero, two camera-adjust
	/// coroutines run in parallel, and at the end time returns to the boost speed and the mask
	/// fades out. iniciaJogo waits for all of this before setting up gameplay.
	/// </summary>
	public virtual IEnumerator abrePlacas() {
		//trocar musica
		StartCoroutine(controladorSons.tocaMusica(30));
		GameObject heroMesh = GameObject.FindWithTag("heroMesh");
		// The rim colour is saved so the white highlight set below can be undone at 1133.
		Color rimColorOriginal = heroMesh.renderer.material.GetColor("_RimColor");
		heroMesh.renderer.material.SetColor("_RimColor", Color.white);

		luzHero.active = true;
		hero.transform.position = new Vector3(-0.5660155f, -31.00541f, 6.733496f);
		float posZ = hero.transform.position.z;
		hero.transform.localScale = new Vector3(2, 2, 2);
		hero.transform.rotation = Quaternion.Euler(0, 180, 0);
		

		StartCoroutine(controladorSons.playSound(28));
		// Footstep speed for the menu walk is tuned with each time-scale change.
		controladorSons.atualizaVelocidadePassosMenu(0.7f);
		while(hero.transform.position.z >= 4.980786f) {
			posZ -= Time.deltaTime * 6;
			hero.transform.position = new Vector3(-0.5660155f, -31.00541f, posZ);
			yield return null;
		}
		hero.animation.CrossFade("PunchRight2");
		StartCoroutine(controladorSons.playSound(12));

		while(hero.transform.position.z >= 3) {
			posZ -= Time.deltaTime * 6;
			hero.transform.position = new Vector3(-0.5660155f, -31.00541f, posZ);
			yield return null;
		}
		StartCoroutine(controladorSons.playSound(12));
		StartCoroutine(controladorSons.playSound(0));
		
		while(hero.transform.position.z >= 2) {
			posZ -= Time.deltaTime * 6;
			hero.transform.position = new Vector3(-0.5660155f, -31.00541f, posZ);
			yield return null;
		}
		
		// Swaps the intact sign for its exploding copy; fechaPlacas swaps them back when returning
		// to the main menu.
		placaMain.active = false;
		placaMainExplosion.SetActive(true);
		placaMainExplosion.animation.Play();
		subHudsMainMenu.SetActive(false);


		while(hero.transform.position.z >= 1.6f) {
			posZ -= Time.deltaTime * 6;
			hero.transform.position = new Vector3(-0.5660155f, -31.00541f, posZ);
			yield return null;
		}

		particulaImpacto.emit = true;
		particulaImpacto2.Play();
		controladorSons.atualizaVelocidadePassosMenu(0.5f);
		// Slow motion for the impact: the 2 units to z -0.4 take about 1.67 real seconds.
		Time.timeScale = 0.2f;

		while(hero.transform.position.z >= -0.4f) {
			posZ -= Time.deltaTime * 6;
			hero.transform.position = new Vector3(-0.5660155f, -31.00541f, posZ);
			yield return null;
		}

		particulaImpacto.emit = false;
		particulaImpacto2.Stop();
		placaMainExplosion.SetActive(false);

		Time.timeScale = 1.2f;
		controladorSons.atualizaVelocidadePassosMenu(0.75f);
		alpha = 0;
		float countCam = 0;
		while(hero.transform.position.z >= -23) {
			posZ -= Time.deltaTime * 6;
			hero.transform.position = new Vector3(-0.5660155f, -31.00541f, posZ);
            // The camera follows the hero 3 units behind on z and keeps its x and y.
            camMain.camera.transform.position = new Vector3(camMain.camera.transform.position.x, camMain.camera.transform.position.y, posZ - 3);
			yield return null;
		}

		// Both adjust coroutines stop after 2 scaled seconds; the next walk covers about 18 units
		// at 6 per second, roughly 3 seconds, so they have finished before iniciaJogo snaps the
		// camera.
		StartCoroutine(ajustaCameraInicioJogoPos());
		StartCoroutine(ajustaCameraInicioJogoRotacao());

		heroMesh.renderer.material.SetColor("_RimColor", rimColorOriginal);
		float posCamZ = camMain.camera.transform.position.z;
		while(hero.transform.position.z >= -41.06871f) {
			posZ -= Time.deltaTime * 6;
			posCamZ -= Time.deltaTime * 6;
			countCam += Time.deltaTime * 0.2f;

			hero.transform.position = new Vector3(-0.5660155f, -31.00541f, posZ);
            camMain.camera.transform.position = new Vector3(camMain.camera.transform.position.x, camMain.camera.transform.position.y, posCamZ);
			// The lerp factor grows by 0.2 per scaled second and is applied to the current
			// position after the z step, so the camera eases toward the fixed point while still
			// moving with the hero.
			camMain.camera.transform.position = Vector3.Lerp(camMain.camera.transform.position, new Vector3(-9.73493f, -28.29859f, -44), countCam);
			yield return null;
		}

		// Restores time to the hero's boost factor, whatever the value was before the intro.
		Time.timeScale = 1 * controladorAcoes.velocidadeBoost;	
		controladorSons.stopSound(28);
		
		// The fade starts from alpha 1 and drops by 1.3 per second, so the mask clears in about
		// 0.77 s.
		alpha = 1;
		StartCoroutine(controlaMascara(false));
	}

	/// <summary>
	/// Eases each Euler angle toward (0, 90, 0) by deltaTime*2 per frame. That approach only
	/// converges, so countSaida caps the loop at 2 scaled seconds. Each angle is lerped on its own,
	/// without wrapping through 360.
	/// </summary>
	public virtual IEnumerator ajustaCameraInicioJogoRotacao() {
        float countSaida = 0;
        Vector3 rotacao = new Vector3(0, 90, 0);
        while (camMain.camera.transform.rotation.eulerAngles != rotacao && countSaida < 2)
        {
            camMain.camera.transform.rotation = Quaternion.Euler(new Vector3(
                                    Mathf.Lerp(camMain.camera.transform.rotation.eulerAngles.x, rotacao.x, Time.deltaTime * 2),
                                    Mathf.Lerp(camMain.camera.transform.rotation.eulerAngles.y, rotacao.y, Time.deltaTime * 2),
                                    Mathf.Lerp(camMain.camera.transform.rotation.eulerAngles.z, rotacao.z, Time.deltaTime * 2)));
            countSaida += Time.deltaTime;
            yield return null;
        }
	}
	
	/// <summary>
	/// Same capped easing as the rotation coroutine, for position; it stops at exact equality or
	/// after 2 scaled seconds.
	/// </summary>
	public virtual IEnumerator ajustaCameraInicioJogoPos() {
        float countSaida = 0;
        Vector3 pos = new Vector3(-9.385847f, -28.32215f, -21.62355f);
        while (camMain.camera.transform.position != pos && countSaida < 2)
        {
            camMain.camera.transform.position = new Vector3(
                                                Mathf.Lerp(camMain.camera.transform.position.x, pos.x, Time.deltaTime * 2),
                                                Mathf.Lerp(camMain.camera.transform.position.y, pos.y, Time.deltaTime * 2),
                                                Mathf.Lerp(camMain.camera.transform.position.z, pos.z, Time.deltaTime * 2));
            countSaida += Time.deltaTime; 
            yield return null;
        }
	}
	
	/// <summary>
	/// Restores the intact main sign and its sub-HUDs that abrePlacas replaced.
	/// </summary>
	public virtual void fechaPlacas() {
		placaMain.active = true;
		placaMainExplosion.SetActive(false);
		subHudsMainMenu.SetActive(true);
	}
	
	/// <summary>
	/// Pauses gameplay, shows the menu camera at the options position and syncs the three toggle
	/// buttons with stored settings. Time.timeScale is set to 1 so menu animations driven by
	/// deltaTime still run. When the jogarTutorial key is missing the tutorial counts as on.
	/// </summary>
	public virtual void iniciaOptionsMenu() {
		
		shopOn = true;
		StartCoroutine(controladorAcoes.pausarAnimacoes(true));
		Time.timeScale = 1;
		hudMoedasAdicionadas.transform.localPosition = Vector3.zero;
        controladorAcoes.pararParedes();
		controladorDisparaObjetos.stopAll = true;
		controladorAcoes.estaMorto = true;
        cameraMenu.SetActive(true);
		camMain.active = false;
        cameraAtiva = cameraMenu.camera;
        cameraMenu.transform.position = posCameraOptions;
        cameraMenu.transform.rotation = Quaternion.Euler(Vector3.zero);
		musicOn = saveSystem.musicOn;
		soundOn = saveSystem.soundOn;
		tutorialOn = PlayerPrefs.HasKey("jogarTutorial") ? PlayerPrefs.GetInt("jogarTutorial") == 1 : true;
		if(!tutorialOn) 
			hudTutorial.renderer.material = materialTutorialOff;
		else
			hudTutorial.renderer.material = materialTutorialOn;
		
		
		if(!musicOn) 
			hudMusic.renderer.material = materialMusicOff;
		else
			hudMusic.renderer.material = materialMusicOn;
		
		if(!soundOn) 
			hudSound.renderer.material = materialSoundOff;
		else
			hudSound.renderer.material = materialSoundOn;
	}

	/// <summary>
	/// Like the options screen but on the separate credits camera; Time.timeScale is left as it is.
	/// Any later action hides camCreditos again at the start of executaAcao.
	/// </summary>
	public virtual void iniciaCreditos() {
		shopOn = true;
		StartCoroutine(controladorAcoes.pausarAnimacoes(true));
		controladorAcoes.pararParedes();
		controladorDisparaObjetos.stopAll = true;
		controladorAcoes.estaMorto = true;
		camCreditos.SetActive(true);
		camMain.active = false;
        cameraAtiva = camCreditos.camera;
        camCreditos.transform.position = posCameraCreditos;
        camCreditos.transform.rotation = Quaternion.Euler(Vector3.zero);
	}

	/// <summary>
	/// Slides the side menu 1.8 units left to open or back to offsetSidemenu.x to close, at 2.2
	/// units per second of smoothed delta time (about 0.82 s), then snaps to the exact end so
	/// overshoot is removed. Each direction sets the arrow's fixed local angle and position.
	/// </summary>
	public virtual IEnumerator iniciaSideMenu() {
		float pos = sidemenu.transform.position.x;
		if(abrirSideMenu) {
			StartCoroutine(controladorSons.playSound(17));
			while(sidemenu.transform.position.x > offsetSidemenu.x - 1.8f) {
				pos += -2.2f * Time.smoothDeltaTime;
				sidemenu.transform.position = new Vector3(pos, sidemenu.transform.position.y, sidemenu.transform.position.z);
				yield return null;
			}
			sidemenu.transform.position = new Vector3(offsetSidemenu.x - 1.8f, sidemenu.transform.position.y, sidemenu.transform.position.z);
			Vector3 vec = new Vector3(0, 0, 0);
			arrowSidemenu.localEulerAngles = vec;
			arrowSidemenu.localPosition = new Vector3(0.8825026f, 0, 0);
			abrirSideMenu = false;
		}
		else {
			StartCoroutine(controladorSons.playSound(18));
			while(sidemenu.transform.position.x < offsetSidemenu.x) {
				pos += 2.2f * Time.smoothDeltaTime;
				sidemenu.transform.position = new Vector3(pos, sidemenu.transform.position.y, sidemenu.transform.position.z);
				yield return null;
			}
			sidemenu.transform.position = new Vector3(offsetSidemenu.x, sidemenu.transform.position.y, sidemenu.transform.position.z);
			Vector3 vec = new Vector3(0, 0, 180);
			arrowSidemenu.localEulerAngles = vec;
			arrowSidemenu.localPosition = new Vector3(1.126046f, 0, 0);
			abrirSideMenu = true;
		}
	}

	/// <summary>
	/// Fades the mask's tint alpha up at 1.6 per second or down at 1.3 per second, using the shared
	/// static alpha. Each loop also checks aparecerMask, so a newer call in the other direction
	/// ends an older loop. The colour is written before each step, so the last value written can
	/// stay slightly above 0 or below 1; reiniciaJogo writes 0 afterwards to end exactly clear.
	/// </summary>
	public virtual IEnumerator controlaMascara(bool aparecer) {
		aparecerMask = aparecer;
		if(aparecerMask) {
			while(alpha <= 1 && aparecerMask) {
				mask.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, alpha));
				alpha += 1.6f * Time.deltaTime;
				yield return null;
			}
		}
		else {
			while(alpha >= 0 && !aparecerMask) {
				mask.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, alpha));
				alpha -= 1.3f * Time.deltaTime;
				yield return null;
			}
		}
	}

	public virtual void saveGame() {
		saveSystem.saveGame();
	}

	/// <summary>
	/// Counterpart of desabilitaHuds. In the tutorial it re-enables huds[10] plus exactly what
	/// desabilitaHuds recorded. Outside it, with the drone on only the sword, tap, item and pause
	/// buttons come back; otherwise every HUD texture does. Calling it in the tutorial before any
	/// desabilitaHuds shows only huds[10], since the arrays from Start hold nulls.
	/// </summary>
	public virtual void habilitaHuds() {
		if(controladorTutorial.jogandoTutorial) {
			huds[10].enabled = true;
			foreach(GUITexture gt in hudsParaHabilitar) {
				if(gt != null)
					gt.enabled = true;
			}
			foreach(GUIText gt in itensTextoParaHabilitar) {
				if(gt != null)
					gt.enabled = true;
			}
			foreach(GameObject go in textosTutorialParaHabilitar) {
				if(go != null)
					go.gameObject.SetActive(true);
			}
		}
		else {
			// The drone test is per texture: with droneOn false every texture passes.
			foreach(GUITexture gt in huds) 
				if(!controladorDisparaObjetos.droneOn || gt.name.Equals("swordButton") || gt.name.Equals("tapButton") || gt.name.Contains("Item") || 
				   gt.name.Equals("pauseButton"))
					gt.enabled = true;
			foreach(GUIText gt in itensTexto)
				gt.enabled = true;
			hudsCamera.SetActive(true);
		}
	}

	/// <summary>
	/// In the tutorial, records only the HUD textures, texts and tutorial children that are
	/// currently visible, packed from index 0, so habilitaHuds restores the tutorial's exact state.
	/// huds[10] is turned off before the scan so it is never recorded; habilitaHuds turns it back
	/// on by itself. Outside the tutorial everything is hidden, with no record kept.
	/// </summary>
	public virtual void desabilitaHuds() {
		if(controladorTutorial.jogandoTutorial) {
			int cont = 0;
			huds[10].enabled = false;
			// Reallocated on each call so entries from an earlier snapshot are cleared.
			hudsParaHabilitar = new GUITexture[huds.Length];
			itensTextoParaHabilitar = new GUIText[itensTexto.Length];
			textosTutorialParaHabilitar = new GameObject[textosTutorial.transform.childCount];
			foreach(GUITexture gt in huds) {
				if(gt.enabled) {
					gt.enabled = false;
					hudsParaHabilitar[cont] = gt;
					cont++;
				}
			}
			cont = 0;
			foreach(GUIText gt in itensTexto) {
				if(gt.enabled) {
					gt.enabled = false;
					itensTextoParaHabilitar[cont] = gt;
					cont++;
				}
			}
			cont = 0;
			foreach(Transform t in textosTutorial.transform) {
				if(t.gameObject.active) {
					t.gameObject.SetActive(false);
					textosTutorialParaHabilitar[cont] = t.gameObject;
					cont++;
				}
			}
		}
		else {
			foreach(GUITexture gt in huds)
				gt.enabled = false;
			foreach(GUIText gt in itensTexto)
				gt.enabled = false;
			hudsCamera.SetActive(false);
		}
	}

	/// <summary>
	/// Writes the argument straight to enabled for huds 6 to 24, skipping 10, so passing true shows
	/// them. The two counter texts follow only when bonus or boost is at level 5 or higher or in
	/// use.
	/// </summary>
	public virtual void desabilitaHudsJogo(bool desabilitar) {
		for(int i = 6; i < 25; i++)
			if(i != 10) 
				huds[i].enabled = desabilitar;
		if(controladorAcoes.nivelBonus >= 5 || controladorAcoes.usandoBonus)
			textHuds[0].SetActive(desabilitar);
        if(controladorAcoes.nivelBoost >= 5 || controladorAcoes.usandoBoost)
			textHuds[1].SetActive(desabilitar);
	}

	/// <summary>
	/// Restarts without the intro. The mask is set fully opaque at once and the reset happens
	/// behind it after one second (scaled time). The mask then fades out and is forced to 0.
	/// </summary>
	public virtual IEnumerator reiniciaJogo() {
		StartCoroutine(controladorSons.tocaMusica(30));
		mask.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 1));
		yield return new WaitForSeconds(1);
		controladorAcoes.resetControllers();
		luzHero.active = false;
		hero.transform.position = new Vector3(-1.759758f, -0.2186108f, -5.425896f);
		hero.transform.localScale = new Vector3(1, 1, 1);
		hero.transform.rotation = Quaternion.Euler(0, 90, 0);
		// The Garuda collider is off during play and switched back on by iniciaMainMenu.
		garudaObj.enabled = false;
        camMain.camera.transform.rotation = Quaternion.identity;
        camMain.camera.transform.position = posCameraJogo;
		hudsCamera.SetActive(true);
		hudsSHop.SetActive(false);
		controladorAcoes.estaMorto = false;
		habilitaHuds();
		controladorDisparaObjetos.stopAll = false;
		// Walls go back to their start positions and the checkpoint gets back the velocity saved
		// by pararParedes.
		voltaParedes();
		StartCoroutine(controladorTutorial.ativaTutorial());
		yield return StartCoroutine(controlaMascara(false));
		mask.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0));
	}

	/// <summary>
	/// Plays the intro, then puts hero, camera and HUDs in play position and restarts the spawner
	/// and tutorial.
	/// </summary>
	public virtual IEnumerator iniciaJogo() {
		yield return StartCoroutine(abrePlacas());
		controladorAcoes.resetControllers();
		aparecerMask = false;
		luzHero.active = false;
		// With aparecerMask false and alpha below 0, the fade-out started at the end of abrePlacas
		// exits on its next check, and the tint is forced to 0 below.
		alpha = -1;
		hero.transform.position = new Vector3(-1.759758f, -0.2186108f, -5.425896f);
		hero.transform.localScale = new Vector3(1, 1, 1);
		hero.transform.rotation = Quaternion.Euler(0, 90, 0);
		garudaObj.enabled = false;
        camMain.camera.transform.position = posCameraJogo;
        camMain.camera.transform.rotation = Quaternion.identity;
		hudsCamera.SetActive(true);
		hudsSHop.SetActive(false);
		controladorAcoes.estaMorto = false;
		habilitaHuds();
		controladorDisparaObjetos.stopAll = false;
		voltaParedes();
		StartCoroutine(controladorTutorial.ativaTutorial());
		aparecerMask = false;
		mask.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0));
	}

	/// <summary>
	/// Returns from pause. With the drone on the camera goes to a fixed drone view; otherwise to
	/// the play position. The spawner restarts only when both the tutorial setting and the drone
	/// are off; a missing jogarTutorial key counts as on.
	/// </summary>
	public virtual void resumeJogo() {
		if(controladorDisparaObjetos.droneOn)
            camMain.camera.transform.position = new Vector3(1.3f, 1, -10);
		else
            camMain.camera.transform.position = posCameraJogo;
        camMain.camera.transform.rotation = Quaternion.identity;
		tutorialOn = PlayerPrefs.HasKey("jogarTutorial") ? PlayerPrefs.GetInt("jogarTutorial") == 1 : true;
		if(!tutorialOn && !controladorDisparaObjetos.droneOn)
			controladorDisparaObjetos.stopAll = false;
		else
			controladorDisparaObjetos.stopAll = true;
		controladorAcoes.estaMorto = false;
	}
	
	/// <summary>
	/// Returns the scene to its main-menu state: drone and tutorial stopped, menu music, sign
	/// restored, walls halted, Garuda collider on and every gameplay HUD hidden.
	/// </summary>
	public virtual void iniciaMainMenu() {
		controladorAcoes.estaMorto = true;
		controladorDisparaObjetos.pararDrone();
		controladorTutorial.pararTutorial();
		StartCoroutine(controladorSons.tocaMusica(29));
		fechaPlacas();
		pararParedes();
		controladorAcoes.resetControllers();
		garudaObj.enabled = true;
		camMain.camera.transform.rotation = Quaternion.identity;
        camMain.camera.transform.position = posCameraMainMenu;		
		controladorDisparaObjetos.stopAll = true;
		hudsCamera.SetActive(false);
		hudsSHop.SetActive(false);
		controladorAcoes.estaMorto = true;
		foreach(GUITexture gt in huds)
			gt.enabled = false;
		foreach(GUIText gt in itensTexto)
			gt.enabled = false;
	}

	//Inicio da loja

	void nextPage() {
		paginaAtual++;
		// page2 is activated before it is animated, because the enter animation moves and scales
		// it from zero.
		page2.SetActive(true);
		if(paginaAtual == 1) {
			if(abaAtual != aba_Personagem) {
				next.renderer.material = materialSetaOff;
				previous.renderer.material = materialSetaOn;
				animarPagina(page1, false, true);
				animarPagina(page2, true, false);
			}
			else {
				next.renderer.material = materialSetaOff;
				previous.renderer.material = materialSetaOn;
				animarPagina(page1, false, true);
				animarPagina(page2, true, false);
			}
		}
	}

	/// <summary>
	/// Moves back to page 0: page1 enters from the right, page2 exits to the left, and next becomes
	/// available again while previous goes off.
	/// </summary>
	void previousPage() {
		paginaAtual--;
		if(paginaAtual == 0) {
			if(abaAtual != aba_Personagem) {
				next.renderer.material = materialSetaOn;
				previous.renderer.material = materialSetaOff;
				animarPagina(page1, true, true);
				animarPagina(page2, false, false);
			}
			else {
				next.renderer.material = materialSetaOn;
				previous.renderer.material = materialSetaOff;
				animarPagina(page1, true, true);
				animarPagina(page2, false, false);
			}
		}
		if(paginaAtual == 1) {
			next.renderer.material = materialSetaOn;
			animarPagina(page2, true, true);
		}
	}

	/// <summary>
	/// Resets every tab button to its off material and hides every tab's content, so habilitaAba
	/// can show just one.
	/// </summary>
	void hideAbas() {
		hudAbaChar.renderer.material = matAbaCharOff;
		hudAbaItem.renderer.material = matAbaItemOff;
		hudAbaUpgrade.renderer.material = matAbaUpgradeOff;
		hudAbaMusica.renderer.material = matAbaMusicaOff;
		hudAbaMoedas.renderer.material = matAbaMoedaOff;
		abaChar.SetActive(false);
		abaItem.SetActive(false);
		abaUpgrade.SetActive(false);
		abaMusica.SetActive(false);
		abaMoedas.SetActive(false);
	}

	/// <summary>
	/// Shows one shop tab and resets the page to 0. An id outside 0 to 4 still updates abaAtual and
	/// paginaAtual but leaves the visible tabs as they were.
	/// </summary>
	void habilitaAba(int aba) {
		abaAtual = aba;
		paginaAtual = 0;
		//Arruma os botões
		if(aba == aba_Personagem) {
			hideAbas();
			hudAbaChar.renderer.material = matAbaCharOn;
			abaChar.SetActive(true);
		}
		else if(aba == aba_Item) {
			hideAbas();
			hudAbaItem.renderer.material = matAbaItemOn;
			abaItem.SetActive(true);
		}
		else if(aba == aba_Upgrade) {
			hideAbas();
			hudAbaUpgrade.renderer.material = matAbaUpgradeOn;
			abaUpgrade.SetActive(true);
		}
		else if(aba == aba_Musicas) {
			hideAbas();
			hudAbaMusica.renderer.material = matAbaMusicaOn;
			abaMusica.SetActive(true);
		}
		else if(aba == aba_Moedas) {
			hideAbas();
			hudAbaMoedas.renderer.material = matAbaMoedaOn;
			abaMoedas.SetActive(true);
		}
	}
	
	/// <summary>
	/// Slides a page along local x between the off-screen points ±1.1 and the resting x -0.2331 at
	/// 4 units per second; the sign of coeficiente gives the direction. From ±1.1 to rest is 0.867
	/// units, about 0.22 s. Entering snaps to the exact resting x at the end; leaving stops as soon
	/// as the page passes ±1.1.
	/// </summary>
	IEnumerator moverPagina(GameObject pagina, int coeficiente, bool surgir) {
		float posX = 0;
		if(surgir) {
			if(coeficiente > 0) {
				posX = -1.1f;
				while(pagina.transform.localPosition.x < -0.2331f) {
					pagina.transform.localPosition = new Vector3(posX, pagina.transform.localPosition.y, pagina.transform.localPosition.z);
					posX += Time.deltaTime * 4 * coeficiente;
					yield return null;
				}
			}
			else {
				posX = 1.1f;
				while(pagina.transform.localPosition.x > -0.2331f) {
					pagina.transform.localPosition = new Vector3(posX, pagina.transform.localPosition.y, pagina.transform.localPosition.z);
					posX += Time.deltaTime * 4 * coeficiente;
					yield return null;
				}
			}
			pagina.transform.localPosition = new Vector3(-0.2331f, pagina.transform.localPosition.y, pagina.transform.localPosition.z);
		}
		else {
			if(coeficiente < 0) {
				posX = -0.2331f;
				while(pagina.transform.localPosition.x > -1.1f) {
					pagina.transform.localPosition = new Vector3(posX, pagina.transform.localPosition.y, pagina.transform.localPosition.z);
					posX += Time.deltaTime * 4 * coeficiente;
					yield return null;
				}
			}
			else {
				posX = -0.2331f;
				while(pagina.transform.localPosition.x < 1.1f) {
					pagina.transform.localPosition = new Vector3(posX, pagina.transform.localPosition.y, pagina.transform.localPosition.z);
					posX += Time.deltaTime * 4 * coeficiente;
					yield return null;
				}
			}
		}
	}
	
	/// <summary>
	/// Scales a page between zero and its display scale, with a lerp factor growing 3 per second
	/// (about 0.33 s). Lerp clamps the factor at 1, so the exact end scale is reached and the
	/// equality test ends the loop.
	/// </summary>
	IEnumerator escalarPagina(GameObject pagina, bool surgir) {
		float count = 0;
		if(surgir) {
			while(pagina.transform.localScale != new Vector3(0.2347178f, 1.062817f, 1.062817f)) {
				pagina.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(0.2347178f, 1.062817f, 1.062817f), count);
				count += Time.deltaTime * 3;
				yield return null;
			}
		}
		else {
			while(pagina.transform.localScale != Vector3.zero) {
				pagina.transform.localScale = Vector3.Lerp(new Vector3(0.2347178f, 1.062817f, 1.062817f), Vector3.zero, count);
				count += Time.deltaTime * 3;
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Sets a page's start transform and runs the slide and scale together. An entering page with
	/// direita false comes from the left (-1.1); with true it comes from the right (+1.1). A
	/// leaving page always starts at rest and full scale, and exits right when direita is true,
	/// left otherwise.
	/// </summary>
	void animarPagina(GameObject pagina, bool surgir, bool direita) {
		float posX = 0;
		
		if(surgir) {
			if(!direita) {
				posX = -1.1f;
				pagina.transform.localPosition = new Vector3(posX, pagina.transform.localPosition.y, pagina.transform.localPosition.z);
				pagina.transform.localScale = Vector3.zero;
				StartCoroutine(moverPagina(pagina, 1, true));
				StartCoroutine(escalarPagina(pagina, true));
			}
			else {
				posX = 1.1f;
				pagina.transform.localPosition = new Vector3(posX, pagina.transform.localPosition.y, pagina.transform.localPosition.z);
				pagina.transform.localScale = Vector3.zero;
				StartCoroutine(moverPagina(pagina, -1, true));
				StartCoroutine(escalarPagina(pagina, true));
			}
		}
		else {
			if(direita) {
				posX = -0.2331f;
				pagina.transform.localPosition = new Vector3(posX, pagina.transform.localPosition.y, pagina.transform.localPosition.z);
				pagina.transform.localScale = new Vector3(0.2347178f, 1.062817f, 1.062817f);
				StartCoroutine(moverPagina(pagina, 1, false));
				StartCoroutine(escalarPagina(pagina, false));
			}
			else {
				posX = -0.2331f;
				pagina.transform.localPosition = new Vector3(posX, pagina.transform.localPosition.y, pagina.transform.localPosition.z);
				pagina.transform.localScale = new Vector3(0.2347178f, 1.062817f, 1.062817f);
				StartCoroutine(moverPagina(pagina, -1, false));
				StartCoroutine(escalarPagina(pagina, false));
			}	
		}
	}

	/// <summary>
	/// Opening animation for a tab's pages: page1 enters from the left and page2 collapses toward
	/// the left. The music tab animates nothing and the coins tab has only page1.
	/// </summary>
	void habilitaPagina(int aba) {
		if(aba == aba_Personagem) {
			animarPagina(page1, true, false);
			animarPagina(page2, false, false);
		}
		else if(aba == aba_Item) {
			animarPagina(page1, true, false);
			animarPagina(page2, false, false);
		}
		else if(aba == aba_Upgrade) {
			animarPagina(page1, true, false);
			animarPagina(page2, false, false);
		}
		else if(aba == aba_Musicas) {}
		else if(aba == aba_Moedas) {
			animarPagina(page1, true, false);
		}
	}

	/// <summary>
	/// Turns the old tab's arrows back on before switching, since their references are replaced.
	/// habilitaAba must run before the lookups because GameObject.Find only finds active objects.
	/// The new tab opens on page 0, so previous starts off.
	/// </summary>
	public virtual void iniciaAbaItem() {
		//Arruma os botões
		if(previous != null) {
			previous.renderer.material = materialSetaOn;
			next.renderer.material = materialSetaOn;
		}
		habilitaAba(aba_Item);
		next = GameObject.Find("tabIten/next");
		previous = GameObject.Find("tabIten/previous");
		page1 = GameObject.Find("tabIten/page1");
		page2 = GameObject.Find("tabIten/page2");
		habilitaPagina(aba_Item);
		
		previous.renderer.material = materialSetaOff;
	}

	/// <summary>
	/// Same setup as the item tab, then refreshes the hero labels and reapplies the saved hero.
	/// That call passes the already-saved index, so selecionarChar commits it instead of opening
	/// the tutorial popup.
	/// </summary>
	public virtual void iniciaAbaChar() {
		//Arruma os botões
		if(previous != null) {
			previous.renderer.material = materialSetaOn;
			next.renderer.material = materialSetaOn;
		}
		habilitaAba(aba_Personagem);
		next = GameObject.Find("tabChar/next");
		previous = GameObject.Find("tabChar/previous");
		page1 = GameObject.Find("tabChar/page1");
		page2 = GameObject.Find("tabChar/page2");
		habilitaPagina(aba_Personagem);
		
		previous.renderer.material = materialSetaOff;
		atualizaHerois();
		selecionarChar(saveSystem.heroiSelected);
	}

	/// <summary>
	/// The coins tab has one page and no arrows, so next and previous keep pointing at the previous
	/// tab's objects.
	/// </summary>
	public virtual void iniciaAbaMoeda() {
		habilitaAba(aba_Moedas);
		page1 = GameObject.Find("tabMoedas/page1");
		habilitaPagina(aba_Moedas);
	}

	/// <summary>
	/// Sets the hero buttons' labels from the save: the first hero always reads Select, the second
	/// only once unlocked (its price objects are hidden too), and the saved hero reads Selected.
	/// The labels here are literal English, not localised.
	/// </summary>
	void atualizaHerois() {
		TextMesh t = GameObject.Find("tabChar/page1/Comprar").GetComponent("TextMesh") as TextMesh;
		TextMesh t2 = GameObject.Find("tabChar/page2/Comprar").GetComponent("TextMesh") as TextMesh;
		t.text = "Select";
		if(saveSystem.hayateLiberado == 1) {
			t2.text = "Select";
			foreach(GameObject go in precoHayate)
				go.SetActive(false);
		}
		if(saveSystem.heroiSelected == 0)
			t.text = "Selected";
		else if(saveSystem.heroiSelected == 1)
			t2.text = "Selected";
	}

	public virtual void iniciaAbaUpgrade() {
		//Arruma os botões
		if(previous != null) {
			previous.renderer.material = materialSetaOn;
			next.renderer.material = materialSetaOn;
		}
		habilitaAba(aba_Upgrade);
		next = GameObject.Find("tabUpgrade/next");
		previous = GameObject.Find("tabUpgrade/previous");
		page1 = GameObject.Find("tabUpgrade/page1");
		page2 = GameObject.Find("tabUpgrade/page2");
		habilitaPagina(aba_Upgrade);
		
		previous.renderer.material = materialSetaOff;
	}

    /// <summary>
    /// Read by other components to learn which camera is rendering the current screen.
    /// </summary>
    public virtual Camera getCameraAtiva()
    {
		return cameraAtiva;
	}

    public virtual void setCameraAtiva(Camera cameraAtiva)
    {
		this.cameraAtiva = cameraAtiva;
	}
	
	/// <summary>
	/// Opens the shop on the menu camera with gameplay paused and Time.timeScale at 1 so animations
	/// run. Labels are refreshed from the save first. The Item tab opens by default.
	/// </summary>
	public virtual void iniciaShop() {
		shopOn = true;
		StartCoroutine(controladorAcoes.pausarAnimacoes(true));
		Time.timeScale = 1;
        controladorAcoes.pararParedes();
		verificaUpgradeHUDS();
		verificaItensHUDS();
		hudMoedasAdicionadas.transform.localPosition = Vector3.zero;
		cameraMenu.SetActive(true);
		camMain.active = false;
        cameraAtiva = cameraMenu.camera;
        cameraMenu.transform.position = posCameraShop;
        cameraMenu.transform.rotation = Quaternion.identity;
		controladorDisparaObjetos.stopAll = true;
		hudsCamera.SetActive(false);
		hudsSHop.SetActive(true);
		controladorAcoes.estaMorto = true;
		// Uses the tutorialOn field as last set by the options screen or resumeJogo, not
		// PlayerPrefs directly.
		if(!tutorialOn)
			desabilitaHuds();
		iniciaAbaItem();
	}

	/// <summary>
	/// Shows only the model at index heroiSelected (the array needs an entry for every hero index
	/// in use) and writes the hero name and the difficulty label for heroes 0 and 1.
	/// </summary>
	void alteraHeroi() {
		foreach(GameObject go in heroiModeloSelect)
			go.SetActive(false);
		heroiModeloSelect[saveSystem.heroiSelected].SetActive(true);
        if (saveSystem.heroiSelected == 0)
        {
            heroiSelect.text = "Tomoe";
			dificuldadeSelect.text = controladorIdioma.easy;
        }
        else if (saveSystem.heroiSelected == 1)
        {
            heroiSelect.text = "Hayate";
			dificuldadeSelect.text = controladorIdioma.medium;
        }
        else if (saveSystem.heroiSelected == 2)
        {
            //team
        }
        else if (saveSystem.heroiSelected == 3)
        {
            //UFU?
        }
	}

	/// <summary>
	/// Same pause and camera switch as the shop, placed at the select position, then fills in the
	/// hero and mode panels.
	/// </summary>
	public virtual void iniciaSelect() {
		shopOn = true;
		StartCoroutine(controladorAcoes.pausarAnimacoes(true));
		Time.timeScale = 1;
		controladorAcoes.pararParedes();
		verificaUpgradeHUDS();
		verificaItensHUDS();
		hudMoedasAdicionadas.transform.localPosition = Vector3.zero;
		cameraMenu.SetActive(true);
		camMain.active = false;
		cameraAtiva = cameraMenu.camera;
		cameraMenu.transform.position = posCameraSelect;
		cameraMenu.transform.rotation = Quaternion.identity;
		controladorDisparaObjetos.stopAll = true;
		hudsCamera.SetActive(false);
		hudsSHop.SetActive(true);
		controladorAcoes.estaMorto = true;
		alteraHeroi();
		alteraModo();
	}
	
	/// <summary>
	/// Hides all mode-dependent labels, then shows the completed badge (standard, when the selected
	/// hero has finished) or the high score (survival). It also tells the scenery controller to
	/// switch its wall grid to the mode. Any other mode value leaves the labels hidden and the
	/// buttons unchanged.
	/// </summary>
	void alteraModo() {
		levelCompletedSelect.SetActive(false);
		highScoreTextoSelect.SetActive(false);
		highScoreValorSelect.gameObject.SetActive(false);
		if(saveSystem.modoSelected == 0) {
			if((saveSystem.heroiSelected == 0 && saveSystem.zerouTomoe == 1) || (saveSystem.heroiSelected == 1 && saveSystem.zerouHayate == 1))
				levelCompletedSelect.SetActive(true);
			botaoStandard.renderer.material = matBotaoOn;
			botaoSurvival.renderer.material = matBotaoOff;
		}
		else if(saveSystem.modoSelected == 1) {
			highScoreTextoSelect.SetActive(true);
			highScoreValorSelect.gameObject.SetActive(true);
			if(saveSystem.heroiSelected == 0)
				highScoreValorSelect.text = saveSystem.highScoreTomoe + "m";
			else if(saveSystem.heroiSelected == 1)
				highScoreValorSelect.text = saveSystem.highScoreHayate + "m";
			botaoStandard.renderer.material = matBotaoOff;
			botaoSurvival.renderer.material = matBotaoOn;
		}
		controlaCenario.trocarParedesGrid(saveSystem.modoSelected);
	}
	
	/// <summary>
	/// Writes the coin balance, the level description for each item (saved levels 0 to 3 map to the
	/// level1 to level4 texts; other values leave the label as it was) and the four stock counts.
	/// </summary>
	public virtual void verificaItensHUDS() {
		moedasGoldLoja.text = saveSystem.moedas + "";
		//phoenix
		if(saveSystem.levelLife == 0)
			textoLevelPhoenix.text = controladorIdioma.level1Phoenix;
		else if(saveSystem.levelLife == 1)
			textoLevelPhoenix.text = controladorIdioma.level2Phoenix;
		else if(saveSystem.levelLife == 2)
			textoLevelPhoenix.text = controladorIdioma.level3Phoenix;
        else if (saveSystem.levelLife == 3)
            textoLevelPhoenix.text = controladorIdioma.level4Phoenix;
            //impu
        if(saveSystem.levelZapdos == 0)
            textoLevelImpu.text = controladorIdioma.level1Impu;
        else if(saveSystem.levelZapdos == 1)
            textoLevelImpu.text = controladorIdioma.level2Impu;
        else if(saveSystem.levelZapdos == 2)
            textoLevelImpu.text = controladorIdioma.level3Impu;
        else if(saveSystem.levelZapdos == 3)
            textoLevelImpu.text = controladorIdioma.level4Impu;
            //garuda
        if(saveSystem.levelGaruda == 0)
            textoLevelGaruda.text = controladorIdioma.level1Garuda;
        else if(saveSystem.levelGaruda == 1)
            textoLevelGaruda.text = controladorIdioma.level2Garuda;
        else if(saveSystem.levelGaruda == 2)
            textoLevelGaruda.text = controladorIdioma.level3Garuda;
        else if(saveSystem.levelGaruda == 3)
            textoLevelGaruda.text = controladorIdioma.level4Garuda;
		//gold bird
        if(saveSystem.levelDoublePoints == 0)
			textoLevelGoldenbird.text = controladorIdioma.level1GoldenBird;
		else if(saveSystem.levelDoublePoints == 1)
			textoLevelGoldenbird.text = controladorIdioma.level2GoldenBird;
		else if(saveSystem.levelDoublePoints == 2)
			textoLevelGoldenbird.text = controladorIdioma.level3GoldenBird;
		else if(saveSystem.levelDoublePoints == 3)
			textoLevelGoldenbird.text = controladorIdioma.level4GoldenBird;

		qtdeItensLoja[0].text = "" + saveSystem.quantidadeLife;
		qtdeItensLoja[1].text = "" + saveSystem.quantidadeZapdos;
		qtdeItensLoja[2].text = "" + saveSystem.quantidadeGaruda;
		qtdeItensLoja[3].text = "" + saveSystem.quantidadeDoublePoints;
	}
	
	/// <summary>
	/// Computes each upgrade price from the current level and writes it to a label; upgradeItem
	/// later parses that same label, so it is the price source. Examples: life at level 0 costs
	/// round(6000 + 2000*0.7²) = 6980, at level 1 11780; Garuda and double points at level 0 cost
	/// 4000 + 2000*0.5² = 4500, at level 1 8500. At level 3 the price is blanked and the upgrade
	/// row (the text's parent) destroyed.
	/// </summary>
	public virtual void verificaUpgradeHUDS() {
		moedasGoldLoja.text = saveSystem.moedas + "";
        precoUpgradePhoenix.text = "" + Mathf.RoundToInt(6000 + 2000 * Mathf.Pow(saveSystem.levelLife + 0.7f, 2));
        precoUpgradeImpu.text = "" + Mathf.RoundToInt(6500 + 2200 * Mathf.Pow(saveSystem.levelZapdos + 0.7f, 2));
        precoUpgradeGaruda.text = "" + Mathf.RoundToInt(4000 + 2000 * Mathf.Pow(saveSystem.levelGaruda + 0.5f, 2));
        precoUpgradeGoldenbird.text = "" + Mathf.RoundToInt(4000 + 2000 * Mathf.Pow(saveSystem.levelDoublePoints + 0.5f, 2));
        // After the row is destroyed Unity reports the reference as null, so later calls take the
        // else branch and keep the price blank.
        if(textoUpgradePhoenix != null) {
			if(saveSystem.levelLife == 0) 
				textoUpgradePhoenix.text = controladorIdioma.up2Phoenix;
            else if (saveSystem.levelLife == 1)
				textoUpgradePhoenix.text = controladorIdioma.up3Phoenix;
            else if (saveSystem.levelLife == 2)
				textoUpgradePhoenix.text = controladorIdioma.up4Phoenix;
			else if(saveSystem.levelLife == 3) {
				precoUpgradePhoenix.text = "";
                Destroy(textoUpgradePhoenix.gameObject.transform.parent.gameObject);
			}
		}
		else
			precoUpgradePhoenix.text = "";
		if (textoUpgradeImpu != null)
        {
            if (saveSystem.levelZapdos == 0)
                textoUpgradeImpu.text = " 10s.";
            else if (saveSystem.levelZapdos == 1)
                textoUpgradeImpu.text = " 15s.";
            else if (saveSystem.levelZapdos == 2)
                textoUpgradeImpu.text = " 20s.";
            else if (saveSystem.levelZapdos == 3)
            {
                precoUpgradeImpu.text = "";
                Destroy(textoUpgradeImpu.gameObject.transform.parent.gameObject);
            }
        }
		else
			precoUpgradeImpu.text = "";
		if(textoUpgradeGaruda != null) {
			if(saveSystem.levelGaruda == 0) 
				textoUpgradeGaruda.text = controladorIdioma.up2Garuda;
            else if (saveSystem.levelGaruda == 1)
				textoUpgradeGaruda.text = controladorIdioma.up3Garuda;
            else if (saveSystem.levelGaruda == 2)
				textoUpgradeGaruda.text = controladorIdioma.up4Garuda;
			else if(saveSystem.levelGaruda == 3) {
				precoUpgradeGaruda.text = "";
                Destroy(textoUpgradeGaruda.gameObject.transform.parent.gameObject);
			}
		}
		else
			precoUpgradeGaruda.text = "";
		if (textoUpgradeGoldenbird != null)
        {
            if (saveSystem.levelDoublePoints == 0)
                textoUpgradeGoldenbird.text = " 20s.";
            else if (saveSystem.levelDoublePoints == 1)
                textoUpgradeGoldenbird.text = " 30s.";
            else if (saveSystem.levelDoublePoints == 2)
                textoUpgradeGoldenbird.text = " 40s.";
            else if (saveSystem.levelDoublePoints == 3)
            {
                precoUpgradeGoldenbird.text = "";
                Destroy(textoUpgradeGoldenbird.gameObject.transform.parent.gameObject);
            }
        }
		else
			precoUpgradeGoldenbird.text = "";
		// Enables one block per owned level; blocks are never disabled here, which holds as long
		// as levels only go up.
		int i;
		for(i = 0; i<saveSystem.levelLife; i++)
			upgradeBlockPhoenix[i].enabled = true;
		
		for(i = 0; i<saveSystem.levelZapdos; i++)
			upgradeBlockImpu[i].enabled = true;
		
		for(i = 0; i<saveSystem.levelGaruda; i++)
			upgradeBlockGaruda[i].enabled = true;
		
		for(i = 0; i<saveSystem.levelDoublePoints; i++)
			upgradeBlockGoldenbird[i].enabled = true;
	}

	/// <summary>
	/// Grows a popup from zero to its size (0.31, 0.24, 0.041) or shrinks it back, with the lerp
	/// factor rising 3 per second (about 0.33 s). Steps wait for fixed updates. Closing always
	/// starts from full size, so closing an already closed popup briefly shows it shrinking.
	/// </summary>
	public virtual IEnumerator controlaPopup(bool abrir, GameObject popup) {
		float count = 0;
		if(abrir) {
			popup.transform.localScale = Vector3.zero;
			while(popup.transform.localScale.x < 0.31f || popup.transform.localScale.y < 0.24f || popup.transform.localScale.z < 0.041f) {
				popup.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(0.31f, 0.24f, 0.041f), count);
				count += Time.deltaTime * 3;
				yield return new WaitForFixedUpdate();
			}
		}
		else {
			popup.transform.localScale = new Vector3(0.31f, 0.24f, 0.041f);
			while(popup.transform.localScale.x > 0 || popup.transform.localScale.y > 0 || popup.transform.localScale.z > 0) {
				popup.transform.localScale = Vector3.Lerp(new Vector3(0.31f, 0.24f, 0.041f), Vector3.zero, count);
				count += Time.deltaTime * 3;
				yield return new WaitForFixedUpdate();
			}
		}
	}
	
	/// <summary>
	/// Index 0 unlocks the second hero for 3000 coins and selects it; for example 3200 coins leaves
	/// 200. Indices 1 to 3 add stock at the same prices as comprarItem. With too few coins nothing
	/// changes and the out-of-coins popup opens. Labels are refreshed and the game saved in every
	/// case.
	/// </summary>
	public virtual void comprarChar(int item) {
        if (item == 0)
        {
            if (saveSystem.moedas >= 3000)
            {
                saveSystem.hayateLiberado = 1;
                saveSystem.moedas = saveSystem.moedas - 3000;
                // ultimaAcao is 56 here and the hero changes, so selecionarChar opens the tutorial
                // popup and only sets selecionadoInGame; the purchase itself is already saved.
                selecionarChar(1);
                GoogleAnalyticsHelper.logEvent("loja", "Comprou: Hayate", saveSystem.moedas);
            }
            else
                StartCoroutine(controlaPopup(true, popupLoja));
        }
        else if (item == 1)
        {
            if (saveSystem.moedas >= 800)
            {
                saveSystem.quantidadeZapdos = saveSystem.quantidadeZapdos + 1;
                saveSystem.moedas = saveSystem.moedas - 800;
                GoogleAnalyticsHelper.logEvent("loja", "Comprou: Impu", saveSystem.moedas);
            }
            else
                StartCoroutine(controlaPopup(true, popupLoja));
        }
        else if (item == 2)
        {
            if (saveSystem.moedas >= 350)
            {
                saveSystem.quantidadeGaruda = saveSystem.quantidadeGaruda + 1;
                saveSystem.moedas = saveSystem.moedas - 350;
                GoogleAnalyticsHelper.logEvent("loja", "Comprou: Garuda", saveSystem.moedas);
            }
            else
                StartCoroutine(controlaPopup(true, popupLoja));
        }
        else if (item == 3)
        {
            if (saveSystem.moedas >= 100)
            {
                saveSystem.quantidadeDoublePoints = saveSystem.quantidadeDoublePoints + 1;
                saveSystem.moedas = saveSystem.moedas - 100;
                GoogleAnalyticsHelper.logEvent("loja", "Comprou: Golden Bird", saveSystem.moedas);
            }
            else
                StartCoroutine(controlaPopup(true, popupLoja));
        }

        verificaItensHUDS();
		controladorAcoes.verificaItensHUDS();
		saveSystem.saveGame();
	}

	/// <summary>
	/// Buys one unit of stock: index 0 life 500, 1 Zapdos 800, 2 Garuda 350, 3 double points 100
	/// coins. With too few coins nothing changes and the out-of-coins popup opens. Both the shop
	/// labels and the in-game item labels are refreshed and the game saved in every case.
	/// </summary>
	public virtual void comprarItem(int item) {
		if(item == 0) {
            if (saveSystem.moedas >= 500)
            {
                saveSystem.quantidadeLife = saveSystem.quantidadeLife + 1;
                saveSystem.moedas = saveSystem.moedas - 500;
                GoogleAnalyticsHelper.logEvent("loja", "Comprou: Phoenix", saveSystem.moedas);
            }
			else
				StartCoroutine(controlaPopup(true, popupLoja));
		}
		else if(item == 1) {
            if (saveSystem.moedas >= 800)
            {
                saveSystem.quantidadeZapdos = saveSystem.quantidadeZapdos + 1;
                saveSystem.moedas = saveSystem.moedas - 800;
                GoogleAnalyticsHelper.logEvent("loja", "Comprou: Impu", saveSystem.moedas);
            }
			else
				StartCoroutine(controlaPopup(true, popupLoja));
		}
		else if(item == 2) {
            if (saveSystem.moedas >= 350)
            {
				saveSystem.quantidadeGaruda = saveSystem.quantidadeGaruda + 1;
                saveSystem.moedas = saveSystem.moedas - 350;
                GoogleAnalyticsHelper.logEvent("loja", "Comprou: Garuda", saveSystem.moedas);
            }
			else
				StartCoroutine(controlaPopup(true, popupLoja));
		}
		else if(item == 3) {
            if (saveSystem.moedas >= 100)
            {
				saveSystem.quantidadeDoublePoints = saveSystem.quantidadeDoublePoints + 1;
                saveSystem.moedas = saveSystem.moedas - 100;
                GoogleAnalyticsHelper.logEvent("loja", "Comprou: Golden Bird", saveSystem.moedas);
            }
			else
				StartCoroutine(controlaPopup(true, popupLoja));
		}
		verificaItensHUDS();
		controladorAcoes.verificaItensHUDS();
		saveSystem.saveGame();
	}
	
	/// <summary>
	/// Raises one item's level, capped at 3, charging the price shown in its label. The level check
	/// comes first, so the label is never parsed once blanked at level 3. Example: 10000 coins and
	/// life at level 0 pay 6980, leaving 3020, and the refresh then shows 11780 for the next level.
	/// </summary>
	public virtual void upgradeItem(int item) {
		if(item == 0 && saveSystem.levelLife < 3) {
            if (saveSystem.moedas >= int.Parse(precoUpgradePhoenix.text))
            {
				saveSystem.levelLife = saveSystem.levelLife + 1;
                saveSystem.moedas = saveSystem.moedas - int.Parse(precoUpgradePhoenix.text);
                GoogleAnalyticsHelper.logEvent("loja", "Upgrade: Phoenix " + saveSystem.levelLife, saveSystem.moedas);
            }
			else
				StartCoroutine(controlaPopup(true, popupLoja));
		}
		else if(item == 1 && saveSystem.levelZapdos < 3) {
            if (saveSystem.moedas >= int.Parse(precoUpgradeImpu.text))
            {
				saveSystem.levelZapdos = saveSystem.levelZapdos + 1;
                saveSystem.moedas = saveSystem.moedas - int.Parse(precoUpgradeImpu.text);
                GoogleAnalyticsHelper.logEvent("loja", "Upgrade: Impu " + saveSystem.levelZapdos, saveSystem.moedas);
            }
			else
				StartCoroutine(controlaPopup(true, popupLoja));
		}
		else if(item == 2 && saveSystem.levelGaruda < 3) {
            if (saveSystem.moedas >= int.Parse(precoUpgradeGaruda.text))
            {
				saveSystem.levelGaruda = saveSystem.levelGaruda + 1;
                saveSystem.moedas = saveSystem.moedas - int.Parse(precoUpgradeGaruda.text);
                GoogleAnalyticsHelper.logEvent("loja", "Upgrade: Garuda " + saveSystem.levelGaruda, saveSystem.moedas);
            }
			else
				StartCoroutine(controlaPopup(true, popupLoja));
		}
		else if(item == 3 && saveSystem.levelDoublePoints < 3) {
            if (saveSystem.moedas >= int.Parse(precoUpgradeGoldenbird.text))
            {
				saveSystem.levelDoublePoints = saveSystem.levelDoublePoints + 1;
                saveSystem.moedas = saveSystem.moedas - int.Parse(precoUpgradeGoldenbird.text);
                GoogleAnalyticsHelper.logEvent("loja", "Upgrade: Golden Bird " + saveSystem.levelDoublePoints, saveSystem.moedas);
            }
			else
				StartCoroutine(controlaPopup(true, popupLoja));
		}
		// The upgrade labels are refreshed first so the new price and blocks appear, then the
		// stock labels, then the in-game labels.
		verificaUpgradeHUDS();
		verificaItensHUDS();
		controladorAcoes.verificaItensHUDS();
		saveSystem.saveGame();
	}
	
	/// <summary>
	/// Restarts the scenery speed, moves every non-checkpoint wall back to (-20, 40, 0) and gives
	/// the checkpoint back the velocity saved by pararParedes. If pararParedes never ran, the
	/// checkpoint gets zero velocity.
	/// </summary>
	public virtual void voltaParedes() {
		controlaCenario.resetVelocidade();
		foreach(GameObject go in paredes) {
			if(!go.name.Contains("checkpoint"))
				go.transform.position = new Vector3(-20, 40, 0);
			else
				go.rigidbody.velocity = this.velCheckpoint;
		}
	}

	/// <summary>
	/// Stops every wall and the floor. For walls whose name contains "checkpoint" the velocity is
	/// saved first so voltaParedes can restore it; with several such walls the last one's velocity
	/// is kept.
	/// </summary>
	public virtual void pararParedes() {
		foreach(GameObject go in paredes) {
			if(!go.name.Contains("checkpoint"))
				go.rigidbody.velocity = Vector3.zero;
			else {
				this.velCheckpoint = go.rigidbody.velocity;
				go.rigidbody.velocity = Vector3.zero;
			}
		}
		controlaCenario.setVelocidadeChao(0);
	}
}
