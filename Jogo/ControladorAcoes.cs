/*
 * Turns touch and keyboard input into the hero's attacks, jumps, rolls, sprint taps and item uses,
 * and decides what happens when an attack's trigger collider meets a wall or a drone. An attack
 * turns on colliderAcao for a short window and sets isLeftSide and a hand or leg center.
 * OnTriggerEnter then either breaks the wall, paying coins and feeding the boost bars and the
 * bonus streak bars, or calls killHero. killHero freezes the scene and ends in one of three ways:
 * a mode-dependent reset, a checkpoint revive when a Phoenix is armed, or the survival ending.
 * countSameAction is the cooldown shared by all inputs: FixedUpdate raises it, and every action
 * lowers it. Awake must find the named scene controllers before Start or any other method uses
 * them.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Public fields are scene references set in the inspector. The private controller references are
/// filled in Awake by looking up GameObjects by name or tag.
/// </summary>
[System.Serializable]
public class ControladorAcoes : MonoBehaviour
{

    /// <summary>
    /// These buttons are hit-tested against the first touch in CharacterControlTap. A button must
    /// also be enabled, and for boost, bonus, run and sword its GameObject must be active too.
    /// </summary>
    public GUITexture punchRButton;
    public GUITexture punchLButton;
    public GUITexture kickRButton;
    public GUITexture kickLButton;
    public GUITexture rollButton;
    public GUITexture jumpButton;
    public GUITexture swordButton;
    public GUITexture runButton;
    public GUITexture boostButton;
    public GUITexture bonusButton;
    /// <summary>
    /// Bar textures that controlaBonus gives to each bonus-streak bar, red or blue by the color of
    /// the wall hit.
    /// </summary>
    public Texture2D barraVermelha;
    public Texture2D barraAzul;
    /// <summary>
    /// HUD textures shown in the item slots while an item runs: goldenUsando in slot 3 for
    /// DoubleCoin, impuUsando in slot 1 for Zapdos, garudaUsando in slot 2 for Garuda. itemControl
    /// puts hudsAtivadas back when each item ends.
    /// </summary>
    public Texture2D goldenUsando;
    public Texture2D impuUsando;
    public Texture2D garudaUsando;
    public float minimumTimeUntilMove = 0.25f;
    public GameObject animacaoDestruir;
    /// <summary>
    /// When true, animacaoHeroi swaps any requested attack for a random special move, and
    /// desabilitaColliderAcao keeps the attack collider on for 2 s instead of 0.7 s.
    /// </summary>
    public bool animCheckpoint = false;
    /// <summary>
    /// Set by giveDoubts. While true, punches and kicks play the Doubt clips and wait 0.5 s before
    /// the hitbox turns on. FixedUpdate clears it after 6 s.
    /// </summary>
    public bool hasDoubts = false;
    /// <summary>
    /// Full-screen mask whose alpha FixedUpdate moves toward opaque or transparent according to
    /// fadeMask. killHero waits on that alpha during its reset fades.
    /// </summary>
    public GameObject maskReset;
    public ParticleEmitter particulaBoost;
    /// <summary>
    /// Item slots by index: 0 life (Phoenix), 1 Zapdos, 2 Garuda, 3 double points, matching the
    /// saveSystem counts shown in hudsItensQtde.
    /// </summary>
    public GUITexture[] hudsItens;
    public Texture[] hudsAtivadas;
    public Texture hudsDesativadas;
    public GUIText[] hudsItensQtde;
    public TextMesh hudMoedas;
    public TextMesh hudMoedasAdicionadas;
    public TextMesh hudMoedasAdicionadasExtra;
    public ParticleEmitter efeitoDoubleCoins;
    public GameObject efeitoPhoenix;
    public ParticleEmitter efeitoPhoenixRevive1;
    public ParticleEmitter efeitoPhoenixRevive2;
    public Light efeitoPhoenixReviveLuz;
    public GameObject efeitoPhoenixReviveGlow;
    public GameObject efeitoPhoenixReviveAnimation;
    public GameObject luzCheckpoint;
    public GameObject efeitoGaruda;
    public ParticleEmitter efeitoZapdos;
    public ParticleSystem zapdosShield;
    public GameObject efeitoZapdosBolt;
    public ParticleEmitter efeitoDoubts;
    public ParticleEmitter efeitoGarudaInicio;
    public Texture hudPhoenixOn;
    public ParticleEmitter efeitoDead1;
    public ParticleEmitter efeitoDead2;
    public ParticleEmitter efeitoDead3;
    /// <summary>
    /// Only indexes 0 and 1 are read. shatterHero alternates between them, and the Zapdos shield
    /// uses index 1. The Tomoe set is used when heroiSelected is 0 and the Hayate set when it is 1.
    /// </summary>
    public Texture[] texturaShatterTomoe;
    public Texture[] texturaShatterHayate;
    public Material materialShatter;
    public Material materialShield;
    /// <summary>
    /// Coin-burst emitters used in turn by atualizaMoedasAdicionadas. indiceCoinEffect picks the
    /// current one.
    /// </summary>
    public ParticleEmitter[] coinsEffect;
    /// <summary>
    /// While either habilitado flag is true, killHero returns without doing anything.
    /// invencivelCheckpoint sets both flags together.
    /// </summary>
    public Garuda garudaFake1;
    public Garuda garudaFake2;
    public GameObject katana;
    public Material katanaMatOn;
    public Material katanaMatOff;
    public ParticleSystem swordOn;
    /// <summary>
    /// Multiplier applied to Time.timeScale. It is 1.3 during an active boost and 1 otherwise, and
    /// killHero uses it to restore time after its slow-motion.
    /// </summary>
    public float velocidadeBoost = 1.0f;
    public GameObject boostText;
    /// <summary>
    /// Five boost bars. controlaBoost lights them from index 0 upward, and boostMode turns them off
    /// from index 4 down.
    /// </summary>
    public GameObject[] niveisBoost;
    public GameObject bonusText;
    /// <summary>
    /// Five bonus-streak bars, filled in order by controlaBonus and emptied from index 4 down by
    /// bonusMode.
    /// </summary>
    public GameObject[] niveisBonus;
    public ParticleSystem particulaBonusRedHand;
    public ParticleSystem particulaBonusRedFoot;
    public ParticleSystem particulaBonusBlueHand;
    public ParticleSystem particulaBonusBlueFoot;
    public ParticleSystem particulaBonusStart;
    /// <summary>
    /// Coins earned since the last boost divided by 5 with integer division, so it can exceed 5. A
    /// value of 5 or more means a boost is ready.
    /// </summary>
    public int nivelBoost = 0;
    private float larguraBoostDefault = 0f;
    /// <summary>
    /// Color of the previous bonus hit. A default Color is all zeros and so equals Color.clear,
    /// which marks an empty streak.
    /// </summary>
    private Color corAnterior;
    private Color corAtual;
    public int nivelBonus = 0;
    private int indiceCoinEffect = 0;
    Vector3 posicaoEfeitoGaruda;
    private TrailRenderer trailEfeitoGaruda;
    /// <summary>
    /// True only between the start of an active boost or bonus and the run of the matching false
    /// cleanup. While true, new bars are not counted.
    /// </summary>
    public bool usandoBoost = false;
    public bool usandoBonus = false;
    /// <summary>
    /// 1 normally. Becomes 4 for the color whose streak reached five bars, and multiplies coins of
    /// that color while usandoBonus is true.
    /// </summary>
    public float bonusRed = 1;
    public float bonusBlue = 1;
    /// <summary>
    /// Minimum countSameAction before a new tap action is accepted. Attacks set the counter to 0.4,
    /// so the next attack waits 0.2 s of fixed steps.
    /// </summary>
    private float limiteAcao = 0.6f;
    private int[] fingerDown = new int[2];
    private Vector2[] fingerDownPosition = new Vector2[2];
    private int[] fingerDownFrame = new int[2];
    private float firstTouchTime;
    private Animation animCamera;
    static float counterMoedasAdicionadas = 0f;
    /// <summary>
    /// Centers for the attack collider. Only the y height differs, and OnTriggerEnter compares the
    /// current center with posColliderHand to tell a punch from a kick.
    /// </summary>
    private Vector3 posColliderHand;
    private Vector3 posColliderLeg;
    /// <summary>
    /// Trigger box on the hero. It is enabled only during an attack window, and OnTriggerEnter
    /// ignores walls and drones while it is off.
    /// </summary>
    private BoxCollider colliderAcao;
    private Parametros parametros;
    private SaveSystem saveSystem;
    private ControladorDisparaObstaculos controladorDisparaObjetos;
    private ControladorDistancia controladorDistancia;
    private ControlaFase controladorFase;
    private ControladorSons controladorSons;
    private int tipoParedeAtual;
    /// <summary>
    /// Side of the most recent attack. OnTriggerEnter breaks only walls of the matching side, or
    /// checkpoint and doubts walls.
    /// </summary>
    private bool isLeftSide;
    private float distanciaSwipeY = 0;
    private float distanciaSwipeX = 0;
    /// <summary>
    /// Drawn for every tap or key press. A value up to 0.5 picks the first clip variant, and above
    /// that the second.
    /// </summary>
    private float randomAction;
    /// <summary>
    /// 1 normally and 2 while the DoubleCoin item runs. It multiplies every coin award.
    /// </summary>
    private int coeficienteDoubleCoins = 1;
    /// <summary>
    /// Box collider on the object named "Garuda". The Garuda and Zapdos items and
    /// tiraParedesEburacos each enable it with their own size and center and disable it when done.
    /// usandoImpu reports whether it is on.
    /// </summary>
    private BoxCollider colisorGaruda;
    private ParticleEmitter efeitoPhoenixParticula;
    private Light efeitoPhoenixLight;
    /// <summary>
    /// The inspector value is replaced in Awake by a fraction of the screen height.
    /// </summary>
    public float swipeThresh = 20f;
    /// <summary>
    /// Seconds since the last action, raised every fixed step. Actions set it to a small value, or
    /// to -1 for Garuda, to impose a cooldown.
    /// </summary>
    private float countSameAction = 0f;
    /// <summary>
    /// Time spent with doubts. giveDoubts resets it, so a second doubts wall restarts the 6 s
    /// timer.
    /// </summary>
    private float countDoubt = 0f;
    /// <summary>
    /// Target state of the mask fade run in FixedUpdate: true fades in and false fades out.
    /// </summary>
    private bool fadeMask = false;
    /// <summary>
    /// Armed by the Phoenix item. killHero reads it to choose the revive path and clears it when
    /// the revive runs.
    /// </summary>
    private bool usarPhoenix = false;
    /// <summary>
    /// Set once numeroPhoenixUsadas reaches levelLife + 1. After that no more Phoenix can be armed
    /// this run, and the life slot shows as greyed out.
    /// </summary>
    private bool usouPhoenixPartida = false;
    private int numeroPhoenixUsadas = 0;
    /// <summary>
    /// Coins earned this run. The Boost copy is reset whenever a boost starts or is cleared, and
    /// controlaBoost derives nivelBoost from it.
    /// </summary>
    private int quantidadeMoedasPartida = 0;
    private int quantidadeMoedasPartidaBoost = 0;
    /// <summary>
    /// Velocities saved by pararParedes, in the same order as paredes. Checkpoint walls share the
    /// single ultimaVelParedeCheckpoint instead.
    /// </summary>
    private Vector3[] ultimaVelParede;
    private Vector3 ultimaVelParedeCheckpoint;
    /// <summary>
    /// Snapshot taken by salvarDadosUltimoCheckpoint when a checkpoint wall breaks.
    /// restauraDadosUltimoCheckpoint and the Phoenix revive read it back.
    /// </summary>
    private int ultimaFase = 0;
    private int ultimoCheckpoint = 0;
    private float ultimaDistancia = 0;
    private int ultimoContadorParedes = 0;
    private float accelerometerUpdateInterval = 1.0f / 60.0f;
    private float lowPassKernelWidthInSeconds = 1.0f;
    private float shakeDetectionThreshold = 1.5f;
    private float lowPassFilterFactor;
    /// <summary>
    /// Timer shared by every running desabilitaColliderAcao. Each call resets it to zero, and every
    /// running loop adds to it each frame.
    /// </summary>
    static float countColliderAcao = 0f;
    private Vector3 lowPassValue = Vector3.zero;
    private Vector3 acceleration;
    private Vector3 deltaAcceleration;
    /// <summary>
    /// Toggled on each jump or roll so that the Jump and Jump2 clips alternate, and likewise Roll
    /// and Roll2. The copies play at 1.4 speed against 1.2.
    /// </summary>
    private bool animacaoJump1 = true;
    private bool animacaoRoll1 = true;
    private ControlaCenario controlaCenario;
    private Vector2 posInicioSwipe;
    private ParticleEmitter efeitoStart;
    private ParticleEmitter efeitoStartDoubt;
    private GameObject efeitoPhoenixLuz;
    private ControladorPoolObjetos poolObstaculos;
    /// <summary>
    /// Hero materials captured in Awake or set through setMaterialOriginal. They are put back after
    /// the shatter and shield material swaps.
    /// </summary>
    private Material[] materialOriginal;
    private GameObject heroMesh;
    /// <summary>
    /// Every object tagged "Paredes" at Awake. The array is fixed from then on, so ultimaVelParede
    /// can rely on the same indexes.
    /// </summary>
    private GameObject[] paredes;
    private ControladorMudancaMenus controladorMudancaMenus;
    private Camera camMain;
    /// <summary>
    /// Gates the run button and the touch sword button. resetControllers sets it back to true.
    /// </summary>
    public bool swordTapOn = true;
    public bool estaMorto = false;
    public bool destruiuParedeTutorial = false;
    public bool morreuTutorial = false;
    public bool desabilitaUsarItens = false;
    public bool desabilitaPularRolar = false;
    /// <summary>
    /// Base position the hero drifts back to in FixedUpdate, shifted along x by countTap.
    /// </summary>
    private Vector3 posOriginal;
    /// <summary>
    /// Sprint offset along x. acelerarCorrida raises it, and FixedUpdate lowers it by 22 ×
    /// fixedDeltaTime each fixed step until it reaches zero.
    /// </summary>
    public float countTap = 0;
    public int numeroTaps = 0;
    /// <summary>
    /// Its size is captured in Awake and restored on reset, checkpoint reset and death.
    /// </summary>
    public BoxCollider colliderCima;
    private Vector3 colliderOriginal;

    /// <summary>
    /// Caches every component this class uses. GameObject.Find returns null when no object has the
    /// name, so each named controller must exist in the scene before this runs.
    /// </summary>
    public void Awake()
    {
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Two attack-collider centers that differ only in height, one for punches and one for
        // kicks.
        posColliderHand = new Vector3(0, 1.42195f, 0.69f);
        posColliderLeg = new Vector3(0, 0.4070975f, 0.69f);
        // The string overload of GetComponent with an as-cast leaves the field null if the
        // component is missing.
        colliderAcao = gameObject.GetComponent("BoxCollider") as BoxCollider;
        poolObstaculos = GameObject.Find("ControladorPool").GetComponent("ControladorPoolObjetos") as ControladorPoolObjetos;
        colisorGaruda = GameObject.Find("Garuda").GetComponent("BoxCollider") as BoxCollider;
        parametros = GameObject.Find("ControladorParametros").GetComponent("Parametros") as Parametros;
        controladorDisparaObjetos = GameObject.Find("ControladorDisparaObjetos").GetComponent("ControladorDisparaObstaculos") as ControladorDisparaObstaculos;
        controladorFase = GameObject.Find("ControladorFase").GetComponent("ControlaFase") as ControlaFase;
        controladorSons = GameObject.Find("ControladorSons").GetComponent("ControladorSons") as ControladorSons;
        heroMesh = GameObject.FindWithTag("heroMesh");
        // Captured before any shatter or shield swap, so later restores return the hero's own
        // materials.
        materialOriginal = heroMesh.renderer.materials;
        saveSystem = GameObject.Find("SaveController").GetComponent("SaveSystem") as SaveSystem;
        controladorDistancia = GameObject.Find("ControladorFase").GetComponent("ControladorDistancia") as ControladorDistancia;
        controlaCenario = GameObject.Find("ControladorFase").GetComponent("ControlaCenario") as ControlaCenario;
        controladorMudancaMenus = GameObject.Find("ControladorMenu").GetComponent("ControladorMudancaMenus") as ControladorMudancaMenus;
        efeitoPhoenixParticula = efeitoPhoenix.GetComponent("ParticleEmitter") as ParticleEmitter;
        efeitoPhoenixLuz = efeitoPhoenix.transform.Find("Luz").gameObject;
        efeitoPhoenixLight = efeitoPhoenix.GetComponent("Light") as Light;
        posicaoEfeitoGaruda = efeitoGaruda.transform.position;
        trailEfeitoGaruda = efeitoGaruda.GetComponent("TrailRenderer") as TrailRenderer;
        // Both emitters are the "effectStart" children of their effects. They give a short burst
        // when an item or doubts starts.
        efeitoStart = efeitoDoubleCoins.gameObject.transform.Find("effectStart").GetComponent("ParticleEmitter") as ParticleEmitter;
        efeitoStartDoubt = efeitoDoubts.gameObject.transform.Find("effectStart").GetComponent("ParticleEmitter") as ParticleEmitter;
        paredes = GameObject.FindGameObjectsWithTag("Paredes");
        // Integer division by 15: a 1080-pixel-high screen gives a 72-pixel swipe threshold.
        swipeThresh = Screen.height / 15;
        posOriginal = new Vector3(-1.759758f, -0.2186108f, -5.425896f);
        // Kept so every reset can undo changes to colliderCima.
        colliderOriginal = colliderCima.size;
    }

    /// <summary>
    /// Replaces the set of materials that pararMorrer, shatterHero, removeStatus and the Zapdos
    /// shield restore.
    /// </summary>
    public void setMaterialOriginal(Material[] mat)
    {
        materialOriginal = mat;
    }

    public void explodirMissil()
    {
        controladorDisparaObjetos.explodirMissil();
    }

    public ControladorDistancia getControladorDistancia()
    {
        return controladorDistancia;
    }

    /// <summary>
    /// Coroutine that equips the sword. It moves the camera, clears any boost, plays PegarSword
    /// with the katana shown in its off material, and waits for that clip to finish. It then loops
    /// RunSword and switches the katana to its on material 0.4 s later.
    /// </summary>
    public IEnumerator correrKatana()
    {
        camMain.transform.position = new Vector3(-0.3f, 1, -9);
        swordOn.Play();
        StartCoroutine_Auto(controladorSons.playSound(38));
        // StopCoroutine with a string stops only coroutines started by name. This is why boostMode
        // is always started by name in this class.
        StopCoroutine("boostMode");
        StartCoroutine("boostMode", false);
        animation.CrossFade("PegarSword");
        katana.renderer.material = katanaMatOff;
        katana.transform.parent.gameObject.SetActive(true);
        // Polls each frame until the clip ends, so RunSword starts only after the draw finishes.
        while (animation.IsPlaying("PegarSword"))
        {
            yield return null;
        }
        animation.CrossFade("RunSword");
        yield return new WaitForSeconds(0.4f);
        katana.renderer.material = katanaMatOn;
        katana.transform.parent.gameObject.animation.Play();
    }

    /// <summary>
    /// Reverse of correrKatana: plays the draw clip again, returns to Run3, then hides the katana
    /// 0.4 s later and resets it to its off material.
    /// </summary>
    public IEnumerator acabouKatana()
    {
        swordOn.Play();
        StartCoroutine_Auto(controladorSons.playSound(38));
        animation.CrossFade("PegarSword");
        while (animation.IsPlaying("PegarSword"))
        {
            yield return null;
        }
        animation.CrossFade("Run3");
        yield return new WaitForSeconds(0.4f);
        katana.transform.parent.gameObject.SetActive(false);
        katana.renderer.material = katanaMatOff;
    }

    /// <summary>
    /// Runs after Awake, so parametros and controladorSons are already cached for recalculaSpeed.
    /// Sets up animation layers so attacks play over the running legs.
    /// </summary>
    public void Start()
    {
        camMain = Camera.main;
        animCamera = camMain.gameObject.animation;
        // Stores the square of the threshold, for comparison against a squared length.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;
        // Both run clips loop, since every other clip crossfades back to one of them.
        animation["Run3"].wrapMode = WrapMode.Loop;
        animation["RunSword"].wrapMode = WrapMode.Loop;
        recalculaSpeed();
        Transform spine = transform.Find("Armature/hips_main/hips/spine");

        // These clips drive only the spine and its children. The legs keep playing the run on the
        // base layer.
        string[] golpesTronco = { "PegarSword", "SwordHit", "SwordHit2", "PunchRight", "PunchRight2", "PunchLeft", "PunchLeft2", "HeadPunch", "PunchRightDoubt", "Zapdos" };
        foreach (string golpe in golpesTronco)
        {
            animation[golpe].AddMixingTransform(spine);
        }

        // Layer 1 with weight 1.2 lets each attack override the base-layer run while it plays.
        string[] golpes = { "PegarSword", "SwordHit", "SwordHit2", "PunchRight", "PunchRight2", "PunchLeft", "PunchLeft2", "HeadPunch", "PunchRightDoubt", "Garuda", "Zapdos", "KickRightDoubt", "KickRight", "KickRight2", "TigerKnee", "KickLeft", "KickLeft2", "FlyingKick", "SupermanPunch", "DragonPunch" };
        foreach (string golpe in golpes)
        {
            animation[golpe].layer = 1;
            animation[golpe].weight = 1.2f;
        }

        // Dead and Fall get a higher weight of 2 so they dominate any attack still blending.
        animation["Dead"].weight = 2f;
        animation["Fall"].weight = 2f;
        animation["Jump"].layer = 1;
        animation["Jump"].weight = 1.2f;
        animation["Jump"].speed = 1.2f;
        animation["Roll"].layer = 1;
        animation["Roll"].weight = 1.2f;
        animation["Roll"].speed = 1.2f;
        // Jump2 and Roll2 are copies of the same clips at speed 1.4. CharacterControlSwipeAndShake
        // alternates between each original and its copy.
        animation.AddClip(animation["Jump"].clip, "Jump2");
        animation.AddClip(animation["Roll"].clip, "Roll2");
        animation["Jump2"].layer = 1;
        animation["Jump2"].weight = 1.2f;
        animation["Jump2"].speed = 1.4f;
        animation["Roll2"].layer = 1;
        animation["Roll2"].weight = 1.2f;
        animation["Roll2"].speed = 1.4f;
        // The attack collider starts off. Only ativarGolpe and headPunch turn it on.
        colliderAcao.enabled = false;
        verificaItensHUDS();
        removeBoostHud();
        removeBonusHud();
        larguraBoostDefault = niveisBoost[0].guiTexture.pixelInset.width;
    }

    /// <summary>
    /// Coroutine that freezes or resumes the listed jump, roll and attack clips. Only clips named
    /// in the two arrays are affected. Pausing also makes the hero invincible through
    /// invencivelCheckpoint.
    /// </summary>
    public IEnumerator pausarAnimacoes(bool pausar)
    {
        string[] animacoesRapidas = { "Roll", "Jump", "Jump2" };
        string[] animacoesNormais = { "PunchRight", "PunchRight2", "PunchLeft", "PunchLeft2", "HeadPunch", "PunchRightDoubt", "Garuda", "Zapdos", "KickRightDoubt", "KickRight", "KickRight2" };
        if (pausar)
        {
            foreach (string nome in animacoesRapidas)
            {
                animation[nome].speed = 0;
            }
            foreach (string nome in animacoesNormais)
            {
                animation[nome].speed = 0;
            }
            invencivelCheckpoint(true);
        }
        else
        {
            foreach (string nome in animacoesRapidas)
            {
                animation[nome].speed = 1.2f;
            }
            foreach (string nome in animacoesNormais)
            {
                animation[nome].speed = 1;
            }
            // Jump2 is first set to 1.2 with the other fast clips, then back to its own 1.4 from
            // Start.
            animation["Jump2"].speed = 1.4f;
            // Invincibility stays on for 0.2 s after the clip speeds return.
            yield return new WaitForSeconds(0.2f);
            invencivelCheckpoint(false);
        }
    }

    /// <summary>
    /// Refreshes the item counts, the coin total and the visibility and texture of each item slot.
    /// </summary>
    public void verificaItensHUDS()
    {
        hudsItensQtde[0].text = "x" + saveSystem.quantidadeLife;
        hudsItensQtde[1].text = "x" + saveSystem.quantidadeZapdos;
        hudsItensQtde[2].text = "x" + saveSystem.quantidadeGaruda;
        hudsItensQtde[3].text = "x" + saveSystem.quantidadeDoublePoints;
        hudMoedas.text = saveSystem.moedas + "";
        // Life slot: active texture while lives remain and Phoenix is neither armed nor exhausted,
        // greyed texture once usouPhoenixPartida is set, hidden when no lives remain and none is
        // armed. For example, with quantidadeLife 2 and usouPhoenixPartida true, the greyed
        // texture is shown.
        if (saveSystem.quantidadeLife > 0 && !usarPhoenix && !usouPhoenixPartida)
        {
            hudsItens[0].gameObject.active = true;
            hudsItens[0].texture = hudsAtivadas[0];
        }
        else if (saveSystem.quantidadeLife > 0 && usouPhoenixPartida)
        {
            hudsItens[0].gameObject.active = true;
            hudsItens[0].texture = hudsDesativadas;
        }
        else if (saveSystem.quantidadeLife == 0 && !usarPhoenix)
        {
            hudsItens[0].gameObject.active = false;
        }
        // An armed Phoenix overrides the texture chosen above.
        if (usarPhoenix)
        {
            hudsItens[0].texture = hudPhoenixOn;
        }
        // The other slots are shown only when the player owns at least one of that item.
        hudsItens[1].gameObject.active = saveSystem.quantidadeZapdos > 0;
        hudsItens[2].gameObject.active = saveSystem.quantidadeGaruda > 0;
        hudsItens[3].gameObject.active = saveSystem.quantidadeDoublePoints > 0;
    }

    /// <summary>
    /// Recomputes the run animation and step-sound speeds, then passes the new speed to the
    /// distance counter.
    /// </summary>
    public void atualizaVelocidade(float velocidade)
    {
        recalculaSpeed();
        controladorDistancia.atualizarVelocidade(velocidade);
    }

    /// <summary>
    /// Coroutine run when a doubts wall breaks. It destroys the wall with black as its color,
    /// starts the 6 s doubts state, and stops the start burst after 1.5 s.
    /// </summary>
    public IEnumerator giveDoubts(Collider objeto)
    {
        destruirObjeto(objeto, Color.black);
        hasDoubts = true;
        countDoubt = 0f;
        efeitoDoubts.emit = true;
        efeitoStartDoubt.emit = true;
        yield return new WaitForSeconds(1.5f);
        efeitoStartDoubt.emit = false;
    }

    public float getCountSameAction()
    {
        return countSameAction;
    }

    /// <summary>
    /// Clears doubts at once. Used on timeout, on death and when Zapdos starts.
    /// </summary>
    public void removeDoubts()
    {
        hasDoubts = false;
        countDoubt = 0;
        efeitoDoubts.emit = false;
    }

    /// <summary>
    /// Ends the double-coin and shield effects at once and restores the hero materials. The item
    /// coroutines themselves keep running.
    /// </summary>
    public void removeStatus()
    {
        coeficienteDoubleCoins = 1;
        efeitoDoubleCoins.emit = false;
        controladorSons.stopSound(10);
        zapdosShield.Stop();
        heroMesh.renderer.materials = materialOriginal;
        colisorGaruda.enabled = false;
        controladorSons.stopSound(7);
    }

    /// <summary>
    /// Per fixed step: advances the action cooldown, expires doubts, fades the mask, and moves the
    /// hero toward the sprint position.
    /// </summary>
    public void FixedUpdate()
    {
        // In FixedUpdate Time.deltaTime returns the fixed step, so countSameAction counts
        // fixed-step seconds.
        countSameAction += Time.deltaTime;
        if (hasDoubts)
        {
            countDoubt += Time.deltaTime;
            if (countDoubt >= 6 && hasDoubts)
            {
                removeDoubts();
            }
        }

        // Alpha changes by 1.5 per second, so a full fade takes about 0.67 s. The bounds let it
        // overshoot by one step past 1 or below 0.
        if (fadeMask && maskReset.renderer.material.color.a <= 1)
        {
            Color cor = maskReset.renderer.material.color;
            cor.a = cor.a + 1.5f * Time.deltaTime;
            maskReset.renderer.material.color = cor;
        }
        else if (!fadeMask && maskReset.renderer.material.color.a >= 0)
        {
            Color cor = maskReset.renderer.material.color;
            cor.a = cor.a - 1.5f * Time.deltaTime;
            maskReset.renderer.material.color = cor;
        }

        // Sprint movement runs only while alive, while a run clip plays, and while time is not
        // paused.
        if (!estaMorto && (animation.IsPlaying("Run3") || animation.IsPlaying("RunSword")) && Time.timeScale > 0)
        {
            if (transform.position.x <= 3.5f)
            {
                // Lerp with factor deltaTime moves the hero a small fraction of the way each step
                // toward posOriginal shifted by countTap, so taps push it right and it eases back
                // as countTap decays.
                transform.position = Vector3.Lerp(transform.position, posOriginal + new Vector3(countTap, 0, 0), Time.deltaTime);
            }
            else
            {
                // x is clamped at 3.5. acelerarCorrida also refuses taps beyond that point.
                transform.position = new Vector3(3.5f, transform.position.y, transform.position.z);
            }

            // With a fixed step of 0.02, countTap falls by 0.44 per step. A negative value is
            // snapped to 0 on the next step, and the step after that clears numeroTaps.
            if (countTap > 0)
            {
                countTap -= Time.fixedDeltaTime * 22f;
            }
            else if (countTap < 0)
            {
                countTap = 0;
            }
            else if (countTap == 0)
            {
                numeroTaps = 0;
            }
        }
    }

    /// <summary>
    /// True only when a run clip plays, none of the listed jump, roll, kick, special, death or fall
    /// clips plays, and time is not paused. Update uses it to start or stop sound 21.
    /// </summary>
    private bool estaSoCorrendo()
    {
        if (!animation.IsPlaying("Run3") && !animation.IsPlaying("RunSword"))
        {
            return false;
        }
        string[] outrasAnimacoes = { "Jump", "Jump2", "Roll", "Roll2", "Garuda", "KickRightDoubt", "KickRight", "KickRight2", "KickLeft", "TigerKnee", "FlyingKick", "SupermanPunch", "DragonPunch", "Dead", "Fall" };
        foreach (string nome in outrasAnimacoes)
        {
            if (animation.IsPlaying(nome))
            {
                return false;
            }
        }
        return Time.timeScale > 0;
    }

    /// <summary>
    /// Per frame: loops sound 21 while the hero is only running, then reads the first touch and any
    /// key press.
    /// </summary>
    public void Update()
    {
        if (!estaMorto)
        {
            if (estaSoCorrendo())
            {
                StartCoroutine_Auto(controladorSons.playSound(21));
            }
            else
            {
                controladorSons.stopSound(21);
            }

            if (Input.touchCount > 0)
            {
                // Only the first touch is read. Multi-touch taps are also rejected inside
                // CharacterControlTap.
                Touch toque = Input.touches[0];
                if (toque.phase == TouchPhase.Began)
                {
                    // The swipe start is recorded on Began, and every Moved frame measures from
                    // it.
                    posInicioSwipe = toque.position;
                }
                // Every phase except Moved goes to CharacterControlTap. Most buttons there react
                // only to Began.
                if (toque.phase != TouchPhase.Moved)
                {
                    StartCoroutine_Auto(CharacterControlTap());
                }
                else if (!desabilitaPularRolar)
                {
                    // Vertical distance from the swipe start. Up past swipeThresh jumps and down
                    // past it rolls, and the cooldown in CharacterControlSwipeAndShake stops one
                    // long swipe from repeating the move.
                    distanciaSwipeY = toque.position.y - posInicioSwipe.y;
                    distanciaSwipeX = toque.position.x - posInicioSwipe.x;
                    if (distanciaSwipeY >= swipeThresh)
                    {
                        CharacterControlSwipeAndShake(0);
                    }
                    else if (distanciaSwipeY <= -swipeThresh)
                    {
                        CharacterControlSwipeAndShake(1);
                    }
                }
            }
            if (Input.anyKeyDown)
            {
                // Keyboard input runs alongside touch through the same animation and collider
                // steps.
                StartCoroutine_Auto(CharacterControlTapTeclado());
            }
        }
        else
        {
            controladorSons.stopSound(21);
        }
    }

    public int getDistancia()
    {
        return controladorDistancia.getDistancia();
    }

    /// <summary>
    /// Snapshots phase, checkpoint, distance and wall counter, then starts the phase controller's
    /// checkpoint save.
    /// </summary>
    public void salvarDadosUltimoCheckpoint()
    {
        ultimaFase = parametros.fase;
        ultimoCheckpoint = parametros.checkpoint;
        ultimaDistancia = controladorDistancia.getDistancia();
        ultimoContadorParedes = controlaCenario.getContadorParedes();
        StartCoroutine_Auto(controladorFase.SaveLastCheckpoint());
    }

    /// <summary>
    /// Puts back the snapshot from salvarDadosUltimoCheckpoint, resets the scenery to that
    /// checkpoint, and replays the checkpoint light at a fixed spot with no velocity.
    /// </summary>
    public void restauraDadosUltimoCheckpoint()
    {
        parametros.fase = ultimaFase;
        parametros.checkpoint = ultimoCheckpoint;
        controladorDistancia.setDistancia(ultimaDistancia);
        resetToLastCheckpoint();
        luzCheckpoint.transform.position = new Vector3(1.347632f, 0.581025f, -5);
        luzCheckpoint.rigidbody.velocity = Vector3.zero;
        luzCheckpoint.animation.Play();
    }

    /// <summary>
    /// Places the checkpoint light at the wall's x and y, with z forced to -5, and copies the
    /// wall's velocity so the light travels with it.
    /// </summary>
    public void instanciaLuzCheckpoint(Collider objeto)
    {
        luzCheckpoint.transform.position = new Vector3(objeto.transform.position.x, objeto.transform.position.y, -5);
        luzCheckpoint.rigidbody.velocity = objeto.rigidbody.velocity;
        luzCheckpoint.animation.Play();
    }

    /// <summary>
    /// Breaks a wall. Green marks a checkpoint and also saves it. Every call plays the break
    /// sounds, spawns a pooled explosion in the wall's material and color, feeds the bonus streak,
    /// and moves the wall out of play instead of destroying it.
    /// </summary>
    public void destruirObjeto(Collider objeto, Color cor)
    {
        if (cor.Equals(Color.green))
        {
            StartCoroutine_Auto(controladorSons.playSound(3));
            instanciaLuzCheckpoint(objeto);
            salvarDadosUltimoCheckpoint();
        }
        else
        {
            StartCoroutine_Auto(controladorSons.playSound(1));
        }
        StartCoroutine_Auto(controladorSons.playSound(0));
        // The two flags tell the explosion whether a blue or red bonus multiplier is active.
        StartCoroutine_Auto(poolObstaculos.instanciaParedeExp(objeto.transform.position, objeto.renderer.material, cor, bonusBlue != 1 && usandoBonus, bonusRed != 1 && usandoBonus));
        // Yellow is the extra-coin wall. For the streak it counts as red on an extraCoinRight wall
        // and as blue otherwise.
        if (cor == Color.yellow)
        {
            Paredes parede = objeto.gameObject.GetComponent("Paredes") as Paredes;
            if (parede.getTipo() == (int)TiposParedes.extraCoinRight)
            {
                cor = Color.red;
            }
            else
            {
                cor = Color.blue;
            }
        }
        controlaBonus(cor);
        // The wall is shifted by -6 in x and 40 in y instead of destroyed, so the pool can reuse
        // it.
        objeto.transform.position = objeto.transform.position + new Vector3(-6, 40, 0);
    }

    /// <summary>
    /// Bonus streak. Consecutive hits of one color light one more bar each, and a different color
    /// restarts the streak at one bar. It is ignored at five bars, while a bonus is active, in the
    /// tutorial, or for green. For example, red, red, blue leaves one blue bar, and five reds set
    /// bonusRed to 4.
    /// </summary>
    public void controlaBonus(Color cor)
    {
        if (nivelBonus < 5 && !usandoBonus && !controladorDisparaObjetos.jogandoTutorial() && cor != Color.green)
        {
            corAtual = cor;
            // Black from a doubts wall is a color of its own here: it breaks a red or blue streak
            // and lights a bar without changing its texture.
            if (corAnterior == Color.clear || corAnterior == corAtual)
            {
                corAnterior = cor;
                niveisBonus[nivelBonus].SetActive(true);
                if (cor == Color.blue)
                {
                    niveisBonus[nivelBonus].guiTexture.texture = barraAzul;
                }
                else if (cor == Color.red)
                {
                    niveisBonus[nivelBonus].guiTexture.texture = barraVermelha;
                }
                nivelBonus++;
            }
            else
            {
                corAnterior = Color.clear;
                apagaBarrasBonus();
                bonusText.SetActive(false);
                nivelBonus = 0;
                niveisBonus[nivelBonus].SetActive(true);
                if (cor == Color.blue)
                {
                    niveisBonus[nivelBonus].guiTexture.texture = barraAzul;
                }
                else if (cor == Color.red)
                {
                    niveisBonus[nivelBonus].guiTexture.texture = barraVermelha;
                }
                corAnterior = cor;
                nivelBonus++;
            }

            // A full streak shows the bonus prompt with a 35%-alpha backing in the streak color.
            // Only the multiplier of that color becomes 4.
            if (nivelBonus >= 5)
            {
                bonusText.SetActive(true);
                Color corFundo = new Color(cor.r, cor.g, cor.b, 0.35f);
                if (cor == Color.blue)
                {
                    bonusBlue = 4f;
                }
                else if (cor == Color.red)
                {
                    bonusRed = 4f;
                }
                bonusText.transform.Find("backBonus").gameObject.guiTexture.color = corFundo;
                StartCoroutine_Auto(controladorSons.playSound(8));
                StartCoroutine_Auto(controladorSons.playSound(8));
            }
        }
    }

    private void apagaBarrasBonus()
    {
        for (int i = 0; i < niveisBonus.Length; i++)
        {
            niveisBonus[i].SetActive(false);
        }
    }

    /// <summary>
    /// Weighted roll: 70% chance of 10–20 coins, 25% of 20–50, 5% of 80–100. The roll is then
    /// scaled by the double-coin factor and by 1 + 0.4 × heroiSelected. For example, 15 with
    /// doubling and heroiSelected 1 gives 15 × 2 × 1.4 = 42, and a matching active bonus makes it
    /// 168.
    /// </summary>
    public void adicionarMoedasExtras(Color cor)
    {
        float sorteio = Random.Range(0f, 1f);
        int moedas = 0;
        if (sorteio <= 0.7f)
        {
            moedas = (int)(Mathf.RoundToInt(Random.Range(10f, 20f)) * coeficienteDoubleCoins * (saveSystem.heroiSelected * 0.4f + 1));
        }
        else if (sorteio <= 0.95f)
        {
            moedas = (int)(Mathf.RoundToInt(Random.Range(20f, 50f)) * coeficienteDoubleCoins * (saveSystem.heroiSelected * 0.4f + 1));
        }
        else
        {
            moedas = (int)(Mathf.RoundToInt(Random.Range(80f, 100f)) * coeficienteDoubleCoins * (saveSystem.heroiSelected * 0.4f + 1));
        }
        // Only the multiplier of the matching color applies, so black never gets a bonus.
        if (cor == Color.blue && usandoBonus)
        {
            moedas = (int)(moedas * bonusBlue);
        }
        else if (cor == Color.red && usandoBonus)
        {
            moedas = (int)(moedas * bonusRed);
        }
        saveSystem.moedas = saveSystem.moedas + moedas;
        hudMoedas.text = saveSystem.moedas + "";
        StartCoroutine_Auto(atualizaMoedasAdicionadas(moedas));
        quantidadeMoedasPartida += moedas;
        quantidadeMoedasPartidaBoost += moedas;
        // Coin totals change before controlaBoost, which reads the boost counter.
        controlaBoost();
    }

    /// <summary>
    /// Lights boost bars from coins earned since the last boost. Integer division by 5 gives the
    /// level, for example 12 coins → level 2, bars 0 and 1. It runs only while the boost button is
    /// shown and enabled, not in the tutorial, and with no boost running.
    /// </summary>
    private void controlaBoost()
    {
        if (nivelBoost < 5 && !usandoBoost && !controladorDisparaObjetos.jogandoTutorial() && boostButton.gameObject.active && boostButton.enabled)
        {
            int nivelAnterior = nivelBoost;
            nivelBoost = quantidadeMoedasPartidaBoost / 5;
            // Lights only the bars between the old and new level and never past index 4, even when
            // the level exceeds 5.
            for (int i = nivelAnterior; i < nivelBoost && i < 5; i++)
            {
                niveisBoost[i].SetActive(true);
            }
            if (nivelBoost >= 5)
            {
                boostText.SetActive(true);
                StartCoroutine_Auto(controladorSons.playSound(8));
                StartCoroutine_Auto(controladorSons.playSound(8));
            }
        }
    }

    /// <summary>
    /// 1–5 coins, rounded, then scaled by the same double-coin, hero and bonus factors as the extra
    /// coins. For example, 3 × 2 × 1.4 becomes 8 after the int cast.
    /// </summary>
    public void adicionarMoedasNormais(Color cor)
    {
        int moedas = (int)(Mathf.RoundToInt(Random.Range(1f, 5f)) * coeficienteDoubleCoins * (saveSystem.heroiSelected * 0.4f + 1));
        if (cor == Color.blue && usandoBonus)
        {
            moedas = (int)(moedas * bonusBlue);
        }
        else if (cor == Color.red && usandoBonus)
        {
            moedas = (int)(moedas * bonusRed);
        }
        saveSystem.moedas = saveSystem.moedas + moedas;
        StartCoroutine_Auto(atualizaMoedasAdicionadas(moedas));
        quantidadeMoedasPartida += moedas;
        quantidadeMoedasPartidaBoost += moedas;
        hudMoedas.text = saveSystem.moedas + "";
        controlaBoost();
    }

    /// <summary>
    /// Coroutine that clears the way: a full-size collider for 0.2 s plus hole removal, then every
    /// wall is sent to the parking position.
    /// </summary>
    public IEnumerator tiraParedesEburacos()
    {
        colisorGaruda.enabled = true;
        colisorGaruda.size = new Vector3(1, 1, 1);
        colisorGaruda.center = new Vector3(-0.3f, 0, 0);
        controlaCenario.tirarBuracos();
        yield return new WaitForSeconds(0.2f);
        colisorGaruda.enabled = false;
        voltaParedes();
    }

    public int getQuantidadeMoedasPartida()
    {
        return quantidadeMoedasPartida;
    }

    public int getQuantidadeMoedasTotal()
    {
        return saveSystem.moedas;
    }

    /// <summary>
    /// Coroutine for the coin popup and burst. It uses the emitter index current at the start and
    /// advances the index only after 2 s, so calls within that time reuse one emitter.
    /// </summary>
    public IEnumerator atualizaMoedasAdicionadas(int valor)
    {
        int indice = indiceCoinEffect;
        counterMoedasAdicionadas = 0;
        if (coeficienteDoubleCoins == 1)
        {
            hudMoedasAdicionadas.text = "+" + valor;
            hudMoedasAdicionadasExtra.gameObject.SetActive(false);
        }
        else
        {
            // With doubling, each popup shows half the award. For example, 42 coins shows "+21"
            // twice.
            hudMoedasAdicionadas.text = "+" + (valor / coeficienteDoubleCoins);
            hudMoedasAdicionadasExtra.gameObject.SetActive(true);
            hudMoedasAdicionadasExtra.text = "+" + (valor / coeficienteDoubleCoins);
        }
        // The burst size is clamped to 0–20 particles whatever the award.
        int moedas = Mathf.Clamp(valor, 0, 20);
        coinsEffect[indice].emit = true;
        coinsEffect[indice].minEmission = moedas;
        coinsEffect[indice].maxEmission = moedas;
        camMain.gameObject.animation.Stop();
        camMain.gameObject.animation.Play("HUDMoedaAdd");
        yield return new WaitForSeconds(1.35f);
        coinsEffect[indice].emit = false;
        yield return new WaitForSeconds(0.65f);
        indiceCoinEffect++;
        if (indiceCoinEffect >= coinsEffect.Length)
        {
            indiceCoinEffect = 0;
        }
    }

    public void desabilitaEfeitos()
    {
        for (int i = 0; i < coinsEffect.Length; i++)
        {
            coinsEffect[i].emit = false;
        }
    }

    /// <summary>
    /// Coroutine that jiggles the camera ±0.1 on x and z four times, 0.05 s apart, then returns it
    /// to the position captured at the start.
    /// </summary>
    public IEnumerator shakeCamera()
    {
        Vector3 posCam = camMain.transform.position;
        camMain.transform.position = new Vector3(posCam.x + 0.1f, posCam.y, posCam.z + 0.1f);
        yield return new WaitForSeconds(0.05f);
        camMain.transform.position = new Vector3(posCam.x - 0.1f, posCam.y, posCam.z - 0.1f);
        yield return new WaitForSeconds(0.05f);
        camMain.transform.position = new Vector3(posCam.x + 0.1f, posCam.y, posCam.z + 0.1f);
        yield return new WaitForSeconds(0.05f);
        camMain.transform.position = new Vector3(posCam.x - 0.1f, posCam.y, posCam.z - 0.1f);
        yield return new WaitForSeconds(0.05f);
        camMain.transform.position = posCam;
    }

    /// <summary>
    /// On: multiplies the current run clip speeds by 1.05, so the increase stacks with any factor
    /// already applied, and sets a faster step rate. Off: recomputes the base speeds.
    /// </summary>
    public void clusterMode(bool ligado)
    {
        if (ligado)
        {
            animation["Run3"].speed = animation["Run3"].speed * 1.05f;
            animation["RunSword"].speed = animation["RunSword"].speed * 1.05f;
            controladorSons.atualizaVelocidadePassos(0.78f + parametros.dificuldade * 0.08f + parametros.fase * 0.04f);
        }
        else
        {
            recalculaSpeed();
        }
    }

    /// <summary>
    /// Clears the boost level and bars. The boost button is shown only when saveSystem.zerouTomoe
    /// is not zero.
    /// </summary>
    private void removeBoostHud()
    {
        nivelBoost = 0;
        for (int i = 0; i < niveisBoost.Length; i++)
        {
            niveisBoost[i].SetActive(false);
        }
        boostText.SetActive(false);
        boostButton.gameObject.SetActive(saveSystem.zerouTomoe != 0);
    }

    private void removeBonusHud()
    {
        nivelBonus = 0;
        for (int i = 0; i < niveisBonus.Length; i++)
        {
            niveisBonus[i].SetActive(false);
        }
        bonusText.SetActive(false);
    }

    /// <summary>
    /// Coroutine started by name. With true it runs a boost only when five bars are full and none
    /// is running; with false it is the cleanup. A boost speeds time to 1.3 and slows the run clips
    /// by 0.8, so they play at a net 1.04. A bar drains every 3 s, giving 15 scaled seconds, about
    /// 11.5 real seconds.
    /// </summary>
    public IEnumerator boostMode(bool ligado)
    {
        if (ligado)
        {
            if (nivelBoost >= 5 && !usandoBoost)
            {
                usandoBoost = true;
                nivelBoost = 0;
                quantidadeMoedasPartidaBoost = 0;
                boostText.SetActive(false);
                particulaBoost.emit = true;
                animation["Run3"].speed = animation["Run3"].speed * 0.8f;
                animation["RunSword"].speed = animation["RunSword"].speed * 0.8f;
                velocidadeBoost = 1.3f;
                Time.timeScale = 1 * velocidadeBoost;
                controladorSons.atualizaVelocidadePassos(0.8f + parametros.dificuldade * 0.08f + parametros.fase * 0.04f);
                StartCoroutine_Auto(controladorSons.playSound(31));
                for (int nivel = 4; nivel >= 0; nivel--)
                {
                    // WaitForSeconds uses scaled time, so under timeScale 1.3 each wait is shorter
                    // in real time.
                    yield return new WaitForSeconds(3);
                    niveisBoost[nivel].SetActive(false);
                }
                removeBoostHud();
                particulaBoost.emit = false;
                velocidadeBoost = 1;
                Time.timeScale = 1 * velocidadeBoost;
                // usandoBoost stays true until this false pass runs. The false pass also restores
                // the base run speeds.
                StartCoroutine("boostMode", false);
            }
        }
        else
        {
            // Cleanup path, also used by resetControllers, killHero and correrKatana after
            // stopping any running boost by name.
            quantidadeMoedasPartidaBoost = 0;
            nivelBoost = 0;
            usandoBoost = false;
            removeBoostHud();
            recalculaSpeed();
            particulaBoost.emit = false;
            velocidadeBoost = 1;
            Time.timeScale = 1 * velocidadeBoost;
        }
    }

    /// <summary>
    /// Base speeds from difficulty and phase. For example, dificuldade 1 and fase 2 give a run clip
    /// speed of 2.5 + 0.1 + 0.1 = 2.7 and a step rate of 0.73 + 0.08 + 0.08 = 0.89.
    /// </summary>
    public void recalculaSpeed()
    {
        animation["Run3"].speed = 2.5f + parametros.dificuldade * 0.1f + parametros.fase * 0.05f;
        animation["RunSword"].speed = 2.5f + parametros.dificuldade * 0.1f + parametros.fase * 0.05f;
        controladorSons.atualizaVelocidadePassos(0.73f + parametros.dificuldade * 0.08f + parametros.fase * 0.04f);
    }

    /// <summary>
    /// Coroutine started by name. With true it starts the 4x bonus when five streak bars are full
    /// and none is running; with false it is the cleanup. Bars 4, 3, 2 and 1 go out at 8, 16, 24
    /// and 32 s, and the last at 36 s, when both multipliers go back to 1.
    /// </summary>
    public IEnumerator bonusMode(bool ligado)
    {
        if (ligado)
        {
            if (nivelBonus >= 5 && !usandoBonus)
            {
                usandoBonus = true;
                nivelBonus = 0;
                // The particle color follows whichever multiplier controlaBonus raised to 4.
                if (bonusBlue != 1)
                {
                    particulaBonusBlueHand.Play();
                    particulaBonusBlueFoot.Play();
                    particulaBonusStart.startColor = particulaBonusBlueFoot.startColor;
                }
                else if (bonusRed != 1)
                {
                    particulaBonusRedHand.Play();
                    particulaBonusRedFoot.Play();
                    particulaBonusStart.startColor = particulaBonusRedFoot.startColor;
                }
                StartCoroutine_Auto(controladorSons.playSound(5));
                particulaBonusStart.Play();
                bonusText.guiText.text = " 4x";
                yield return new WaitForSeconds(8);
                niveisBonus[4].SetActive(false);
                yield return new WaitForSeconds(8);
                niveisBonus[3].SetActive(false);
                yield return new WaitForSeconds(8);
                niveisBonus[2].SetActive(false);
                yield return new WaitForSeconds(8);
                particulaBonusBlueHand.Stop();
                particulaBonusBlueFoot.Stop();
                particulaBonusRedHand.Stop();
                particulaBonusRedFoot.Stop();
                niveisBonus[1].SetActive(false);
                yield return new WaitForSeconds(4);
                niveisBonus[0].SetActive(false);
                bonusText.SetActive(false);
                bonusText.guiText.text = "BONUS";
                removeBonusHud();
                bonusBlue = 1f;
                bonusRed = 1f;
                StartCoroutine("bonusMode", false);
            }
        }
        else
        {
            bonusText.SetActive(false);
            bonusText.guiText.text = "BONUS";
            particulaBonusBlueHand.Stop();
            particulaBonusBlueFoot.Stop();
            particulaBonusRedHand.Stop();
            particulaBonusRedFoot.Stop();
            nivelBonus = 0;
            usandoBonus = false;
            bonusBlue = 1f;
            bonusRed = 1f;
            removeBonusHud();
        }
    }

    public bool usandoImpu()
    {
        return colisorGaruda.enabled;
    }

    /// <summary>
    /// Coroutine trigger handler that acts only during an attack window. Walls break when their
    /// side matches isLeftSide or when they are checkpoint or doubts walls; any other wall kills
    /// the hero. A drone hit damages the drone and clears the sprint taps after 0.6 s.
    /// </summary>
    public IEnumerator OnTriggerEnter(Collider objeto)
    {
        if (objeto.tag.Equals("Paredes") && colliderAcao.enabled)
        {
            tipoParedeAtual = (objeto.gameObject.GetComponent("Paredes") as Paredes).getTipo();
            // A center equal to posColliderHand means a punch; anything else is treated as a kick.
            bool golpeMao = colliderAcao.center == posColliderHand;
            if (isLeftSide && (tipoParedeAtual == (int)TiposParedes.normalLeft || tipoParedeAtual == (int)TiposParedes.checkpoint))
            {
                StartCoroutine_Auto(shakeCamera());
                if (tipoParedeAtual == (int)TiposParedes.normalLeft)
                {
                    // Coins are awarded before destruirObjeto updates the streak, so the hit that
                    // completes a streak is paid without the new multiplier.
                    adicionarMoedasNormais(Color.blue);
                    destruirObjeto(objeto, Color.blue);
                }
                else
                {
                    destruirObjeto(objeto, Color.green);
                }
                destruiuParedeTutorial = true;
            }
            else if (!isLeftSide && (tipoParedeAtual == (int)TiposParedes.normalRight || tipoParedeAtual == (int)TiposParedes.checkpoint))
            {
                StartCoroutine_Auto(shakeCamera());
                if (tipoParedeAtual == (int)TiposParedes.normalRight)
                {
                    adicionarMoedasNormais(Color.red);
                    destruirObjeto(objeto, Color.red);
                }
                else
                {
                    destruirObjeto(objeto, Color.green);
                }
                destruiuParedeTutorial = true;
            }
            else if (isLeftSide && (tipoParedeAtual == (int)TiposParedes.extraCoinLeft || tipoParedeAtual == (int)TiposParedes.checkpoint))
            {
                StartCoroutine_Auto(shakeCamera());
                if (tipoParedeAtual == (int)TiposParedes.extraCoinLeft)
                {
                    // Extra-coin color depends on limb and side. On the left wall a punch counts
                    // blue and a kick red; on the right wall a punch counts red and a kick blue.
                    adicionarMoedasExtras(golpeMao ? Color.blue : Color.red);
                    destruirObjeto(objeto, Color.yellow);
                }
                else
                {
                    destruirObjeto(objeto, Color.green);
                }
                destruiuParedeTutorial = true;
            }
            else if (!isLeftSide && (tipoParedeAtual == (int)TiposParedes.extraCoinRight || tipoParedeAtual == (int)TiposParedes.checkpoint))
            {
                StartCoroutine_Auto(shakeCamera());
                if (tipoParedeAtual == (int)TiposParedes.extraCoinRight)
                {
                    adicionarMoedasExtras(golpeMao ? Color.red : Color.blue);
                    destruirObjeto(objeto, Color.yellow);
                }
                else
                {
                    destruirObjeto(objeto, Color.green);
                }
                destruiuParedeTutorial = true;
            }
            else if (tipoParedeAtual == (int)TiposParedes.doubts)
            {
                // Black matches neither bonus color, so the doubts wall pays coins without a
                // multiplier.
                adicionarMoedasExtras(Color.black);
                StartCoroutine_Auto(shakeCamera());
                StartCoroutine_Auto(giveDoubts(objeto));
                destruiuParedeTutorial = true;
            }
            else
            {
                // A wrong-side wall, or any other wall type, starts the death sequence.
                StartCoroutine_Auto(killHero(objeto));
            }
        }
        else if (objeto.name.Equals("drone") && colliderAcao.enabled)
        {
            Drone drone = objeto.gameObject.GetComponent("Drone") as Drone;
            StartCoroutine_Auto(drone.tomarDano());
            yield return new WaitForSeconds(0.6f);
            countTap = 0;
            numeroTaps = 0;
        }
    }

    /// <summary>
    /// Full run reset: parameters, run state, HUD, every controller, checkpoint snapshot, coin
    /// counters, animation, sword and sprint. Boost and bonus are cleaned up by stopping and
    /// restarting them by name with false.
    /// </summary>
    public void resetControllers()
    {
        parametros.ResetToDefault();
        usouPhoenixPartida = false;
        swordTapOn = true;
        usarPhoenix = false;
        numeroPhoenixUsadas = 0;
        ultimoContadorParedes = 0;
        ultimaDistancia = 0;
        desabilitaUsarItens = false;
        desabilitaPularRolar = false;
        estaMorto = false;
        destruiuParedeTutorial = false;
        morreuTutorial = false;
        verificaItensHUDS();
        controladorDistancia.ResetToDefault();
        controladorFase.ResetToDefault();
        controladorDisparaObjetos.ResetToDefault();
        controlaCenario.ResetToDefault();
        ultimaFase = 0;
        ultimoCheckpoint = 0;
        // Distance is set from ultimaDistancia, which was zeroed just above.
        controladorDistancia.setDistancia(ultimaDistancia);
        StartCoroutine_Auto(controladorDisparaObjetos.atualizaIntervalosTempo(false, Color.white));
        quantidadeMoedasPartida = 0;
        quantidadeMoedasPartidaBoost = 0;
        hudMoedas.text = saveSystem.moedas + "";
        animation.CrossFade("Run3");
        colliderCima.size = colliderOriginal;
        katana.renderer.material = katanaMatOff;
        katana.transform.parent.gameObject.SetActive(false);
        countTap = 0;
        numeroTaps = 0;
        StopCoroutine("boostMode");
        StartCoroutine("boostMode", false);
        StopCoroutine("bonusMode");
        StartCoroutine("bonusMode", false);
    }

    /// <summary>
    /// Partial reset used when returning to the last checkpoint. Phase and scenery go back to their
    /// saved state, and the wall counter comes from ultimoContadorParedes.
    /// </summary>
    public void resetToLastCheckpoint()
    {
        StartCoroutine_Auto(controladorDisparaObjetos.atualizaIntervalosTempo(false, Color.white));
        colliderCima.size = colliderOriginal;
        katana.renderer.material = katanaMatOff;
        katana.transform.parent.gameObject.SetActive(false);
        controladorFase.ResetToLastCheckpoint();
        controlaCenario.ResetToLastCheckpoint(ultimoContadorParedes);
    }

    /// <summary>
    /// Sends every wall, checkpoints included, to the parking position (-30, 40, 0) used throughout
    /// this class.
    /// </summary>
    public void voltaParedes()
    {
        foreach (GameObject parede in paredes)
        {
            parede.transform.position = new Vector3(-30, 40, 0);
        }
    }

    /// <summary>
    /// Restores the hero materials and stops every coroutine on this behaviour, including item
    /// timers, boost, bonus and killHero. Flags those coroutines would clear, such as usandoBoost,
    /// keep their current values.
    /// </summary>
    public void pararMorrer()
    {
        heroMesh.renderer.materials = materialOriginal;
        StopAllCoroutines();
    }

    /// <summary>
    /// Coroutine started by name from killHero. Both hero materials become materialShatter, and the
    /// two textures alternate every frame while the hero is dead. It adds fixedDeltaTime per
    /// rendered frame up to 3, so with a 0.02 step it lasts 150 frames, about 2.5 s at 60 fps.
    /// </summary>
    public IEnumerator shatterHero()
    {
        float count = 0;
        int countTexture = 0;
        Material[] novosMateriais = new Material[2];
        novosMateriais[0] = materialShatter;
        novosMateriais[1] = materialShatter;
        heroMesh.renderer.materials = novosMateriais;
        while (count < 3 && estaMorto)
        {
            // heroiSelected values other than 0 and 1 leave the texture unchanged.
            if (saveSystem.heroiSelected == 0)
            {
                heroMesh.renderer.materials[0].mainTexture = texturaShatterTomoe[countTexture];
                heroMesh.renderer.materials[1].mainTexture = texturaShatterTomoe[countTexture];
            }
            else if (saveSystem.heroiSelected == 1)
            {
                heroMesh.renderer.materials[0].mainTexture = texturaShatterHayate[countTexture];
                heroMesh.renderer.materials[1].mainTexture = texturaShatterHayate[countTexture];
            }
            countTexture++;
            if (countTexture > 1)
            {
                countTexture = 0;
            }
            count += Time.fixedDeltaTime;
            yield return null;
        }
        if (saveSystem.heroiSelected == 0)
        {
            heroMesh.renderer.materials[0].mainTexture = texturaShatterTomoe[countTexture];
        }
        else if (saveSystem.heroiSelected == 1)
        {
            heroMesh.renderer.materials[0].mainTexture = texturaShatterHayate[countTexture];
        }
        yield return new WaitForEndOfFrame();
        // Waits for the end of the frame, then puts the original materials back.
        heroMesh.renderer.materials = materialOriginal;
    }

    /// <summary>
    /// Freezes every wall and records its velocity for voltarParedes. The array is rebuilt on every
    /// call, so walls that were still get zero. A moving checkpoint wall is saved in the single
    /// checkpoint field, and if several move the last one wins.
    /// </summary>
    public void pararParedes()
    {
        ultimaVelParede = new Vector3[paredes.Length];
        for (int i = 0; i < paredes.Length; i++)
        {
            if (paredes[i].rigidbody.velocity != Vector3.zero)
            {
                if (!paredes[i].name.Contains("checkpoint"))
                {
                    ultimaVelParede[i] = paredes[i].rigidbody.velocity;
                }
                else
                {
                    ultimaVelParedeCheckpoint = paredes[i].rigidbody.velocity;
                }
            }
            paredes[i].rigidbody.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Puts back the velocities saved by pararParedes, which must have run first to create
    /// ultimaVelParede.
    /// </summary>
    public void voltarParedes()
    {
        for (int i = 0; i < paredes.Length; i++)
        {
            if (!paredes[i].name.Contains("checkpoint"))
            {
                paredes[i].rigidbody.velocity = ultimaVelParede[i];
            }
            else
            {
                paredes[i].rigidbody.velocity = ultimaVelParedeCheckpoint;
            }
        }
    }

    /// <summary>
    /// After a death, parks the ordinary walls and restarts checkpoint walls at the velocity they
    /// had when the hero died.
    /// </summary>
    private void afastaParedes(Vector3 velCheckpoint)
    {
        foreach (GameObject parede in paredes)
        {
            if (!parede.name.Contains("checkpoint"))
            {
                parede.transform.position = new Vector3(-30, 40, 0);
            }
            else
            {
                parede.rigidbody.velocity = velCheckpoint;
            }
        }
    }

    /// <summary>
    /// Coroutine for the death sequence, which does nothing while invincible or already dead. It
    /// freezes the scene, plays a fall or a shatter death, and reloads progress. It then either
    /// restarts the tutorial, counts the play and resets or fades by mode, or revives at the last
    /// checkpoint when a Phoenix is armed.
    /// </summary>
    public IEnumerator killHero(Collider objeto)
    {
        if (!garudaFake1.habilitado && !garudaFake2.habilitado && !estaMorto)
        {
            estaMorto = true;
            // Captured before the revive path clears usarPhoenix, so the final branch still knows
            // a revive happened.
            bool reviverSurvival = usarPhoenix;
            Vector3 velCheckpoint = Vector3.zero;
            BoxCollider colliderObjeto = objeto.GetComponent("BoxCollider") as BoxCollider;
            // The killing object's collider stays off until the end, so it cannot trigger again
            // during the sequence.
            colliderObjeto.enabled = false;
            controlaCenario.setVelocidadeChao(0);
            controladorDisparaObjetos.setVelocidadePredios(0);
            StartCoroutine_Auto(controladorDisparaObjetos.desativaCluster());
            removeDoubts();
            removeStatus();
            StartCoroutine_Auto(controladorSons.stopMusica());
            StopCoroutine("boostMode");
            // The false passes of boostMode and bonusMode finish without yielding, so
            // velocidadeBoost is already back to 1 when the slow-motion below ends.
            StartCoroutine("boostMode", false);
            StopCoroutine("bonusMode");
            StartCoroutine("bonusMode", false);
            // The checkpoint wall's velocity is remembered so afastaParedes can restart it after a
            // reset.
            foreach (GameObject parede in paredes)
            {
                if (parede.name.Contains("checkpoint"))
                {
                    velCheckpoint = parede.rigidbody.velocity;
                }
                parede.rigidbody.velocity = Vector3.zero;
            }
            controladorDisparaObjetos.stopAll = true;

            // Falling into a hole: 0.4 scaled seconds at timeScale 0.3 is about 1.33 real seconds
            // of slow motion, followed by 0.5 s at normal speed.
            if (objeto.tag.Equals("Buraco"))
            {
                animation.Stop();
                Time.timeScale = 0.3f;
                animation.CrossFade("Fall");
                yield return new WaitForSeconds(0.4f);
                Time.timeScale = 1 * velocidadeBoost;
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                StartCoroutine_Auto(controladorSons.playSound(24));
                efeitoDead1.emit = true;
                // Started by name so that StopCoroutine below can end it.
                StartCoroutine("shatterHero");
                Time.timeScale = 0.3f;
                animation.CrossFade("Dead", 0.01f);
                yield return new WaitForSeconds(0.4f);
                efeitoDead1.emit = false;
                efeitoDead2.emit = true;
                Time.timeScale = 1 * velocidadeBoost;
                yield return new WaitForSeconds(2f);
                efeitoDead2.emit = false;
            }
            StopCoroutine("shatterHero");
            yield return new WaitForEndOfFrame();
            heroMesh.renderer.materials = materialOriginal;
            saveSystem.loadProgress(parametros.dificuldade, parametros.fase, parametros.checkpoint);

            // Tutorial death without Phoenix while the tutorial pref is unset or 1. The mask is
            // faded in here at 8 per second, the camera and walls are reset, and the FixedUpdate
            // fade-out is left to reveal the restarted tutorial.
            if (controladorDisparaObjetos.jogandoTutorial() && !usarPhoenix && (!PlayerPrefs.HasKey("jogarTutorial") || PlayerPrefs.GetInt("jogarTutorial") == 1))
            {
                while (maskReset.renderer.material.color.a <= 1)
                {
                    Color cor = maskReset.renderer.material.color;
                    cor.a = cor.a + 8 * Time.deltaTime;
                    maskReset.renderer.material.color = cor;
                    yield return null;
                }
                camMain.transform.position = new Vector3(0, 1, -10);
                afastaParedes(velCheckpoint);
                fadeMask = false;
                while (maskReset.renderer.material.color.a > 2)
                {
                    yield return null;
                }
                StartCoroutine_Auto(controladorDisparaObjetos.atualizaIntervalosTempo(false, Color.white));
                StartCoroutine_Auto(controladorSons.tocaMusica(30));
            }
            else if (!usarPhoenix)
            {
                // Reward on the 2nd, 4th, 10th and 15th play: an item is added and a menu action
                // runs, then time pauses. FixedUpdate does not run while timeScale is 0, so the
                // mask waits below hold until something restores time.
                saveSystem.somaQuantidadeJogada();
                if (saveSystem.getQuantidadeJogada() == 2)
                {
                    StartCoroutine_Auto(controladorMudancaMenus.executaAcao(53));
                    saveSystem.quantidadeDoublePoints = saveSystem.quantidadeDoublePoints + 1;
                    yield return new WaitForSeconds(1);
                    Time.timeScale = 0;
                }
                else if (saveSystem.getQuantidadeJogada() == 4)
                {
                    StartCoroutine_Auto(controladorMudancaMenus.executaAcao(52));
                    saveSystem.quantidadeGaruda = saveSystem.quantidadeGaruda + 1;
                    yield return new WaitForSeconds(1);
                    Time.timeScale = 0;
                }
                else if (saveSystem.getQuantidadeJogada() == 10)
                {
                    StartCoroutine_Auto(controladorMudancaMenus.executaAcao(51));
                    saveSystem.quantidadeZapdos = saveSystem.quantidadeZapdos + 1;
                    yield return new WaitForSeconds(1);
                    Time.timeScale = 0;
                }
                else if (saveSystem.getQuantidadeJogada() == 15)
                {
                    StartCoroutine_Auto(controladorMudancaMenus.executaAcao(49));
                    saveSystem.quantidadeLife = saveSystem.quantidadeLife + 1;
                    yield return new WaitForSeconds(1);
                    Time.timeScale = 0;
                }

                // Mode 0 fades to the mask, resets the camera and walls, and then runs the full
                // resetControllers. Mode 1 only fades, leaving the survival ending to the final
                // block.
                if (saveSystem.modoSelected == 0)
                {
                    fadeMask = true;
                    while (maskReset.renderer.material.color.a < 1)
                    {
                        yield return null;
                    }
                    camMain.transform.position = new Vector3(0, 1, -10);
                    afastaParedes(velCheckpoint);
                    fadeMask = false;
                    while (maskReset.renderer.material.color.a > 2)
                    {
                        yield return null;
                    }
                    resetControllers();
                }
                else if (saveSystem.modoSelected == 1)
                {
                    fadeMask = true;
                    while (maskReset.renderer.material.color.a < 1)
                    {
                        yield return null;
                    }
                    fadeMask = false;
                    while (maskReset.renderer.material.color.a > 2)
                    {
                        yield return null;
                    }
                }
            }
            else
            {
                // Phoenix revive: consumes the armed Phoenix and returns distance to the last
                // checkpoint snapshot. Ordinary walls are parked and a checkpoint wall is placed
                // before the hero to be blown up with a green explosion. This requires at least
                // one wall whose name contains "checkpoint"; the last match is used.
                usarPhoenix = false;
                controladorDistancia.setDistancia(ultimaDistancia);
                camMain.transform.position = new Vector3(0, 1, -10);
                camMain.transform.rotation = Quaternion.identity;
                GameObject checkpoint = null;
                foreach (GameObject parede in paredes)
                {
                    if (!parede.name.Contains("checkpoint"))
                    {
                        parede.transform.position = new Vector3(-30, 40, 0);
                    }
                    else
                    {
                        checkpoint = parede;
                        parede.transform.position = new Vector3(1.347632f, 1.605157f, -5.403657f);
                    }
                }
                camMain.transform.position = new Vector3(0, 1, -10);
                StartCoroutine_Auto(controladorSons.playSound(8));
                efeitoDead3.emit = true;
                yield return new WaitForSeconds(1);
                efeitoDead3.emit = false;
                StartCoroutine_Auto(controladorSons.playSound(0));
                StartCoroutine_Auto(controladorSons.playSound(5));
                StartCoroutine_Auto(poolObstaculos.instanciaParedeExp(checkpoint.transform.position, checkpoint.renderer.material, Color.green, bonusBlue != 1 && usandoBonus, bonusRed != 1 && usandoBonus));
                checkpoint.transform.position = new Vector3(-30, 40, 0);
                efeitoPhoenixReviveAnimation.animation.Play();
                efeitoPhoenixReviveLuz.enabled = true;
                efeitoPhoenixReviveGlow.active = true;
                // Restores phase, checkpoint, distance and scenery from the snapshot while the
                // revive clip plays.
                restauraDadosUltimoCheckpoint();
                efeitoPhoenixRevive1.emit = true;
                efeitoPhoenixRevive2.emit = true;
                animation.CrossFade("Phoenix2");
                while (animation.IsPlaying("Phoenix2"))
                {
                    yield return null;
                }
                efeitoPhoenixRevive1.emit = false;
                efeitoPhoenixRevive2.emit = false;
                efeitoPhoenixReviveLuz.enabled = false;
                efeitoPhoenixReviveGlow.active = false;
                colisorGaruda.enabled = false;
                fadeMask = false;
                while (maskReset.renderer.material.color.a > 3)
                {
                    yield return null;
                }
                controlaCenario.resetVelocidade();
                // The checkpoint light is sent moving at -2.5 × the obstacle speed along x.
                luzCheckpoint.rigidbody.velocity = new Vector3(-controladorDisparaObjetos.getVelocidade() * 2.5f, 0, 0);
            }

            animation.CrossFade("Run3");
            controlaCenario.desahabilitaBuracos();
            colliderObjeto.enabled = true;
            verificaItensHUDS();
            // Once the tutorial pref is 0, obstacles are allowed to restart.
            if (PlayerPrefs.HasKey("jogarTutorial") && PlayerPrefs.GetInt("jogarTutorial") == 0)
            {
                controladorDisparaObjetos.stopAll = false;
            }
            // Mode 0, a Phoenix revive, or obstacles still stopped bring the hero back to life.
            // Otherwise the phase controller runs the survival ending and estaMorto stays true.
            if (saveSystem.modoSelected == 0 || reviverSurvival || controladorDisparaObjetos.stopAll)
            {
                morreuTutorial = true;
                estaMorto = false;
                StartCoroutine_Auto(controladorSons.voltarMusica());
                StartCoroutine_Auto(controladorDisparaObjetos.desativaCluster());
            }
            else
            {
                StartCoroutine_Auto(controladorFase.morreuSurvival());
                StartCoroutine_Auto(controladorDisparaObjetos.desativaCluster());
            }
            camMain.transform.position = new Vector3(0, 1, -10);
            camMain.transform.rotation = Quaternion.identity;
            colliderCima.size = colliderOriginal;
            katana.renderer.material = katanaMatOff;
            katana.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shared step for every tap attack: plays the sound, turns on the hitbox at the hand or leg
    /// center for the given side, and starts the timer that turns it off.
    /// </summary>
    private void ativarGolpe(int som, Vector3 centro, bool ladoEsquerdo)
    {
        StartCoroutine_Auto(controladorSons.playSound(som));
        colliderAcao.enabled = true;
        colliderAcao.center = centro;
        isLeftSide = ladoEsquerdo;
        StartCoroutine_Auto(desabilitaColliderAcao());
    }

    /// <summary>
    /// Sprint tap. With a 0.02 fixed step each tap adds 1.3 to countTap, taps 6 to 9 add 1.7, and
    /// tap 10 onward adds 2.1, against a decay of 0.44 per fixed step.
    /// </summary>
    private void acelerarCorrida()
    {
        countTap += Time.fixedDeltaTime * 65f;
        numeroTaps++;
        if (numeroTaps > 5)
        {
            countTap += Time.fixedDeltaTime * 20f;
        }
        if (numeroTaps >= 10)
        {
            countTap += Time.fixedDeltaTime * 20f;
        }
    }

    /// <summary>
    /// Coroutine for a single touch. It acts only with exactly one touch, the cooldown met and no
    /// Damage clip playing, and the first button under the touch wins. Attacks set the cooldown to
    /// 0.4 and pick a clip variant at random. Item slots are mapped to action codes of
    /// CharacterControlSwipeAndShake.
    /// </summary>
    public IEnumerator CharacterControlTap()
    {
        Touch toque = default(Touch);
        int quantidadeToques = Input.touchCount;
        if (quantidadeToques == 1 && countSameAction >= limiteAcao && !animation.IsPlaying("Damage"))
        {
            toque = Input.GetTouch(0);
            randomAction = Random.Range(0f, 1f);
            bool inicioToque = toque.phase == TouchPhase.Began;
            if (punchRButton.HitTest(toque.position) && punchRButton.enabled && inicioToque)
            {
                countSameAction = 0.4f;
                if (hasDoubts)
                {
                    animacaoHeroi("PunchRightDoubt");
                    // With doubts the hitbox opens only after a 0.5 s delay.
                    yield return new WaitForSeconds(0.5f);
                }
                else if (randomAction <= 0.5f)
                {
                    animacaoHeroi("PunchRight");
                }
                else
                {
                    animacaoHeroi("PunchRight2");
                }
                ativarGolpe(12, posColliderHand, false);
            }
            else if (punchLButton.HitTest(toque.position) && punchLButton.enabled && inicioToque)
            {
                countSameAction = 0.4f;
                if (hasDoubts)
                {
                    animacaoHeroi("PunchRightDoubt");
                    yield return new WaitForSeconds(0.5f);
                }
                else if (randomAction <= 0.5f)
                {
                    animacaoHeroi("PunchLeft");
                }
                else
                {
                    animacaoHeroi("PunchLeft2");
                }
                ativarGolpe(12, posColliderHand, true);
            }
            else if (kickRButton.HitTest(toque.position) && kickRButton.enabled && inicioToque)
            {
                countSameAction = 0.4f;
                if (hasDoubts)
                {
                    animacaoHeroi("KickRightDoubt");
                    yield return new WaitForSeconds(0.5f);
                }
                else if (randomAction <= 0.5f)
                {
                    animacaoHeroi("KickRight");
                }
                else
                {
                    animacaoHeroi("KickRight2");
                }
                ativarGolpe(13, posColliderLeg, false);
            }
            else if (kickLButton.HitTest(toque.position) && kickLButton.enabled && inicioToque)
            {
                countSameAction = 0.4f;
                if (hasDoubts)
                {
                    animacaoHeroi("KickRightDoubt");
                    yield return new WaitForSeconds(0.5f);
                }
                else if (randomAction <= 0.5f)
                {
                    animacaoHeroi("KickLeft");
                }
                else
                {
                    animacaoHeroi("KickLeft2");
                }
                ativarGolpe(13, posColliderLeg, true);
            }
            else if (hudsItens[0].HitTest(toque.position) && hudsItens[0].enabled && inicioToque)
            {
                CharacterControlSwipeAndShake(5);
            }
            else if (hudsItens[1].HitTest(toque.position) && hudsItens[1].enabled && inicioToque)
            {
                CharacterControlSwipeAndShake(3);
            }
            else if (hudsItens[2].HitTest(toque.position) && hudsItens[2].enabled && inicioToque)
            {
                CharacterControlSwipeAndShake(2);
            }
            else if (hudsItens[3].HitTest(toque.position) && hudsItens[3].enabled && inicioToque)
            {
                CharacterControlSwipeAndShake(4);
            }
            else if (!usandoBoost && boostButton.gameObject.active && boostButton.HitTest(toque.position) && boostButton.enabled && inicioToque)
            {
                // Boost and bonus are started by name so that a later StopCoroutine by name can
                // stop them.
                StopCoroutine("boostMode");
                StartCoroutine("boostMode", true);
            }
            else if (!usandoBonus && bonusButton.gameObject.active && bonusButton.HitTest(toque.position) && bonusButton.enabled && inicioToque)
            {
                StopCoroutine("bonusMode");
                StartCoroutine("bonusMode", true);
            }
            else if (swordTapOn && runButton.HitTest(toque.position) && runButton.gameObject.active && runButton.enabled && inicioToque)
            {
                if (transform.position.x <= 3.5f)
                {
                    acelerarCorrida();
                }
            }
        }

        // Sword swing, checked separately. It needs 2 s since the last action, so it never fires
        // right after another tap action. It reuses the randomAction drawn above, which always
        // runs when this condition holds. ativarGolpe marks it as a left-side attack.
        if (quantidadeToques == 1 && countSameAction >= 2 && !animation.IsPlaying("Damage") && swordTapOn && swordButton.HitTest(toque.position) && swordButton.gameObject.active && swordButton.enabled && toque.phase == TouchPhase.Began && countSameAction >= limiteAcao)
        {
            countSameAction = 0.4f;
            StartCoroutine_Auto(controladorSons.playSound(35));
            if (randomAction <= 0.5f)
            {
                animacaoHeroi("SwordHit");
            }
            else
            {
                animacaoHeroi("SwordHit2");
            }
            ativarGolpe(12, posColliderHand, true);
        }
    }

    /// <summary>
    /// Coroutine for keyboard input. d, a, c and z attack; q, w, e and r use items; space jumps; b
    /// rolls; t and g start boost and bonus; i sprints; o swings the sword. Unlike touch, attacks
    /// here do not check the limiteAcao cooldown, while jump, roll and items still go through it.
    /// </summary>
    public IEnumerator CharacterControlTapTeclado()
    {
        if (!animation.IsPlaying("Damage"))
        {
            randomAction = Random.Range(0f, 1f);
            if (Input.GetKeyDown("d") && punchRButton.enabled)
            {
                countSameAction = 0.4f;
                if (hasDoubts)
                {
                    animacaoHeroi("PunchRightDoubt");
                    yield return new WaitForSeconds(0.5f);
                }
                else if (randomAction <= 0.5f)
                {
                    animacaoHeroi("PunchRight");
                }
                else
                {
                    animacaoHeroi("PunchRight2");
                }
                ativarGolpe(12, posColliderHand, false);
            }
            else if (Input.GetKeyDown("a") && punchLButton.enabled)
            {
                countSameAction = 0.4f;
                if (hasDoubts)
                {
                    animacaoHeroi("PunchRightDoubt");
                    yield return new WaitForSeconds(0.5f);
                }
                else if (randomAction <= 0.5f)
                {
                    animacaoHeroi("PunchLeft");
                }
                else
                {
                    animacaoHeroi("PunchLeft2");
                }
                ativarGolpe(12, posColliderHand, true);
            }
            else if (Input.GetKeyDown("c") && kickRButton.enabled)
            {
                countSameAction = 0.4f;
                if (hasDoubts)
                {
                    animacaoHeroi("KickRightDoubt");
                    yield return new WaitForSeconds(0.5f);
                }
                else if (randomAction <= 0.5f)
                {
                    animacaoHeroi("KickRight");
                }
                else
                {
                    animacaoHeroi("KickRight2");
                }
                ativarGolpe(13, posColliderLeg, false);
            }
            else if (Input.GetKeyDown("z") && kickLButton.enabled)
            {
                countSameAction = 0.4f;
                if (hasDoubts)
                {
                    animacaoHeroi("KickRightDoubt");
                    yield return new WaitForSeconds(0.5f);
                }
                else if (randomAction <= 0.5f)
                {
                    animacaoHeroi("KickLeft");
                }
                else
                {
                    animacaoHeroi("KickLeft2");
                }
                ativarGolpe(13, posColliderLeg, true);
            }
            else if (Input.GetKeyDown("q") && hudsItens[0].enabled)
            {
                CharacterControlSwipeAndShake(5);
            }
            else if (Input.GetKeyDown("w") && hudsItens[1].enabled)
            {
                CharacterControlSwipeAndShake(3);
            }
            else if (Input.GetKeyDown("e") && hudsItens[2].enabled)
            {
                CharacterControlSwipeAndShake(2);
            }
            else if (Input.GetKeyDown("r") && hudsItens[3].enabled)
            {
                CharacterControlSwipeAndShake(4);
            }
            else if (Input.GetKeyDown("space"))
            {
                CharacterControlSwipeAndShake(0);
            }
            else if (Input.GetKeyDown("b"))
            {
                CharacterControlSwipeAndShake(1);
            }
            else if (!usandoBoost && Input.GetKeyDown("t") && boostButton.enabled)
            {
                StopCoroutine("boostMode");
                StartCoroutine("boostMode", true);
            }
            else if (!usandoBonus && Input.GetKeyDown("g") && bonusButton.enabled)
            {
                StopCoroutine("bonusMode");
                StartCoroutine("bonusMode", true);
            }
            else
            {
                if (Input.GetKeyDown("i") && transform.position.x <= 3.5f)
                {
                    acelerarCorrida();
                    // A sprint key ends the coroutine here, so the sword check below is skipped.
                    yield break;
                }
                // Keyboard sword: needs 2 s since the last action and also clears the sprint taps.
                if (Input.GetKeyDown("o") && countSameAction >= 2)
                {
                    countSameAction = 0.4f;
                    StartCoroutine_Auto(controladorSons.playSound(35));
                    countTap = 0;
                    numeroTaps = 0;
                    if (randomAction <= 0.5f)
                    {
                        animacaoHeroi("SwordHit");
                    }
                    else
                    {
                        animacaoHeroi("SwordHit2");
                    }
                    ativarGolpe(12, posColliderHand, true);
                }
            }
        }
    }

    /// <summary>
    /// Coroutine that keeps the attack hitbox on for 0.7 s, or 2 s during animCheckpoint, counted
    /// in scaled frame time on the shared static counter, then turns it off.
    /// </summary>
    public IEnumerator desabilitaColliderAcao()
    {
        countColliderAcao = 0;
        float limite = animCheckpoint ? 2f : 0.7f;
        while (countColliderAcao < limite)
        {
            countColliderAcao += Time.deltaTime;
            yield return null;
        }
        colliderAcao.enabled = false;
    }

    /// <summary>
    /// Coroutine for a standalone left-side punch with a fixed 0.7 s hitbox. It bypasses
    /// ativarGolpe, so it plays no sound and leaves the shared timer alone.
    /// </summary>
    public IEnumerator headPunch()
    {
        countSameAction = 0.2f;
        animation.CrossFade("HeadPunch", 0.01f);
        colliderAcao.enabled = true;
        colliderAcao.center = posColliderHand;
        isLeftSide = true;
        yield return new WaitForSeconds(0.7f);
        colliderAcao.enabled = false;
    }

    /// <summary>
    /// Plays the requested clip, or during animCheckpoint one of four special moves chosen with
    /// equal odds. Random.Range(0, 1) can return 1, which the last bound still covers.
    /// </summary>
    public void animacaoHeroi(string nome)
    {
        if (!animCheckpoint)
        {
            animation.CrossFade(nome);
        }
        else
        {
            float sorteio = Random.Range(0f, 1f);
            countSameAction = 0.2f;
            hasDoubts = false;
            if (sorteio <= 0.25f)
            {
                animation.CrossFade("DragonPunch");
            }
            else if (sorteio <= 0.5f)
            {
                animation.CrossFade("TigerKnee");
            }
            else if (sorteio <= 0.75f)
            {
                animation.CrossFade("SupermanPunch");
            }
            else if (sorteio <= 1f)
            {
                animation.CrossFade("FlyingKick");
            }
        }
    }

    /// <summary>
    /// Moves and items by action code: 0 jump, 1 roll, 2 Garuda, 3 Zapdos, 4 double points, 5
    /// Phoenix. Each item code needs a stock above zero and uses one up.
    /// </summary>
    public void CharacterControlSwipeAndShake(int acao)
    {
        if (countSameAction >= limiteAcao && !animation.IsPlaying("Damage"))
        {
            // A jump needs a countSameAction of at least 0.9 and resets it to 0.1. The next jump
            // is then 0.8 s away and the next attack 0.5 s away. A roll needs 1.1.
            if (acao == 0 && countSameAction - 0.3f >= limiteAcao)
            {
                countSameAction = 0.1f;
                if (animacaoJump1)
                {
                    animation.CrossFade("Jump");
                }
                else
                {
                    animation.CrossFade("Jump2");
                }
                StartCoroutine_Auto(controladorSons.playSound(14));
                animacaoJump1 = !animacaoJump1;
            }
            else if (acao == 1 && countSameAction - 0.5f >= limiteAcao)
            {
                countSameAction = 0.1f;
                if (animacaoRoll1)
                {
                    animation.CrossFade("Roll");
                }
                else
                {
                    animation.CrossFade("Roll2");
                }
                StartCoroutine_Auto(controladorSons.playSound(15));
                animacaoRoll1 = !animacaoRoll1;
            }
            else if (!desabilitaUsarItens && acao == 2)
            {
                if (saveSystem.quantidadeGaruda > 0)
                {
                    saveSystem.quantidadeGaruda = saveSystem.quantidadeGaruda - 1;
                    // Garuda sets the cooldown to -1, blocking every other action for 1.6 s.
                    countSameAction = -1f;
                    efeitoGarudaInicio.emit = true;
                    animation.CrossFade("Garuda");
                    StartCoroutine_Auto(itemControl("Garuda"));
                    StartCoroutine_Auto(controladorSons.playSound(8));
                }
            }
            else if (!desabilitaUsarItens && acao == 3)
            {
                if (saveSystem.quantidadeZapdos > 0)
                {
                    saveSystem.quantidadeZapdos = saveSystem.quantidadeZapdos - 1;
                    countSameAction = 0.35f;
                    animation.CrossFade("Zapdos");
                    efeitoZapdos.emit = true;
                    StartCoroutine_Auto(itemControl("Zapdos"));
                    StartCoroutine_Auto(controladorSons.playSound(6));
                }
            }
            else if (!desabilitaUsarItens && acao == 4)
            {
                if (saveSystem.quantidadeDoublePoints > 0)
                {
                    saveSystem.quantidadeDoublePoints = saveSystem.quantidadeDoublePoints - 1;
                    countSameAction = 0.35f;
                    efeitoDoubleCoins.emit = true;
                    efeitoStart.emit = true;
                    StartCoroutine_Auto(itemControl("DoubleCoin"));
                    StartCoroutine_Auto(controladorSons.playSound(10));
                }
            }
            else if (!desabilitaUsarItens && acao == 5 && saveSystem.quantidadeLife > 0 && !usouPhoenixPartida && !usarPhoenix)
            {
                numeroPhoenixUsadas++;
                if (numeroPhoenixUsadas >= saveSystem.levelLife + 1)
                {
                    usouPhoenixPartida = true;
                }
                saveSystem.quantidadeLife = saveSystem.quantidadeLife - 1;
                countSameAction = 0.35f;
                efeitoPhoenixParticula.emit = true;
                efeitoPhoenixLight.enabled = true;
                StartCoroutine_Auto(itemControl("Phoenix"));
                StartCoroutine_Auto(controladorSons.playSound(4));
            }
        }
    }

    /// <summary>
    /// Item use with a different code map: 0 Phoenix, 1 Zapdos, 2 Garuda, 3 double points. It takes
    /// no stock, skips the cooldown check, and does not count Phoenix uses.
    /// </summary>
    public void usarItemFase(int acao)
    {
        if (!animation.IsPlaying("Damage"))
        {
            if (!desabilitaUsarItens && acao == 2)
            {
                countSameAction = -1f;
                efeitoGarudaInicio.emit = true;
                animation.CrossFade("Garuda");
                StartCoroutine_Auto(itemControl("Garuda"));
                StartCoroutine_Auto(controladorSons.playSound(8));
            }
            else if (!desabilitaUsarItens && acao == 1)
            {
                countSameAction = 0.35f;
                animation.CrossFade("Zapdos");
                efeitoZapdos.emit = true;
                StartCoroutine_Auto(itemControl("Zapdos"));
                StartCoroutine_Auto(controladorSons.playSound(6));
            }
            else if (!desabilitaUsarItens && acao == 3)
            {
                countSameAction = 0.35f;
                efeitoDoubleCoins.emit = true;
                efeitoStart.emit = true;
                StartCoroutine_Auto(itemControl("DoubleCoin"));
                StartCoroutine_Auto(controladorSons.playSound(10));
            }
            else if (!desabilitaUsarItens && acao == 0 && !usarPhoenix)
            {
                countSameAction = 0.35f;
                efeitoPhoenixParticula.emit = true;
                efeitoPhoenixLight.enabled = true;
                StartCoroutine_Auto(itemControl("Phoenix"));
                StartCoroutine_Auto(controladorSons.playSound(4));
            }
        }
    }

    /// <summary>
    /// Sets both habilitado flags, which killHero checks before doing anything.
    /// </summary>
    public void invencivelCheckpoint(bool invencivel)
    {
        garudaFake1.habilitado = invencivel;
        garudaFake2.habilitado = invencivel;
    }

    /// <summary>
    /// The two rotations differ by 180 degrees on x and y, matching the reversed velocity that
    /// itemControl gives the effect on alternate passes.
    /// </summary>
    private void inverteGaruda(bool inverte)
    {
        Quaternion rotacao = efeitoGaruda.transform.rotation;
        if (!inverte)
        {
            rotacao.eulerAngles = new Vector3(-1350, -900, 0);
        }
        else
        {
            rotacao.eulerAngles = new Vector3(-1170, -720, 0);
        }
        efeitoGaruda.transform.rotation = rotacao;
    }

    /// <summary>
    /// Coroutine that runs one item's timed effect and refreshes the HUD when it ends.
    /// </summary>
    public IEnumerator itemControl(string item)
    {
        if (item.Equals("Garuda"))
        {
            bool inverte = false;
            inverteGaruda(inverte);
            StartCoroutine_Auto(controladorSons.playSound(8));
            hudsItens[2].texture = garudaUsando;
            int i = 0;
            // The int counter runs while below 4.5 × (levelGaruda + 1): 5 passes at level 0, 9 at
            // level 1, 14 at level 2. Each pass lasts 2.1 s, so level 0 takes 10.5 s unless the
            // hero dies.
            while (i < 4.5f * (saveSystem.levelGaruda + 1) && !estaMorto)
            {
                StartCoroutine_Auto(controladorSons.playSound(9));
                efeitoGaruda.active = false;
                if (!inverte)
                {
                    efeitoGaruda.transform.position = posicaoEfeitoGaruda;
                }
                else
                {
                    efeitoGaruda.transform.position = posicaoEfeitoGaruda + new Vector3(10, 0, 0);
                }
                // A trail time of 0 while the effect is moved keeps the jump to its start point
                // from leaving a trail.
                trailEfeitoGaruda.time = 0;
                colisorGaruda.enabled = true;
                // Thin collider during the 0.6 s wind-up, full size while the effect sweeps at 20
                // units/s in either direction, then off for the 0.5 s gap.
                colisorGaruda.size = new Vector3(0.1f, 1, 1);
                colisorGaruda.center = new Vector3(-0.5f, 0, 0);
                yield return new WaitForSeconds(0.6f);
                efeitoGaruda.active = true;
                trailEfeitoGaruda.time = 0.2f;
                if (!inverte)
                {
                    efeitoGaruda.rigidbody.velocity = new Vector3(20, 0, 0);
                }
                else
                {
                    efeitoGaruda.rigidbody.velocity = new Vector3(-20, 0, 0);
                }
                colisorGaruda.size = new Vector3(1, 1, 1);
                colisorGaruda.center = new Vector3(-0.3f, 0, 0);
                efeitoGarudaInicio.emit = false;
                yield return new WaitForSeconds(1);
                efeitoGaruda.rigidbody.velocity = new Vector3(0, 0, 0);
                colisorGaruda.enabled = false;
                yield return new WaitForSeconds(0.5f);
                inverte = !inverte;
                inverteGaruda(inverte);
                i++;
            }
            hudsItens[2].texture = hudsAtivadas[2];
        }
        else if (item.Equals("Zapdos"))
        {
            // Zapdos protection lasts 0.2 + 1.2 + 5 × (levelZapdos + 1) + 2 s, for example 8.4 s
            // at level 0. It clears doubts and swaps the hero to the shield material for the main
            // hold.
            colisorGaruda.enabled = true;
            colisorGaruda.size = new Vector3(0.1f, 1, 1);
            colisorGaruda.center = new Vector3(-0.5f, 0, 0);
            StartCoroutine_Auto(controladorSons.playSound(6));
            hudsItens[1].texture = impuUsando;
            removeDoubts();
            efeitoZapdosBolt.active = true;
            efeitoZapdosBolt.animation.Play();
            zapdosShield.Play();
            yield return new WaitForSeconds(0.2f);
            efeitoZapdosBolt.active = false;
            yield return new WaitForSeconds(1.2f);
            efeitoZapdos.emit = false;
            // Shield texture is index 1 of the hero's texture set.
            if (saveSystem.heroiSelected == 0)
            {
                materialShield.mainTexture = texturaShatterTomoe[1];
            }
            else if (saveSystem.heroiSelected == 1)
            {
                materialShield.mainTexture = texturaShatterHayate[1];
            }
            Material[] novosMateriais = new Material[2];
            novosMateriais[0] = materialShield;
            novosMateriais[1] = materialShield;
            heroMesh.renderer.materials = novosMateriais;
            StartCoroutine_Auto(controladorSons.playSound(7));
            yield return new WaitForSeconds(5 * (saveSystem.levelZapdos + 1));
            zapdosShield.Stop();
            yield return new WaitForSeconds(2);
            heroMesh.renderer.materials = materialOriginal;
            colisorGaruda.enabled = false;
            controladorSons.stopSound(7);
            hudsItens[1].texture = hudsAtivadas[1];
        }
        else if (item.Equals("DoubleCoin"))
        {
            StartCoroutine_Auto(controladorSons.playSound(10));
            hudsItens[3].texture = goldenUsando;
            // Doubles coins for 1 + 10 × (levelDoublePoints + 1) s, for example 11 s at level 0.
            coeficienteDoubleCoins = 2;
            yield return new WaitForSeconds(1);
            efeitoStart.emit = false;
            yield return new WaitForSeconds(10 * (saveSystem.levelDoublePoints + 1));
            coeficienteDoubleCoins = 1;
            efeitoDoubleCoins.emit = false;
            controladorSons.stopSound(10);
            hudsItens[3].texture = hudsAtivadas[3];
        }
        else if (item.Equals("Phoenix"))
        {
            // Arms the revive at once. The visual effects fade after 2 s and 3 s, while
            // usarPhoenix stays true until killHero or resetControllers clears it.
            usarPhoenix = true;
            StartCoroutine_Auto(controladorSons.playSound(4));
            efeitoPhoenixLuz.animation.Play();
            yield return new WaitForSeconds(2);
            efeitoPhoenixParticula.emit = false;
            yield return new WaitForSeconds(1);
            efeitoPhoenixLight.enabled = false;
        }
        verificaItensHUDS();
    }

    public bool getDroneOn()
    {
        return controladorDisparaObjetos.droneOn;
    }
}
