/*
 * Drives the obstacle run. FixedUpdate counts time and, at random intervals derived from
 * Parametros difficulty, phase and checkpoint, asks ControladorPoolObjetos for walls, opens floor
 * holes, throws phase items, or starts a longer sequence as a coroutine on this behaviour: cluster
 * mode (which swings the camera), a group of four falling walls, or a drone fight.
 * ajustaParametros recomputes speed and spawn intervals and pushes them to the buildings; the
 * floor and the hero get the speed through other calls. The shared flag stopAll halts regular
 * spawning while a tutorial, a drone fight or a garuda countdown runs, and the shop flag of
 * ControladorMudancaMenus pauses both spawning and the drone loop. ResetToDefault restores
 * counters, drone state and the pool for a new run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ControladorDisparaObstaculos : MonoBehaviour
{
	private Vector3 posObstaculoCima;
	private Vector3 posObstaculoBaixo;
	private Vector3 posObstaculoCimaMovel;
	private Vector3 posObstaculoBaixoMovel;
	private Vector3 posObstaculoCimaGrupo;
	private Vector3 posObstaculoBaixoGrupo;
	private ControladorTutorial controladorTutorial;
	private float random;
	private ControladorPoolObjetos poolObstaculos;
	/// <summary>
	/// Seconds that counterSegundos must reach before the next regular spawn; starts at 0 and is
	/// redrawn between quantidadeTempoMinina and quantidadeTempoMaxima after each spawn.
	/// </summary>
	private float quantidadeTempoAtual;
	private float quantidadeTempoMinina;
	private float quantidadeTempoMaxima;
	private int probabilidadeExtraCoins;
	private int probabilidadeDoubts;
	public  bool clusterOn;
	/// <summary>
	/// Seconds since the last regular spawn; starting it at -3 while quantidadeTempoAtual is 0
	/// delays the first spawn of a run by 3 seconds.
	/// </summary>
	private float counterSegundos;
	/// <summary>
	/// Spawn timer used while clusterOn is set; a wall fires once it passes 40% of
	/// quantidadeTempoMinina, e.g. 1.12 s when the minimum is 2.8 s.
	/// </summary>
	private float counterCluster;
	/// <summary>
	/// Time spent in cluster mode; FixedUpdate leaves the mode when it reaches 13 s.
	/// </summary>
	private float counterDesativaCluster;
	/// <summary>
	/// Negative while a garuda pause runs, holding the seconds left; FixedUpdate raises it to 0 and
	/// then resumes spawning.
	/// </summary>
	private float counterGaruda;
	private GameObject objeto;
	/// <summary>
	/// Scroll speed for obstacles and floor, already multiplied by 2.5; code that needs the base
	/// speed divides by 2.5 again.
	/// </summary>
	public float velocidade;
	private Parametros parametros;
	private ControlaCenario controlaCenario;
	private ControladorAcoes controladorAcoes;
	private ControlaFase controladorFase;
	private ControladorMudancaMenus controladorMudancaMenus;
	private Vector3 posCameraInicio;
	private Vector3 rotCameraInicio;
	/// <summary>
	/// Chance per spawn to enter cluster mode; -1 blocks every roll because Random.Range(0, 1f) is
	/// never below 0.
	/// </summary>
	private float proabilidadeCluster;
	private Camera camMain;
	/// <summary>
	/// Chance per spawn of a drone fight, capped at 0.45 by ajustaParametros.
	/// </summary>
	private float probabilidadeDrone;
	/// <summary>
	/// Seconds since the last drone fight; a new fight needs at least 20, so the start value 30
	/// allows the first fight at once.
	/// </summary>
	private float countDrone;
	/// <summary>
	/// Captured in Awake before any fight recolours the drone, so every heat fade and
	/// ResetToDefault can return to it.
	/// </summary>
	private Color corDroneOriginal;
	private Color corParticulaDroneOriginal;
	public MoveObjectConstant predio1;
	public MoveObjectConstant predio2;
	public MoveObjectConstant predio3;
	private bool completouTutDrone0;
	private bool completouTutDrone1;
	private ControladorSons controladorSons;
	public bool jogarTutorialGolden;
	public bool jogarTutorialDoubt;
	public bool disparaBuracosChao;
	public ParticleSystem explosaoDrone;
	/// <summary>
	/// While set, FixedUpdate spawns nothing and only the garuda countdown advances.
	/// </summary>
	public bool stopAll;
	public Vector3 posCameraCluster;
	public Vector3 rotCameraCluster;
	public ParticleSystem[] particulasFogoDrone;
	public Material materialNormalNeutralWall;
	public Material materialNormalRightWall;
	public Material materialNormalLeftWall;
	public Material materialExtraCoinRightWall;
	public Material materialExtraCoinLeftWall;
	public Material materialDoubtWall;
	public GameObject textoTutorialGolden;
	public GameObject textoTutorialDoubt;
	public ItemFase itemFase;
	public GameObject drone;
	public GameObject laser1;
	/// <summary>
	/// Set when a fight starts; every wait loop in controlaDrone holds while it is false.
	/// </summary>
	public bool droneOn;
	public GameObject[] swordBotoes;
	public ParticleSystem heatDrone;
	/// <summary>
	/// Set by pararDrone so the drone and camera lerp loops exit early; ResetToDefault clears it
	/// right after stopping the coroutines.
	/// </summary>
	public bool stopDrone;
	public GameObject[] textosDrone;
	public ParticleSystem expMissil;
	
	/// <summary>
	/// Same starting values that ResetToDefault restores.
	/// </summary>
	public ControladorDisparaObstaculos()
	{
		this.probabilidadeExtraCoins = -1;
		this.probabilidadeDoubts = -1;
		this.counterSegundos = -3f;
		this.counterCluster = -8f;
		this.proabilidadeCluster = 0.2f;
		this.countDrone = 30f;
	}
	
	/// <summary>
	/// Finds collaborators by object name or tag; a missing object throws here and leaves the later
	/// fields unset, so the scene must contain every named object.
	/// </summary>
	public virtual void Awake()
	{
		camMain = Camera.main;
		this.parametros = (Parametros) GameObject.Find( "ControladorParametros").GetComponent( "Parametros");
		this.controlaCenario = (ControlaCenario) GameObject.Find( "ControladorFase").GetComponent( "ControlaCenario");
		this.controladorAcoes = (ControladorAcoes) GameObject.FindGameObjectWithTag( "HeroController").GetComponent( "ControladorAcoes");
		this.controladorFase = (ControlaFase) GameObject.Find( "ControladorFase").GetComponent( "ControlaFase");
		this.poolObstaculos = (ControladorPoolObjetos) GameObject.Find( "ControladorPool").GetComponent( "ControladorPoolObjetos");
		this.controladorTutorial = (ControladorTutorial) GameObject.Find( "ControladorTutorial").GetComponent( "ControladorTutorial");
		this.controladorMudancaMenus = (ControladorMudancaMenus) GameObject.Find( "ControladorMenu").GetComponent( "ControladorMudancaMenus");
		// Spawn points for single walls: top and bottom, plus higher and lower starts for moving
		// walls.
		this.posObstaculoCima = new Vector3( 7.617714f, 2.041299f, -5.403657f);
		this.posObstaculoBaixo = new Vector3( 7.617714f, -0.2329847f, -5.403657f);
		this.posObstaculoCimaMovel = new Vector3( 7.617714f, 3.159741f, -5.403657f);
		this.posObstaculoBaixoMovel = new Vector3( 7.617714f, -1.526179f, -5.403657f);
		this.posObstaculoCimaGrupo = new Vector3( 0, 7.689381f, -5.585449f);
		this.posObstaculoBaixoGrupo = new Vector3( 12, -4, -5.585449f);
		// The drone's renderer is read here, so drone must be assigned in the inspector before
		// Awake runs.
		this.corDroneOriginal = this.drone.renderer.material.GetColor( "_RimColor");
		this.controladorSons = (ControladorSons) GameObject.Find( "ControladorSons").GetComponent( "ControladorSons");
		this.corParticulaDroneOriginal = this.particulasFogoDrone[0].startColor;
		// A missing key counts as wanting both tutorials.
		if ( !PlayerPrefs.HasKey( "jogarTutorial") || PlayerPrefs.GetInt( "jogarTutorial") == 1)
		{
			this.jogarTutorialGolden = true;
			this.jogarTutorialDoubt = true;
		}
		// Runs after the lookups because it reads parametros and the buildings.
		this.ajustaParametros();
	}
	
	public virtual void Start()
	{
		// Sword buttons start hidden; controlaDrone shows them only once the drone tutorial has
		// been stored as done.
		foreach (GameObject objeto in this.swordBotoes)
		{
			objeto.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sets all three buildings to the same raw value, without the per-building
	/// multiplicadorDistancia that ajustaParametros applies.
	/// </summary>
	public virtual void  setVelocidadePredios( float vel)
	{
		this.predio1.setVelocidade(vel);
		this.predio2.setVelocidade(vel);
		this.predio3.setVelocidade(vel);
	}
	
	/// <summary>
	/// Restores the constructor defaults and parks the drone above the screen, at the same spot
	/// controlaDrone returns it to.
	/// </summary>
	public virtual void  ResetToDefault()
	{
		this.quantidadeTempoAtual = 0;
		this.quantidadeTempoMinina = 0;
		this.quantidadeTempoMaxima = 0;
		this.probabilidadeExtraCoins = -1;
		this.probabilidadeDoubts = -1;
		this.clusterOn = false;
		this.counterSegundos = -3f;
		this.counterCluster = -8f;
		this.counterDesativaCluster = 0;
		this.counterGaruda = 0;
		this.velocidade = 0;
		this.droneOn = false;
		this.countDrone = 30f;
		// pararDrone stops every coroutine on this behaviour, including a running fight, a cluster
		// camera move or a tutorial, so stopDrone can be cleared right afterwards without old
		// loops seeing it.
		this.pararDrone();
		this.stopDrone = false;
		this.drone.renderer.material.SetColor( "_RimColor", corDroneOriginal);
		this.particulasFogoDrone[0].startColor = corParticulaDroneOriginal;
		this.particulasFogoDrone[1].startColor = corParticulaDroneOriginal;
		this.drone.transform.position = new Vector3( 4.7f, 10, -5.4f);
		this.drone.transform.rotation = Quaternion.Euler( new Vector3( 270, 90, 0));
		this.droneOn = false;
		this.completouTutDrone0 = false;
		this.completouTutDrone1 = false;
		this.poolObstaculos.ResetToDefault();
	}
	
	public virtual void  saiuScoreScreen()
	{
		this.controladorFase.saiuScoreScreen();
	}
	
	/// <summary>
	/// Spawns one wall of a named colour at the static top or bottom point, bypassing the random
	/// draws in FixedUpdate.
	/// </summary>
	public virtual void  dispararParedeTutorial( string cor, bool posBaixo)
	{
		if ( !posBaixo)
		{
			this.poolObstaculos.instanciaObstaculos(this.posObstaculoCima, cor, this.velocidade, 0);
		}
		else
		{
			this.poolObstaculos.instanciaObstaculos(this.posObstaculoBaixo, cor, this.velocidade, 0);
		}
	}
	
	public virtual void  aparecerBarreiras()
	{
		// The ControlaFase coroutine runs on this behaviour, so pararDrone and ResetToDefault also
		// stop it.
		this.StartCoroutine_Auto(this.controladorFase.aparecerBarreiras());
	}
	
	/// <summary>
	/// Zero restarts the current interval; quantidadeTempoAtual stays as drawn.
	/// </summary>
	public virtual void  resetCounterSegundos()
	{
		this.counterSegundos = 0;
	}
	
	/// <summary>
	/// Like ajustaParametros, but the base comes from vel and difficulty weighs 0.12 instead of
	/// 0.22; the hero is not updated. Example: vel 2, difficulty 1 and phase 2 give 2.28 for the
	/// buildings (times their multipliers) and 5.7 for the floor.
	/// </summary>
	public virtual void  atualizaVelocidadeBoost( float vel)
	{
		this.velocidade = vel + this.parametros.dificuldade * 0.12f + this.parametros.fase * 0.08f;
		this.predio1.setVelocidade(-(this.velocidade * this.predio1.multiplicadorDistancia));
		this.predio2.setVelocidade(-(this.velocidade * this.predio2.multiplicadorDistancia));
		this.predio3.setVelocidade(-(this.velocidade * this.predio3.multiplicadorDistancia));
		this.velocidade = this.velocidade * 2.5f;
		this.controlaCenario.setVelocidadeChao(this.velocidade);
	}
	
	/// <summary>
	/// Phase transition: blocks cluster rolls with -1, recomputes parameters, optionally changes
	/// the walls, waits out the shop, then updates the hero and sets the new cluster chance.
	/// </summary>
	public virtual IEnumerator atualizaIntervalosTempo( bool mudaCenario, Color cor)
	{
		this.proabilidadeCluster = -1f;
		// Before phase 5, any cluster is ended and the spawn interval restarted.
		if ( this.parametros.fase < 5)
		{
			this.counterSegundos = 0;
			this.StartCoroutine_Auto(this.desativaCluster());
			/// Desativa Cluster
		}
		
		this.ajustaParametros();
		
		this.controlaCenario.setVelocidadeChao(this.velocidade);
		if ( mudaCenario)
		{
			// Same test that sets disparaBuracosChao, so the wall change gets true once holes are
			// enabled.
			if ( this.parametros.fase > 2 || ( this.parametros.fase > 1 && this.parametros.checkpoint > 0))
			{
				yield return this.StartCoroutine_Auto( this.controlaCenario.startMudaParede( true, cor));
			}
			else
			{
				yield return this.StartCoroutine_Auto( this.controlaCenario.startMudaParede( false, cor));
			}
			
		}
		// Hero speed and cluster chance wait until the shop closes.
		while (this.controladorMudancaMenus.shopOn)
		{
			yield return null;
		}
		this.controladorAcoes.atualizaVelocidade(this.velocidade);
		// Example: difficulty 1, phase 2, checkpoint 0 gives 0.2 + 0.015 + 0.02 = 0.235.
		this.proabilidadeCluster = 0.2f + this.parametros.dificuldade * 0.015f + this.parametros.fase * 0.01f + this.parametros.checkpoint * 0.01f;
	}
	
	/// <summary>
	/// Resumes regular spawning 3 s after being started.
	/// </summary>
	public virtual IEnumerator delayRetiraStopAll()
	{
		yield return new WaitForSeconds(3);
		this.stopAll = false;
	}
	
	/// <summary>
	/// Derives spawn timing, drone and coin chances, hole mode and speed. Example: difficulty 1,
	/// phase 2, checkpoint 0 give intervals of 2.8 to 3.3 s, drone chance 0.105, coin chance 5 and
	/// speed 1.93, stored as 4.825.
	/// </summary>
	public virtual void  ajustaParametros()
	{
		this.quantidadeTempoMinina = 4f - this.parametros.dificuldade * 0.8f - this.parametros.fase * 0.2f - this.parametros.checkpoint * 0.001f;
		this.quantidadeTempoMaxima = 4.5f - this.parametros.dificuldade * 0.8f - this.parametros.fase * 0.2f - this.parametros.checkpoint * 0.001f;
		// The cast makes this a real division; phase 20 gives 0.465, which the next check clamps.
		this.probabilidadeDrone = 0.065f + this.parametros.fase / (float) 50;
		if ( this.probabilidadeDrone > 0.45f)
		{
			this.probabilidadeDrone = 0.45f;
		}
		// Outside this condition, e.g. difficulty 0 with phase 0 and no checkpoint, the field
		// keeps its previous value, which is -1 after construction or reset.
		if ( this.parametros.dificuldade >= 1 || ( this.parametros.dificuldade == 0 && ( this.parametros.checkpoint > 0 || this.parametros.fase > 0)))
		{
			// Rounded to a whole percent: 0.04 plus 0.01 per difficulty level, so difficulty 2
			// gives 6.
			this.probabilidadeExtraCoins = Mathf.RoundToInt((0.04f + this.parametros.dificuldade * 0.01f) * 100);
		}
		
		// Floor holes from phase 3 on, or from phase 2 once a checkpoint was passed.
		if ( this.parametros.fase > 2 || ( this.parametros.fase > 1 && this.parametros.checkpoint > 0))
		{
			this.disparaBuracosChao = true;
		}
		else
		{
			this.disparaBuracosChao = false;
		}
		this.velocidade = 1.55f + this.parametros.dificuldade * 0.22f + this.parametros.fase * 0.08f;
		// Buildings get the speed before the 2.5 factor, scaled by each one's
		// multiplicadorDistancia and negated.
		this.predio1.setVelocidade(-(this.velocidade * this.predio1.multiplicadorDistancia));
		this.predio2.setVelocidade(-(this.velocidade * this.predio2.multiplicadorDistancia));
		this.predio3.setVelocidade(-(this.velocidade * this.predio3.multiplicadorDistancia));
		this.velocidade = this.velocidade * 2.5f;
	}
	
	public virtual float getVelocidade()
	{
		return this.velocidade;
	}
	
	public virtual void  usandoGaruda( float tempo)
	{
		// Sets the pause; the else branch of FixedUpdate counts counterGaruda back to 0 and then
		// clears stopAll.
		this.stopAll = true;
		this.counterGaruda = - tempo;
	}
	
	public virtual bool usouGarudaMasTempoContinua()
	{
		// True when spawning runs or when a garuda countdown is still pending; equivalent to
		// !stopAll || counterGaruda < 0.
		bool tempoContinua = !this.stopAll;
		if ( !tempoContinua)
		{
			tempoContinua = this.stopAll;
			if ( tempoContinua)
			{
				tempoContinua = this.counterGaruda < 0;
			}
			
		}
		
		return tempoContinua;
	}
	
	public virtual float getCounterGaruda()
	{
		return this.counterGaruda;
	}
	
	/// <summary>
	/// Any negative value starts or extends the countdown in FixedUpdate.
	/// </summary>
	public virtual void  setCounterGaruda( float count)
	{
		this.counterGaruda = count;
	}
	
	/// <summary>
	/// Stops spawning for about 13 s: 6 s of clear track, then the text, then after 2 s one gold
	/// wall at the top point, then 5 s more before spawning resumes.
	/// </summary>
	public virtual IEnumerator tutorialGolden()
	{
		this.stopAll = true;
		yield return new WaitForSeconds(6);
		this.controladorTutorial.jogandoTutorial = true;
		this.textoTutorialGolden.SetActive(true);
		yield return new WaitForSeconds(2);
		this.poolObstaculos.instanciaObstaculos(this.posObstaculoCima, "Amarela", this.velocidade, 0);
		yield return new WaitForSeconds(5);
		this.textoTutorialGolden.SetActive(false);
		this.controladorTutorial.jogandoTutorial = false;
		this.stopAll = false;
	}
	
	/// <summary>
	/// Same timing as tutorialGolden, with the doubt text and a black wall.
	/// </summary>
	public virtual IEnumerator tutorialDoubt()
	{
		this.stopAll = true;
		yield return new WaitForSeconds(6);
		this.controladorTutorial.jogandoTutorial = true;
		this.textoTutorialDoubt.SetActive(true);
		yield return new WaitForSeconds(2);
		this.poolObstaculos.instanciaObstaculos(this.posObstaculoCima, "Preto", this.velocidade, 0);
		yield return new WaitForSeconds(5);
		this.textoTutorialDoubt.SetActive(false);
		this.controladorTutorial.jogandoTutorial = false;
		this.stopAll = false;
	}
	
	public virtual bool jogandoTutorial()
	{
		return this.controladorTutorial.jogandoTutorial;
	}
	
	/// <summary>
	/// StopAllCoroutines already covers controlaDrone, so the fight and every other coroutine
	/// started on this behaviour end. stopDrone then makes the lerp loops exit if they are started
	/// again before it is cleared.
	/// </summary>
	public virtual void  pararDrone()
	{
		StopCoroutine("controlaDrone");
		this.StopAllCoroutines();
		this.stopDrone = true;
	}
	
	/// <summary>
	/// Runs each physics step; Time.deltaTime inside FixedUpdate gives the fixed step, so the
	/// counters advance in game seconds.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if ( !this.stopAll && !this.controladorMudancaMenus.shopOn)
		{
			// Regular mode waits for the drawn interval; cluster mode waits on counterCluster
			// instead, which gives a faster rhythm.
			if ( ( this.counterSegundos >= this.quantidadeTempoAtual && !this.clusterOn) || ( this.clusterOn && this.counterCluster > this.quantidadeTempoMinina * 0.4f))
			{
				// Nothing spawns in the last 2 s before ControlaFase moves to the next phase.
				if ( this.controladorFase.counterSegundos <= this.controladorFase.countToNextFase - 2)
				{
					// A drone fight also needs 20 s since the last one and a run distance above
					// 100; it sets stopAll, so regular spawning halts until the fight clears it.
					if ( UnityEngine.Random.Range( 0, 1f) <= this.probabilidadeDrone && this.countDrone >= 20f && this.controladorAcoes.getDistancia() > 100)
					{
						this.droneOn = true;
						this.stopAll = true;
						this.StartCoroutine("controlaDrone");
					}
					else
					{
						/// Usa as probabilidades
						this.random = UnityEngine.Random.Range( 0, 1f);
						// random is drawn before this branch. When holes are enabled and no
						// cluster is active, one spawn in five opens holes instead of a wall.
						if ( this.disparaBuracosChao && UnityEngine.Random.Range( 0, 1f) <= 0.2f && !this.clusterOn)
						{
							this.controlaCenario.habilitaBuracos();
							this.counterSegundos = 0;
							this.counterCluster = -1f;
						}
						else
						{
							//////////////// lança item da fase na pista //////////////////
							if ( UnityEngine.Random.Range( 0, 1f) < 0.05f + this.parametros.fase / (float) 80)
							{
								this.itemFase.lancarItem(this.velocidade);
							}
							
							///////////////// DISPARA OS OBSTACULOS //////////////
							if ( this.random <= 0.4f)
							{
								if ( UnityEngine.Random.Range( 0, 1f) <= 0.6f)
								{
									objeto = this.poolObstaculos.instanciaObstaculos( this.posObstaculoCima, 0, this.probabilidadeExtraCoins, this.probabilidadeDoubts, this.velocidade, 0);
								}
								else 
								{
									// Type 1 walls get a last argument between 35% and 65% of the
									// base speed (velocidade / 2.5), negative for top walls and
									// positive for bottom walls; with velocidade 4.825 the top
									// range is -1.2545 to -0.6755.
									objeto = this.poolObstaculos.instanciaObstaculos( this.posObstaculoCimaMovel, 1, this.probabilidadeExtraCoins, this.probabilidadeDoubts, this.velocidade, UnityEngine.Random.Range( - this.velocidade * 0.65f / 2.5f, - this.velocidade * 0.35f / 2.5f));
								}
								
								this.counterSegundos = 0;
							}
							else if ( this.random > 0.4f && this.random <= 0.8f)
							{
								if ( UnityEngine.Random.Range( 0, 1f) <= 0.5f)
								{
									objeto = this.poolObstaculos.instanciaObstaculos( this.posObstaculoBaixo, 0, this.probabilidadeExtraCoins, this.probabilidadeDoubts, this.velocidade, 0);
								}
								else 
								{
									objeto = this.poolObstaculos.instanciaObstaculos( this.posObstaculoBaixoMovel, 1, this.probabilidadeExtraCoins, this.probabilidadeDoubts, this.velocidade, UnityEngine.Random.Range( this.velocidade * 0.65f / 2.5f, this.velocidade * 0.35f / 2.5f));
								}

								this.counterSegundos = 0;
							}
							else
							{
								// A group needs no active cluster, at least 10 s before the next
								// phase, and difficulty above 1 or phase above 1; otherwise this
								// falls back to a top wall.
								if ( !this.clusterOn && this.controladorFase.counterSegundos <= this.controladorFase.countToNextFase - 10 && ( this.parametros.dificuldade > 1 || ( this.parametros.dificuldade <= 1 && this.parametros.fase > 1)))
								{
									this.StartCoroutine_Auto( this.instanciaObjetosGrupo());
									// -3 on both counters gives the four-wall group time to pass
									// before the next spawn.
									this.counterSegundos = -3f;
									this.counterCluster = -3f;
								}
								else
								{
									if ( UnityEngine.Random.Range( 0, 1f) <= 0.6f)
									{
										objeto = this.poolObstaculos.instanciaObstaculos( this.posObstaculoCima, 0, this.probabilidadeExtraCoins, this.probabilidadeDoubts, this.velocidade, 0);
									}
									else 
									{
										objeto = this.poolObstaculos.instanciaObstaculos( this.posObstaculoCimaMovel, 1, this.probabilidadeExtraCoins, this.probabilidadeDoubts, this.velocidade, UnityEngine.Random.Range( - this.velocidade * 0.65f / 2.5f, - this.velocidade * 0.35f / 2.5f));
									}
									this.counterSegundos = 0;
								}
								
							}

						}
						
						// Cluster roll after each spawn; at difficulty 0 and phase 0, a hit only
						// draws the next interval, the same as a miss.
						if ( UnityEngine.Random.Range( 0, 1f) <= this.proabilidadeCluster && !this.clusterOn)
						{
							if ( this.parametros.dificuldade > 0 || ( this.parametros.dificuldade == 0 && this.parametros.fase > 0))
							{
								// counterCluster at -1 delays the first cluster wall by 1 s plus
								// 40% of the minimum interval.
								this.counterCluster = -1f;
								this.counterSegundos = 0;
								this.StartCoroutine_Auto( this.ativaCluster());
							}
							else
							{
								// New interval, e.g. 2.8 to 3.3 s with the example parameters of
								// ajustaParametros.
								this.quantidadeTempoAtual = UnityEngine.Random.Range( this.quantidadeTempoMinina, this.quantidadeTempoMaxima);
								this.counterCluster = 0;
							}
							
						}
						else
						{
							this.quantidadeTempoAtual = UnityEngine.Random.Range( this.quantidadeTempoMinina, this.quantidadeTempoMaxima);
							this.counterCluster = 0;
						}
						
					}
					
				}
				
			}
			
			// counterCluster and counterDesativaCluster grow only while the mode is on.
			if ( this.clusterOn) //Desativador de Cluster
			{
				
				this.counterCluster += Time.deltaTime;
				this.counterDesativaCluster += Time.deltaTime;
				if ( this.counterDesativaCluster >= 13f)
				{
					// desativaCluster moves the camera back to where ativaCluster found it.
					this.StartCoroutine_Auto( this.desativaCluster());
					this.counterDesativaCluster = 0;
					this.counterSegundos = 0;
					this.counterCluster = 0; //com isso nao precisa resetar os intervalos do cluster
				}
				
			}
			
			this.counterSegundos += Time.deltaTime;
			
		}
		else
		{
			// This branch also runs while the shop is open; the countdown advances only while
			// counterGaruda is negative.
			if ( this.counterGaruda < 0)
			{
				this.counterGaruda += Time.deltaTime;
				if ( this.counterGaruda >= 0)
				{
					this.counterGaruda = 0;
					this.counterSegundos = 0;
					this.stopAll = false;
				}
				
			}
			
		}

	}
	
	/// <summary>
	/// Type 0 shows the first text for 4 s. Type 1 blocks sword taps while it blinks sword button
	/// 1, then button 0, in 0.5 s steps for about 4 s each, and ends with both buttons shown and
	/// taps re-enabled. Each type sets a completion flag that controlaDrone needs before saving the
	/// tutorial as done.
	/// </summary>
	private IEnumerator tutorialDrone( int tipo)
	{
		if (tipo == 0)
		{
			foreach (GameObject objeto in swordBotoes)
			{
				objeto.SetActive(false);
			}
			this.textosDrone[0].SetActive(true);
			this.textosDrone[1].SetActive(false);
			this.textosDrone[2].SetActive(false);
			yield return new WaitForSeconds(4);
			this.completouTutDrone0 = true;
			this.textosDrone[0].SetActive(false);
		}
		else if ( tipo == 1)
		{
			this.controladorAcoes.swordTapOn = false;
			this.textosDrone[1].SetActive(true);
			this.swordBotoes[1].SetActive(true);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[1].SetActive(false);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[1].SetActive(true);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[1].SetActive(false);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[1].SetActive(true);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[1].SetActive(false);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[1].SetActive(true);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[1].SetActive(false);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[1].SetActive(true);
			this.textosDrone[1].SetActive(false);
			this.textosDrone[2].SetActive(true);
			this.swordBotoes[0].SetActive(true);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[0].SetActive(false);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[0].SetActive(true);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[0].SetActive(false);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[0].SetActive(true);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[0].SetActive(false);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[0].SetActive(true);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[0].SetActive(false);
			yield return new WaitForSeconds(0.5f);
			this.swordBotoes[0].SetActive(true);
			this.textosDrone[2].SetActive(false);
			this.controladorAcoes.swordTapOn = true;
			this.completouTutDrone1 = true;
		}
	}
	
	/// <summary>
	/// Returns the reused laser to its muzzle point, stops it and plays the explosion;
	/// controlaDrone uses this when the hero dies during a fight.
	/// </summary>
	public virtual void  explodirMissil()
	{
		this.laser1.transform.localPosition = new Vector3( 0, 0.3208418f, 0.279211f);
		this.laser1.rigidbody.velocity = new Vector3( 0, 0, 0);
		this.expMissil.Play();
		this.StartCoroutine_Auto(this.controladorSons.playSound(33));
	}
	
	/// <summary>
	/// Drone fight: makes the hero invincible for the katana run and moves the drone and camera
	/// into place. It then loops bursts of shots, each followed by a cooldown, until the drone or
	/// the hero dies, and clears up afterwards.
	/// </summary>
	public virtual IEnumerator controlaDrone()
	{
		// Zero makes FixedUpdate refuse another fight until the loop at the end counts back past
		// 20 s.
		this.countDrone = 0;
		this.StartCoroutine_Auto(this.controladorSons.playSound(34));
		this.StartCoroutine_Auto(this.controladorSons.playSound(39));
		this.controladorAcoes.desabilitaPularRolar = true;
		this.controlaCenario.tirarBuracos();
		this.controladorAcoes.invencivelCheckpoint(true);
		this.controladorMudancaMenus.desabilitaHudsJogo(false);
		Drone drone = (Drone) this.drone.gameObject.GetComponent( "Drone");
		// Drone life grows with phase through a random term.
		drone.renovaVida(1 + UnityEngine.Random.Range(0, this.parametros.fase));
		this.StartCoroutine_Auto(this.ajustaCamDrone(new Vector3( 1.3f, 1, -10)));
		// Waits for the cluster to be turned off before moving the drone in.
		yield return this.StartCoroutine_Auto(this.desativaClusterDrone());
		drone.transform.position = new Vector3( 10, 0.5f, -5.4f);
		// Example: difficulty 1 and phase 2 give 4 + 2 + 0 or 1 (integer Range excludes 2), so 6
		// or 7 shots; the cap is 10.
		float numeroTiros = (this.parametros.dificuldade + 1) * 2 + this.parametros.fase + UnityEngine.Random.Range(0, 2);
		// Example: difficulty 0 gives 4.6 to 7.1 s, difficulty 1 gives 1.6 to 4.1 s.
		float tempoReload = 5.1f - this.parametros.dificuldade * 3f + UnityEngine.Random.Range(-0.5f, 2f);
		if ( numeroTiros > 10)
		{
			numeroTiros = 10;
		}
		
		yield return this.StartCoroutine_Auto(this.ajustaPosDrone(new Vector3( 4.4f, 0.038f, -5.4f)));
		drone.transform.rotation = Quaternion.Euler( new Vector3( 270, 90, 0));
		yield return this.StartCoroutine_Auto( this.controladorAcoes.correrKatana());
		this.StartCoroutine_Auto(this.ajustaCamDrone(new Vector3( 1.3f, 1, -10)));
		this.controladorAcoes.desabilitaPularRolar = false;
		// The tutorial text plays while the key is missing or 0; the key becomes 1 only at the end
		// of a fight after both tutorial parts have finished.
		if ( !PlayerPrefs.HasKey( "tutorialDrone") || ( PlayerPrefs.HasKey( "tutorialDrone") && PlayerPrefs.GetInt( "tutorialDrone") == 0))
		{
			yield return this.StartCoroutine( "tutorialDrone", 0);
		}
		
		yield return new WaitForSeconds(2);
		// Sword buttons appear at once only after the tutorial has been stored as done; otherwise
		// tutorialDrone type 1 reveals them.
		if ( PlayerPrefs.HasKey( "tutorialDrone") && PlayerPrefs.GetInt( "tutorialDrone") == 1)
		{
			foreach (GameObject objeto in this.swordBotoes)
			{
				objeto.SetActive(true);
			}
			
		}
		
		if ( !this.controladorAcoes.estaMorto)
		{
			// Invincibility lasts through the approach and the tutorial text; the hero becomes
			// hittable only when the shooting starts.
			this.controladorAcoes.invencivelCheckpoint(false);
			this.StartCoroutine_Auto(this.ajustaCamDrone(new Vector3( 1.3f, 1, -10)));
			int randLaser = 0;
			int tirosAtuais = 0;
			float countPos = 0;
			float countReload = 0;
			float countTiro = 0;
			float porcentagemHeat = 0;
			// Each pass of the outer loop is one burst plus one cooldown; the inner loop fires one
			// shot every 1.5 s.
			while (!drone.morreu() && !this.controladorAcoes.estaMorto)
			{
				while (tirosAtuais < numeroTiros && ( !drone.morreu() && ( !this.controladorAcoes.estaMorto)))
				{
					// These waits hold the fight whenever droneOn is cleared or the shop opens.
					while (!this.droneOn || this.controladorMudancaMenus.shopOn)
					{
						yield return null;
					}
					
					randLaser = UnityEngine.Random.Range(0, 2);
					this.disparaLaser(randLaser);
					// countPos is checked before it grows by 1.5, so the drone keeps its height for
					// a burst's first shot and changes it on each shot after.
					if ( countPos >= 1.5f)
					{
						if ( UnityEngine.Random.Range( 0, 1f) > 0.5f)
						{
							this.StartCoroutine_Auto(this.ajustaPosDrone(new Vector3( 4.4f, 0.038f, -5.4f)));
						}
						else
						{
							this.StartCoroutine_Auto(this.ajustaPosDrone(new Vector3( 4.500197f, 0.93f, -5.4f)));
						}
						
						countPos = 0;
					}
					
					tirosAtuais = tirosAtuais + 1;
					// Heat is a fraction of 1.5 times the burst: with 6 shots it rises by 1/9 per
					// shot to 6/9, and the cooldown then starts from full red.
					porcentagemHeat = tirosAtuais / (numeroTiros + (numeroTiros / 2));
					drone.renderer.material.SetColor( "_RimColor", Color.Lerp( corDroneOriginal, Color.red, porcentagemHeat));
					this.particulasFogoDrone[0].startColor = Color.Lerp( corParticulaDroneOriginal, Color.red, porcentagemHeat);
					this.particulasFogoDrone[1].startColor = Color.Lerp( corParticulaDroneOriginal, Color.red, porcentagemHeat);
					countPos += 1.5f;
					// countTiro accumulates frame time up to 1.5 s between shots, ending early if
					// either side dies.
					while (!(countTiro >= 1.5f) && !drone.morreu() && !this.controladorAcoes.estaMorto)
					{
						countTiro += Time.deltaTime;
						yield return null;
					}
					
					while (!this.droneOn || this.controladorMudancaMenus.shopOn)
					{
						yield return null;
					}
					countTiro = 0;
				}
				
				while (!this.droneOn || this.controladorMudancaMenus.shopOn)
				{
					yield return null;
				}
				// The sword tutorial runs after the first burst, only while the key is missing or
				// 0 and both sides live.
				if ( !PlayerPrefs.HasKey( "tutorialDrone") || ( PlayerPrefs.HasKey( "tutorialDrone") && PlayerPrefs.GetInt( "tutorialDrone") == 0))
				{
					if ( !drone.morreu() && !this.controladorAcoes.estaMorto)
					{
						yield return this.StartCoroutine( "tutorialDrone", 1);
					}
					
				}
				
				drone.renderer.material.SetColor( "_RimColor", Color.red);
				this.particulasFogoDrone[0].startColor = Color.red;
				this.particulasFogoDrone[1].startColor = Color.red;
				if ( !this.controladorAcoes.estaMorto)
				{
					this.StartCoroutine_Auto(this.controladorSons.playSound(36));
				}
				
				// Cooldown: red fades back over tempoReload, then the drone flashes to white over
				// 1 s and back over 0.5 s. Each step waits while the fight is paused and ends if
				// either side dies.
				this.heatDrone.Play();
				while (countReload < tempoReload && ( !drone.morreu() && ( !this.controladorAcoes.estaMorto)))
				{
					while (!this.droneOn || this.controladorMudancaMenus.shopOn)
					{
						yield return null;
					}
					
					countReload += Time.deltaTime;
					porcentagemHeat = countReload / tempoReload;
					drone.renderer.material.SetColor( "_RimColor", Color.Lerp( Color.red, corDroneOriginal, porcentagemHeat));
					this.particulasFogoDrone[0].startColor = Color.Lerp( Color.red, corParticulaDroneOriginal, porcentagemHeat);
					this.particulasFogoDrone[1].startColor = Color.Lerp( Color.red, corParticulaDroneOriginal, porcentagemHeat);
					yield return null;
				}
				
				while (!this.droneOn || this.controladorMudancaMenus.shopOn)
				{
					yield return null;
				}
				
				this.heatDrone.Stop();
				countReload = 0;
				if ( !this.controladorAcoes.estaMorto && !drone.morreu())
				{
					this.StartCoroutine_Auto(this.controladorSons.playSound(8));
					this.StartCoroutine_Auto(this.controladorSons.playSound(8));
				}
				
				while (countReload < 1 && ( !drone.morreu() && ( !this.controladorAcoes.estaMorto)))
				{
					while (!this.droneOn || this.controladorMudancaMenus.shopOn)
					{
						yield return null;
					}
					
					countReload += Time.deltaTime;
					porcentagemHeat = countReload / 1;
					drone.renderer.material.SetColor( "_RimColor", Color.Lerp( corDroneOriginal, Color.white, porcentagemHeat));
					this.particulasFogoDrone[0].startColor = Color.Lerp( corParticulaDroneOriginal, Color.white, porcentagemHeat);
					this.particulasFogoDrone[1].startColor = Color.Lerp( corParticulaDroneOriginal, Color.white, porcentagemHeat);
					yield return null;
				}
				
				if ( !this.controladorAcoes.estaMorto && !drone.morreu())
				{
					this.StartCoroutine_Auto(this.controladorSons.playSound(34));
					this.StartCoroutine_Auto(this.controladorSons.playSound(34));
				}
				
				countReload = 0;
				while (countReload < 0.5f && ( !drone.morreu() && ( !this.controladorAcoes.estaMorto)))
				{
					while (!this.droneOn || this.controladorMudancaMenus.shopOn)
					{
						yield return null;
					}
					
					countReload += Time.deltaTime;
					porcentagemHeat = countReload / 0.5f;
					drone.renderer.material.SetColor( "_RimColor", Color.Lerp( Color.white, corDroneOriginal, porcentagemHeat));
					this.particulasFogoDrone[0].startColor = Color.Lerp( Color.white, corParticulaDroneOriginal, porcentagemHeat);
					this.particulasFogoDrone[1].startColor = Color.Lerp( Color.white, corParticulaDroneOriginal, porcentagemHeat);
					yield return null;
				}
				countReload = 0;
				// A new cooldown is drawn for the next round; the shot count stays the same.
				tempoReload = 5.1f - this.parametros.dificuldade * 3f + UnityEngine.Random.Range(-0.5f, 2f);
				tirosAtuais = 0;
				countPos = 0;
			}
			
			// Fight over: colours return to the originals.
			drone.renderer.material.SetColor( "_RimColor", corDroneOriginal);
			this.particulasFogoDrone[0].startColor = corParticulaDroneOriginal;
			this.particulasFogoDrone[1].startColor = corParticulaDroneOriginal;
			// A fight ended by pararDrone skips the rest, so ResetToDefault places the drone
			// itself.
			if ( !this.stopDrone)
			{
				if ( !this.controladorAcoes.estaMorto)
				{
					// The hero is alive, so the drone died: explosion, camera back to x 0, katana
					// ended after 2 s, and spawning resumes 2 s later. When the hero died instead,
					// stopAll is left set.
					this.StartCoroutine_Auto(this.ajustaPosDrone(new Vector3( 4.500197f, 1.249714f, -5.555155f)));
					this.laser1.rigidbody.velocity = new Vector3( 0, 0, 0);
					this.laser1.transform.localPosition = new Vector3( 0, 0.07f, 0.279211f);
					this.explosaoDrone.Play();
					drone.animation.Play();
					this.StartCoroutine_Auto(this.controladorSons.playSound(37));
					this.StartCoroutine_Auto(this.ajustaCamDrone(new Vector3( 0, 1, -10)));
					yield return new WaitForSeconds(2);
					this.StartCoroutine_Auto( this.controladorAcoes.acabouKatana());
					yield return new WaitForSeconds(2);
					this.stopAll = false;
				}
				else
				{
					// The hero died: only the laser is reset.
					this.explodirMissil();
					yield return new WaitForSeconds(2);
				}
				this.StartCoroutine_Auto(this.ajustaPosDrone(new Vector3( 4.7f, 10, -5.4f)));
				drone.transform.rotation = Quaternion.Euler( new Vector3( 270, 90, 0));
				this.droneOn = false;
				this.controladorMudancaMenus.desabilitaHudsJogo(true);
				
				foreach (GameObject objeto in this.swordBotoes)
				{
					objeto.SetActive(false);
				}
				// Saved only when both tutorial parts have completed since construction or the
				// last ResetToDefault.
				if (this.completouTutDrone0 && this.completouTutDrone1)
				{
					PlayerPrefs.SetInt("tutorialDrone", 1);
				}
				this.controladorSons.stopSound(39);
				// Counts the drone cooldown here rather than in FixedUpdate, so this coroutine
				// stays alive until countDrone passes 20.
				while (this.countDrone <= 20)
				{
					this.countDrone += Time.deltaTime;
					yield return null;
				}
			}

		}
		
	}
	
	/// <summary>
	/// Clears cluster mode without the clusterOn guard of desativaCluster, and starts turning the
	/// camera back to the angles saved by ativaCluster.
	/// </summary>
	private IEnumerator desativaClusterDrone()
	{
		this.clusterOn = false;
		this.controladorAcoes.clusterMode(false);
		this.StartCoroutine_Auto(this.voltaRotationDrone());
		float countSaida = 0;
		while (camMain.transform.position != this.posCameraInicio && ( !(countSaida == 0) && ( !this.stopDrone && ( !this.controladorAcoes.estaMorto))))
		{
			camMain.transform.position = new Vector3( Mathf.Lerp( camMain.transform.position.x, this.posCameraInicio.x, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.position.y, this.posCameraInicio.y, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.position.z, this.posCameraInicio.z, Time.deltaTime * 2));
			countSaida += Time.deltaTime;
			yield return null;
		}
	}
	
	/// <summary>
	/// Lerps the camera rotation back toward the angles saved by ativaCluster for at most 2 s,
	/// ending early on stopDrone or hero death.
	/// </summary>
	private IEnumerator voltaRotationDrone()
	{
		float countSaida = 0;
		while (camMain.transform.rotation.eulerAngles != this.rotCameraInicio && ( !(countSaida >= 2) && ( !this.stopDrone && ( !this.controladorAcoes.estaMorto))))
		{
			camMain.transform.rotation = Quaternion.Euler( new Vector3( Mathf.Lerp( camMain.transform.rotation.eulerAngles.x, this.rotCameraInicio.x, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.rotation.eulerAngles.y, this.rotCameraInicio.y, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.rotation.eulerAngles.z, this.rotCameraInicio.z, Time.deltaTime * 2)));
			countSaida += Time.deltaTime;
			yield return null;
		}
	}
	
	/// <summary>
	/// Eases the drone toward pos with t = deltaTime * 6 per frame. At 60 frames per second about
	/// 0.9^60 ≈ 0.2% of the distance is left after 1 s, when the cap ends the loop, and the final
	/// line snaps the drone exactly to pos.
	/// </summary>
	private IEnumerator ajustaPosDrone( Vector3 pos)
	{
		float countSaida = 0;
		while (this.drone.transform.position != pos && ( !(countSaida >= 1) && ( !this.stopDrone && ( !this.controladorAcoes.estaMorto))))
		{
			this.drone.transform.position = new Vector3( Mathf.Lerp( this.drone.transform.position.x, pos.x, Time.deltaTime * 6), Mathf.Lerp( this.drone.transform.position.y, pos.y, Time.deltaTime * 6), Mathf.Lerp( this.drone.transform.position.z, pos.z, Time.deltaTime * 6));
			countSaida += Time.deltaTime;
			yield return null;
		}
		this.drone.transform.position = pos;
	}
	
	/// <summary>
	/// Only the 2 s cap or an exact Euler match ends this loop; stopDrone and hero death are not
	/// checked.
	/// </summary>
	private IEnumerator ajustaRotDrone( Vector3 rot)
	{
		float countSaida = 0;
		while (this.drone.transform.rotation.eulerAngles != rot && countSaida < 2)
		{
			this.drone.transform.rotation = Quaternion.Euler( new Vector3( Mathf.Lerp( this.drone.transform.rotation.eulerAngles.x, rot.x, Time.deltaTime * 4), Mathf.Lerp( this.drone.transform.rotation.eulerAngles.y, rot.y, Time.deltaTime * 4), Mathf.Lerp( this.drone.transform.rotation.eulerAngles.z, rot.z, Time.deltaTime * 4)));
			countSaida += Time.deltaTime;
			yield return null;
		}
	}
	
	private void  disparaLaser( int tipoLaser)
	{
		// Lasers are slower on easy levels: 0.9 is taken off at difficulty 0, 0.5 at difficulty 1,
		// none above. Example: difficulty 0 with type 1 gives an x velocity of -5.4.
		float reducaoVelocidade = 0;
		if( this.parametros.dificuldade == 0)
			reducaoVelocidade = 0.9f;
		else if(this.parametros.dificuldade == 1)
			reducaoVelocidade = 0.5f;
		if (tipoLaser == 0)
		{
			// laser1 is a single reused projectile, so each shot puts it back at the muzzle before
			// setting its speed.
			this.laser1.transform.localPosition = new Vector3( 0, 0.3208418f, 0.279211f);
			this.laser1.rigidbody.velocity = new Vector3( -5.8f + reducaoVelocidade, 0, 0);
		}
		else if ( tipoLaser == 1)
		{
			this.laser1.transform.localPosition = new Vector3( 0, 0.3208418f, 0.279211f);
			this.laser1.rigidbody.velocity = new Vector3( -6.3f+ reducaoVelocidade, 0, 0);
		}
		this.StartCoroutine_Auto(this.controladorSons.playSound(32));
	}
	
	/// <summary>
	/// Eases the camera toward pos for up to 1 s; unlike ajustaPosDrone, it does not snap to the
	/// target at the end.
	/// </summary>
	public virtual IEnumerator ajustaCamDrone( Vector3 pos)
	{
		float countSaida = 0;
		while (camMain.transform.position != pos && ( !(countSaida >= 1) && ( !this.stopDrone && ( !this.controladorAcoes.estaMorto))))
		{
			camMain.transform.position = new Vector3( Mathf.Lerp( camMain.transform.position.x, pos.x, Time.deltaTime * 4), Mathf.Lerp( camMain.transform.position.y, pos.y, Time.deltaTime * 4), Mathf.Lerp( camMain.transform.position.z, pos.z, Time.deltaTime * 4));
			countSaida += Time.deltaTime;
			yield return null;
		}
	}
	
	/// <summary>
	/// Saves the camera pose that desativaCluster and desativaClusterDrone return to, so it must
	/// run before them; the guard keeps a second call from overwriting the saved pose.
	/// </summary>
	public virtual IEnumerator ativaCluster()
	{
		if ( !this.clusterOn)
		{
			this.clusterOn = true;
			this.controladorAcoes.clusterMode(true);
			this.posCameraInicio = camMain.transform.position;
			this.rotCameraInicio = camMain.transform.rotation.eulerAngles;
			this.StartCoroutine_Auto(this.ajustaRotation());
			float countSaida = 0;
			// The move stops after 2 s, or when the cluster ends, the hero dies, stopAll is set or
			// a checkpoint animation plays.
			while (camMain.transform.position != this.posCameraCluster && ( this.clusterOn && ( !(countSaida >= 2) && ( this.clusterOn && ( !this.controladorAcoes.estaMorto && ( !this.stopAll && ( !this.controladorAcoes.animCheckpoint)))))))
			{
				camMain.transform.position = new Vector3( Mathf.Lerp( camMain.transform.position.x, this.posCameraCluster.x, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.position.y, this.posCameraCluster.y, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.position.z, this.posCameraCluster.z, Time.deltaTime * 2));
				countSaida += Time.deltaTime;
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Rotation counterpart of the move in ativaCluster, with the same stop conditions.
	/// </summary>
	private IEnumerator ajustaRotation()
	{
		float countSaida = 0;
		while (camMain.transform.rotation.eulerAngles != this.rotCameraCluster && ( this.clusterOn && ( !(countSaida >= 2) && ( !this.controladorAcoes.animCheckpoint && ( !this.controladorAcoes.estaMorto && ( !this.stopAll))))))
		{
			camMain.transform.rotation = Quaternion.Euler( new Vector3( Mathf.Lerp( camMain.transform.rotation.eulerAngles.x, this.rotCameraCluster.x, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.rotation.eulerAngles.y, this.rotCameraCluster.y, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.rotation.eulerAngles.z, this.rotCameraCluster.z, Time.deltaTime * 2)));
			countSaida += Time.deltaTime;
			yield return null;
		}
	}
	
	/// <summary>
	/// Guarded by clusterOn, so calling it with no cluster active leaves the camera alone.
	/// </summary>
	public virtual IEnumerator desativaCluster()
	{
		if ( this.clusterOn)
		{
			this.clusterOn = false;
			this.controladorAcoes.clusterMode(false);
			this.StartCoroutine_Auto(this.voltaRotation());
			float countSaida = 0;
			while (camMain.transform.position != this.posCameraInicio && ( !this.clusterOn && ( !(countSaida >= 2) && ( !this.clusterOn && ( !this.controladorAcoes.animCheckpoint && ( !this.controladorAcoes.estaMorto && ( !this.stopAll)))))))
			{
				camMain.transform.position = new Vector3( Mathf.Lerp( camMain.transform.position.x, this.posCameraInicio.x, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.position.y, this.posCameraInicio.y, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.position.z, this.posCameraInicio.z, Time.deltaTime * 2));
				countSaida += Time.deltaTime;
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Rotation counterpart of desativaCluster; it stops if a new cluster starts meanwhile.
	/// </summary>
	private IEnumerator voltaRotation()
	{
		float countSaida = 0;
		while (camMain.transform.rotation.eulerAngles != this.rotCameraInicio && ( !this.clusterOn && ( !(countSaida >= 2) && ( !this.controladorAcoes.animCheckpoint && ( !this.controladorAcoes.estaMorto && ( !this.stopAll))))))
		{
			camMain.transform.rotation = Quaternion.Euler( new Vector3( Mathf.Lerp( camMain.transform.rotation.eulerAngles.x, this.rotCameraInicio.x, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.rotation.eulerAngles.y, this.rotCameraInicio.y, Time.deltaTime * 2), Mathf.Lerp( camMain.transform.rotation.eulerAngles.z, this.rotCameraInicio.z, Time.deltaTime * 2)));
			countSaida += Time.deltaTime;
			yield return null;
		}
	}
	
	/// <summary>
	/// Four type-2 walls start from the top group point, 3.3 apart in x (0, 3.3, 6.6, 9.9). The
	/// pool gets speed 0, and the rigidbody velocity is then set to move left, and down at 60% of
	/// the horizontal speed.
	/// </summary>
	public virtual IEnumerator instanciaObjetosGrupo()
	{
		int i=0;
		Vector3 posicaoCima = this.posObstaculoCimaGrupo;
		for (i = 0; i <= 3; i++)
		{
			if (i == 3)
			{
				this.objeto = this.poolObstaculos.instanciaObstaculos(posicaoCima, 2, this.probabilidadeExtraCoins, this.probabilidadeDoubts, 0, 0);
			}
			else
			{
				this.objeto = this.poolObstaculos.instanciaObstaculos(posicaoCima, 2, this.probabilidadeExtraCoins, this.probabilidadeDoubts, 0, 0);
			}
			this.objeto.rigidbody.velocity = new Vector3( - this.velocidade, - this.velocidade * 1.5f / 2.5f, 0);
			posicaoCima += new Vector3( 3.3f, 0, 0);
			// The gap between walls shrinks with speed: velocidade 4.825 gives 0.48 - 0.2123 ≈
			// 0.27 s.
			yield return new WaitForSeconds(0.48f - 0.22f * this.velocidade / 2.5f / 2);
		}
	}
}
