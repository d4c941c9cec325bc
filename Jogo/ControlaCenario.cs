/*
 * Scrolls the level scenery and steps it through a sequence of wall groups. FixedUpdate moves each
 * floor segment in chaos along x at velChao and wraps it back to posIniChao after it passes
 * minPos; when disparaBuraco is set, the wrapped segment carries one of four hole objects instead.
 * The mudaParede coroutine waits on flags of the current MoveObjectConstant, switches to the next
 * entry of paredesVetor, and fades the ambient and transition lights. Awake finds the controllers
 * by object name and records the start positions that the two reset methods restore.
 * trocarParedesGrid and trocarCenarioPersonagem swap materials, wall sets and colours by play mode
 * and by selected hero.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ControlaCenario : MonoBehaviour
{
	private GameObject cameraPrincipal;

	/// <summary>
	/// Shared x speed of floors and walls: the negated obstacle speed times
	/// multiplicadorDistanciaChao, so a speed of 10 with a multiplier of 0.5 gives -5 units per
	/// second. FixedUpdate moves floors only while this value is non-zero.
	/// </summary>
	private float velChao;

	private ControladorDisparaObstaculos controladorDisparaObjetos;

	private ControladorMudancaMenus controladorMudancaMenus;

	private ControladorIdioma controladorIdioma;

	private Parametros parametros;

	/// <summary>
	/// Index in paredesVetor of the current wall group. mudaParede increments it, ResetToDefault
	/// sets it to 0 and ResetToLastCheckpoint sets it to a given value.
	/// </summary>
	private int contadorParedes;

	/// <summary>
	/// Step added to the grey level of the ambient light on each wall change.
	/// </summary>
	private float corAmbiente = 0.011763f;

	/// <summary>
	/// Lets FixedUpdate scroll the floors. mudaParede sets it from its habilitaChao argument and
	/// ResetToDefault clears it.
	/// </summary>
	private bool disparaChao;

	/// <summary>
	/// Four slots holding the floor segments that currently carry a hole, filled in turn. They
	/// start as dummyChao so the reset methods can touch all four before any hole has been placed.
	/// </summary>
	private GameObject[] chaoComBuraco;

	/// <summary>
	/// Next slot in chaoComBuraco and buraco, cycling through 0 to 3.
	/// </summary>
	private int indiceChaoComBuracoAtual;

	private Vector3[] posicaoParedesDefault;

	private Vector3[] posInicialChaos;

	private Vector3 posInicialPredios;

	private Vector3 posInicialTeto;

	private Vector3 posInicialTetoMestre;

	private Transform teto;

	private Transform tetoMestre;

	/// <summary>
	/// Enumerator kept so that pararMudaParede can stop the running wall change.
	/// </summary>
	private IEnumerator rotinaMudaParede;

	/// <summary>
	/// One-shot request read by FixedUpdate, which clears it once a hole has been placed.
	/// </summary>
	public bool disparaBuraco;

	/// <summary>
	/// Local x at or below which a floor segment is wrapped.
	/// </summary>
	public float minPos = 16;

	public float multiplicadorDistanciaChao;

	/// <summary>
	/// Local x where a wrapped floor segment reappears.
	/// </summary>
	public float posIniChao;

	public MoveObjectConstant[] paredesVetorGrid;

	public MoveObjectConstant[] paredesVetorStandard;

	/// <summary>
	/// Active wall sequence. trocarParedesGrid overwrites it element by element from the standard
	/// or grid set.
	/// </summary>
	public MoveObjectConstant[] paredesVetor;

	public MoveObjectConstant paredes;

	public GameObject[] chaos;

	public GameObject luzTransicao;

	public GameObject paredesIntro;

	public GameObject paredesIntroGrid;

	public GameObject luzAmbiente1;

	public GameObject luzAmbiente2;

	public GameObject shadowEmisser;

	public GameObject bg;

	public GameObject blockFundo;

	/// <summary>
	/// Hole objects, indexed 0 to 3 directly throughout this class.
	/// </summary>
	public GameObject[] buraco;

	public GameObject dummyChao;

	private SaveSystem saveSystem;

	public Material materialChaoGrid;

	public Material materialChaoBuracoGrid;

	public Material materialTetoGrid;

	public GameObject planoPrediosFake;

	public GameObject barraProgresso;

	public TextMesh instrucao;

	private Material materialChaoStandard;

	public Material materialChaoBuracoStandard;

	private Material materialTetoStandard;

	public Texture2D ceuTomoe;

	public Texture2D ceuHayate;

	public Color corTomoe;

	public Color corHayate;

	public Color corRayTomoe;

	public Color corRayTomoe2;

	public Color corRayHayate;

	public Color corSquareTomoe;

	public Color corSquareTomoe2;

	public Color corSquareHayate;

	public MeshRenderer[] planosCor;

	public MeshRenderer[] ceuObjetos;

	public Material matChaoTomoe;

	public Material matChaoHayate;

	public MeshRenderer[] chaoStandard;

	public Material matRay;

	public Material matSquare;

	public Material matRay2;

	public Material matSquare2;

	public Material matFog1Tomoe;

	public Material matFog2Tomoe;

	public Material matFog1Hayate;

	public Material matFog2Hayate;

	public MeshRenderer fog1;

	public MeshRenderer fog2;

	public Material matPredio1;

	public Material matPredio2;

	public Color corPredio1Tomoe;

	public Color corPredio2Tomoe;

	public Color corPredio1Hayate;

	public Color corPredio2Hayate;

	public virtual void Awake()
	{
		// -1 keeps the screen from dimming while the game runs.
		Screen.sleepTimeout = -1;
		cameraPrincipal = Camera.main.transform.gameObject;
		// Each of these lookups needs a scene object with exactly this name holding the named
		// component.
		saveSystem = (GameObject.Find("SaveController").GetComponent("SaveSystem") as SaveSystem);
		parametros = (GameObject.Find("ControladorParametros").GetComponent("Parametros") as Parametros);
		controladorMudancaMenus = (GameObject.Find("ControladorMenu").GetComponent("ControladorMudancaMenus") as ControladorMudancaMenus);
		controladorDisparaObjetos = (GameObject.Find("ControladorDisparaObjetos").GetComponent("ControladorDisparaObstaculos") as ControladorDisparaObstaculos);
		controladorIdioma = (GameObject.Find("ControladorIdioma").GetComponent("ControladorIdioma") as ControladorIdioma);
		// The speed is negated so the floors move toward negative x, matching the minPos wrap
		// test.
		velChao = (0 - controladorDisparaObjetos.getVelocidade()) * multiplicadorDistanciaChao;
		paredes = paredesVetor[contadorParedes];
		chaoComBuraco = new GameObject[4] { dummyChao, dummyChao, dummyChao, dummyChao };
		posicaoParedesDefault = new Vector3[paredesVetor.Length];
		posInicialChaos = new Vector3[chaos.Length];
		posInicialPredios = GameObject.Find("PrediosFundo").transform.localPosition;
		teto = GameObject.Find("TetoParteLivre").transform;
		posInicialTeto = teto.localPosition;
		// The ceiling is hidden after its position is stored. It is shown only on the fifth wall
		// change.
		teto.gameObject.active = false;
		// The leading slash restricts the search to a root-level object named Teto.
		tetoMestre = GameObject.Find("/Teto").transform;
		posInicialTetoMestre = tetoMestre.position;
		for (int i = 0; i < paredesVetor.Length; i++)
		{
			posicaoParedesDefault[i] = paredesVetor[i].gameObject.transform.position;
		}
		for (int j = 0; j < chaos.Length; j++)
		{
			posInicialChaos[j] = chaos[j].gameObject.transform.position;
		}
		// The standard materials are cached before any grid swap so that mode 0 of
		// trocarParedesGrid can put them back.
		materialChaoStandard = chaos[0].renderer.material;
		materialTetoStandard = teto.renderer.material;
	}

	public virtual void trocarCenarioPersonagem()
	{
		int i;
		// Only hero values 0 and 1 are handled; any other value leaves the scenery unchanged.
		// Colours set on matRay, matSquare and the other assigned materials reach every renderer
		// that uses them.
		if (saveSystem.heroiSelected == 0)
		{
			i = 0;
			while (i < ceuObjetos.Length)
			{
				ceuObjetos[i].material.mainTexture = ceuTomoe;
				i++;
			}
			i = 0;
			while (i < planosCor.Length)
			{
				planosCor[i].material.SetColor("_TintColor", corTomoe);
				i++;
			}
			matRay.SetColor("_TintColor", corRayTomoe);
			matSquare.SetColor("_TintColor", corSquareTomoe);
			i = 0;
			while (i < chaoStandard.Length)
			{
				chaoStandard[i].material = matChaoTomoe;
				i++;
			}
			fog1.material = matFog1Tomoe;
			fog2.material = matFog2Tomoe;
			matRay2.SetColor("_TintColor", corRayTomoe2);
			matSquare2.color = corSquareTomoe2;
			matPredio1.color = corPredio1Tomoe;
			matPredio2.color = corPredio2Tomoe;
			planoPrediosFake.transform.localRotation = Quaternion.Euler(new Vector3(353f, 0f, 0f));
		}
		else if (saveSystem.heroiSelected == 1)
		{
			i = 0;
			while (i < ceuObjetos.Length)
			{
				ceuObjetos[i].material.mainTexture = ceuHayate;
				i++;
			}
			i = 0;
			while (i < planosCor.Length)
			{
				planosCor[i].material.SetColor("_TintColor", corHayate);
				i++;
			}
			matRay.SetColor("_TintColor", corRayHayate);
			matSquare.SetColor("_TintColor", corSquareHayate);
			i = 0;
			while (i < chaoStandard.Length)
			{
				chaoStandard[i].material = matChaoHayate;
				i++;
			}
			fog1.material = matFog1Hayate;
			fog2.material = matFog2Hayate;
			matRay2.SetColor("_TintColor", corRayHayate);
			matSquare2.color = corSquareHayate;
			matPredio1.color = corPredio1Hayate;
			matPredio2.color = corPredio2Hayate;
			// Same tilt as the hero 0 branch plus a 180 degree roll around z.
			planoPrediosFake.transform.localRotation = Quaternion.Euler(new Vector3(353f, 0f, 180f));
		}
	}

	/// <summary>
	/// Mode 0 restores the standard look and mode 1 the grid look; other values do nothing. Entries
	/// are copied into paredesVetor by index, so it must be at least as long as the source set. The
	/// paredes field keeps its old reference until a wall change or reset reassigns it.
	/// </summary>
	public virtual void trocarParedesGrid(int modo)
	{
		if (modo == 0)
		{
			barraProgresso.SetActive(true);
			instrucao.text = controladorIdioma.instrucao0;
			bg.SetActive(true);
			for (int i = 0; i < chaos.Length; i++)
			{
				chaos[i].renderer.material = materialChaoStandard;
			}
			teto.renderer.material = materialTetoStandard;
			for (int j = 0; j < paredesVetorStandard.Length; j++)
			{
				paredesVetor[j] = paredesVetorStandard[j];
			}
			blockFundo.renderer.material.color = Color.black;
			// Each wall set is shown or hidden through the parent of its first element.
			paredesVetorStandard[0].gameObject.transform.parent.gameObject.SetActive(true);
			paredesVetorGrid[0].gameObject.transform.parent.gameObject.SetActive(false);
			paredesIntro.SetActive(true);
			paredesIntroGrid.SetActive(false);
			for (int k = 0; k < buraco.Length; k++)
			{
				// Both particle children of every hole switch material together with the floor.
				buraco[k].transform.Find("Particula1").particleSystem.renderer.material = materialChaoBuracoStandard;
				buraco[k].transform.Find("Particula2").particleSystem.renderer.material = materialChaoBuracoStandard;
			}
		}
		else if (modo == 1)
		{
			barraProgresso.SetActive(false);
			instrucao.text = controladorIdioma.instrucao1;
			bg.SetActive(false);
			for (int l = 0; l < chaos.Length; l++)
			{
				chaos[l].renderer.material = materialChaoGrid;
			}
			teto.renderer.material = materialTetoGrid;
			for (int m = 0; m < paredesVetorGrid.Length; m++)
			{
				paredesVetor[m] = paredesVetorGrid[m];
			}
			blockFundo.renderer.material.color = Color.white;
			paredesVetorStandard[0].gameObject.transform.parent.gameObject.SetActive(false);
			paredesVetorGrid[0].gameObject.transform.parent.gameObject.SetActive(true);
			paredesIntro.SetActive(false);
			paredesIntroGrid.SetActive(true);
			for (int n = 0; n < buraco.Length; n++)
			{
				buraco[n].transform.Find("Particula1").particleSystem.renderer.material = materialChaoBuracoGrid;
				buraco[n].transform.Find("Particula2").particleSystem.renderer.material = materialChaoBuracoGrid;
			}
		}
	}

	public virtual void FixedUpdate()
	{
		// Time.deltaTime read inside FixedUpdate gives the fixed step.
		if (velChao != 0f && disparaChao)
		{
			for (int i = 0; i < chaos.Length; i++)
			{
				GameObject chao = chaos[i];
				chao.transform.localPosition = new Vector3(chao.transform.localPosition.x + Time.deltaTime * velChao, chao.transform.localPosition.y, chao.transform.localPosition.z);
				// A segment hidden while it carried a hole is shown again once the hole has been
				// detached and it has no children.
				if (chao.transform.childCount == 0 && !chao.renderer.enabled)
				{
					chao.renderer.enabled = true;
				}
				if (chao.transform.localPosition.x <= minPos)
				{
					// Normal wrap: any child (a hole) is detached and deactivated, the segment is
					// shown, and it jumps back to posIniChao.
					if (!disparaBuraco)
					{
						if (!chao.renderer.enabled)
						{
							chao.renderer.enabled = true;
						}
						foreach (Transform filho in chao.transform)
						{
							filho.parent = null;
							filho.gameObject.SetActive(false);
						}
						chao.transform.localPosition = new Vector3(posIniChao, chao.transform.localPosition.y, chao.transform.localPosition.z);
					}
					else if (chao.transform.childCount == 0)
					{
						buraco[indiceChaoComBuracoAtual].SetActive(true);
						disparaBuraco = false;
						chao.renderer.enabled = false;
						chao.transform.localPosition = new Vector3(posIniChao, chao.transform.localPosition.y, chao.transform.localPosition.z);
						chaoComBuraco[indiceChaoComBuracoAtual] = chao;
						buraco[indiceChaoComBuracoAtual].transform.parent = chaoComBuraco[indiceChaoComBuracoAtual].transform;
						buraco[indiceChaoComBuracoAtual].transform.localPosition = Vector3.zero;
						// For example, with the index at 3, hole 3 is placed and the index becomes
						// 4, which resets it to 0, so the fifth hole reuses slot 0.
						indiceChaoComBuracoAtual++;
						if (indiceChaoComBuracoAtual > 3)
						{
							indiceChaoComBuracoAtual = 0;
						}
					}
				}
			}
		}
	}

	public virtual void habilitaBuracos()
	{
		// Only one hole is placed per call, because FixedUpdate clears the flag after placing it.
		if (!disparaBuraco)
		{
			disparaBuraco = true;
		}
	}

	public virtual IEnumerator esperaCenarioVoltar()
	{
		// The flag is cleared first, so the loop waits for a fresh report from the current wall,
		// checked once per frame.
		paredes.SetVoltouCartaz(false);
		while (!paredes.getVoltouCartaz())
		{
			yield return null;
		}
	}

	public virtual void desahabilitaBuracos()
	{
		// Shows the carriers and hides the holes, but unlike tirarBuracos it leaves hole parents
		// and floor renderers unchanged.
		chaoComBuraco[0].active = true;
		chaoComBuraco[1].active = true;
		chaoComBuraco[2].active = true;
		chaoComBuraco[3].active = true;
		buraco[0].SetActive(false);
		buraco[1].SetActive(false);
		buraco[2].SetActive(false);
		buraco[3].SetActive(false);
	}

	public virtual IEnumerator startMudaParede(bool habilitaChao, Color cor)
	{
		// The enumerator is stored before starting so that pararMudaParede can stop this exact
		// run.
		rotinaMudaParede = mudaParede(habilitaChao, cor);
		yield return StartCoroutine(rotinaMudaParede);
	}

	public virtual void pararMudaParede()
	{
		StopCoroutine(rotinaMudaParede);
	}

	public virtual IEnumerator mudaParede(bool habilitaChao, Color corLuz)
	{
		// Obstacle spawning stays paused until the final line of this coroutine.
		controladorDisparaObjetos.stopAll = true;
		velChao = (0 - controladorDisparaObjetos.getVelocidade()) * multiplicadorDistanciaChao;
		paredes.setVelocidadeFull(velChao);
		paredes.setMudarCenario(true);
		// The new wall is later given this same start x so it continues where the old one began.
		float posicaoInicial = paredes.getPosIni();
		// The red channel serves as the grey level, since ambient light is always set with equal
		// channels here.
		float cor = RenderSettings.ambientLight.r;
		while (!paredes.getVoltouCenario())
		{
			yield return null;
		}
		// A wall change that finishes while the shop is open is held until the shop closes.
		while (controladorMudancaMenus.shopOn)
		{
			yield return null;
		}
		paredes.setMudarCenario(false);
		paredes.setVoltouCenario(false);
		paredes.trocarParede = true;
		// Advances to the next wall group. contadorParedes must stay below paredesVetor.Length.
		contadorParedes++;
		paredes = paredesVetor[contadorParedes];
		paredes.gameObject.SetActive(true);
		paredes.setPosIni(posicaoInicial);
		paredes.setVelocidadeFull(velChao);
		disparaChao = habilitaChao;
		float corFinal = cor + corAmbiente;
		float alpha = 0f;
		// The ceiling and light sequence runs only on the fifth wall group and only when fase is
		// above 1.
		if (contadorParedes == 5 && parametros.fase > 1)
		{
			teto.gameObject.active = true;
			MoveObjectConstant tetoScript = teto.gameObject.GetComponent("MoveObjectConstant") as MoveObjectConstant;
			tetoScript.resetVelocidade();
			tetoScript.setPosIni(0f);
			if (saveSystem.modoSelected == 0)
			{
				shadowEmisser.SetActive(true);
			}
			paredes.setPosIni(-8.69484f);
			// Hero 0 waits 5 seconds and hero 1 waits 4.
			yield return new WaitForSeconds(5 - saveSystem.heroiSelected);
			if (parametros.fase > 1)
			{
				// Alpha rises at 1.4 per second from 0 to just over 3, which takes about 2.1
				// seconds. The ambient lights switch on from alpha 1, but only for hero 0.
				while (alpha <= 3f)
				{
					alpha += Time.deltaTime * 1.4f;
					if (alpha >= 1f && saveSystem.heroiSelected == 0)
					{
						luzAmbiente1.active = true;
						luzAmbiente1.light.color = corLuz;
						luzAmbiente2.active = true;
					}
					if (saveSystem.modoSelected == 1 || saveSystem.heroiSelected == 0)
					{
						luzTransicao.renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, alpha));
					}
					yield return null;
				}
				// One extra ambient step is added here, but only while the target stays under the
				// 0.165 cap.
				if (corFinal < 0.165f)
				{
					cor += corAmbiente;
				}
				RenderSettings.ambientLight = new Color(cor, cor, cor, 1f);
				// Fades the transition light back out at 1.5 per second.
				while (alpha >= 0f)
				{
					alpha -= Time.deltaTime * 1.5f;
					if (saveSystem.modoSelected == 1 || saveSystem.heroiSelected == 0)
					{
						luzTransicao.renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, alpha));
					}
					yield return null;
				}
				if (saveSystem.modoSelected == 0)
				{
					shadowEmisser.SetActive(true);
				}
			}
		}
		else if (contadorParedes == 6)
		{
			StartCoroutine_Auto(sobeTeto());
			StartCoroutine_Auto(descePredios(-40f));
		}
		// Ramps the grey level by 0.1 per second until it passes corFinal, but only while the
		// target is under 0.165. From the reset level of 0.227451 the target is already above the
		// cap, so the loop is skipped.
		while (!(cor > corFinal) && corFinal < 0.165f)
		{
			cor += Time.deltaTime * 0.1f;
			RenderSettings.ambientLight = new Color(cor, cor, cor, 1f);
			yield return null;
		}
		controladorDisparaObjetos.stopAll = false;
	}

	public virtual IEnumerator sobeTeto()
	{
		float posY = tetoMestre.localPosition.y;
		// Rises at 0.09 units per second until y passes 9, then jumps to y 1000.
		while (posY <= 9f)
		{
			posY += Time.deltaTime * 0.09f;
			tetoMestre.localPosition = new Vector3(tetoMestre.transform.localPosition.x, posY, tetoMestre.transform.localPosition.z);
			yield return null;
		}
		tetoMestre.localPosition = new Vector3(tetoMestre.transform.localPosition.x, 1000f, tetoMestre.transform.localPosition.z);
	}

	public virtual IEnumerator descePredios(float pos)
	{
		Transform predios = GameObject.Find("PrediosFundo").transform;
		float posYPredio = predios.localPosition.y;
		// Descends at 0.1 units per second until y goes below pos. It also stops when luzAmbiente1
		// is inactive, which ResetToDefault causes.
		while (posYPredio >= pos && luzAmbiente1.active)
		{
			posYPredio -= Time.deltaTime * 0.1f;
			predios.localPosition = new Vector3(predios.transform.localPosition.x, posYPredio, predios.transform.localPosition.z);
			yield return null;
		}
	}

	public virtual void resetVelocidade()
	{
		velChao = (0 - controladorDisparaObjetos.getVelocidade()) * multiplicadorDistanciaChao;
		paredes.setVelocidadeFull(velChao);
	}

	public virtual void tirarBuracos()
	{
		chaoComBuraco[0].active = true;
		chaoComBuraco[1].active = true;
		chaoComBuraco[2].active = true;
		chaoComBuraco[3].active = true;
		// Null checks let slots that hold an object without a renderer be skipped.
		if (chaoComBuraco[0].renderer != null)
		{
			chaoComBuraco[0].renderer.enabled = true;
		}
		if (chaoComBuraco[1].renderer != null)
		{
			chaoComBuraco[1].renderer.enabled = true;
		}
		if (chaoComBuraco[2].renderer != null)
		{
			chaoComBuraco[2].renderer.enabled = true;
		}
		if (chaoComBuraco[3].renderer != null)
		{
			chaoComBuraco[3].renderer.enabled = true;
		}
		buraco[0].SetActive(false);
		buraco[1].SetActive(false);
		buraco[2].SetActive(false);
		buraco[3].SetActive(false);
		// Holes are detached from their floors, then placed back at their carriers' positions.
		buraco[0].transform.parent = null;
		buraco[1].transform.parent = null;
		buraco[2].transform.parent = null;
		buraco[3].transform.parent = null;
		indiceChaoComBuracoAtual = 0;
		buraco[0].transform.position = chaoComBuraco[0].transform.position;
		buraco[1].transform.position = chaoComBuraco[1].transform.position;
		buraco[2].transform.position = chaoComBuraco[2].transform.position;
		buraco[3].transform.position = chaoComBuraco[3].transform.position;
	}

	public virtual void ResetToDefault()
	{
		// Full restart: walls, floors, holes, lights, buildings and ceiling all return to the
		// values captured in Awake.
		velChao = (0 - controladorDisparaObjetos.getVelocidade()) * multiplicadorDistanciaChao;
		paredes.setVelocidadeFull(velChao);
		contadorParedes = 0;
		paredes = paredesVetor[contadorParedes];
		indiceChaoComBuracoAtual = 0;
		chaoComBuraco[0].active = true;
		chaoComBuraco[1].active = true;
		chaoComBuraco[2].active = true;
		chaoComBuraco[3].active = true;
		buraco[0].SetActive(false);
		buraco[1].SetActive(false);
		buraco[2].SetActive(false);
		buraco[3].SetActive(false);
		buraco[0].transform.parent = null;
		buraco[1].transform.parent = null;
		buraco[2].transform.parent = null;
		buraco[3].transform.parent = null;
		for (int i = 0; i < paredesVetor.Length; i++)
		{
			paredesVetor[i].gameObject.transform.position = posicaoParedesDefault[i];
			paredesVetor[i].gameObject.SetActive(false);
			paredesVetor[i].trocarParede = false;
			paredesVetor[i].setMudarCenario(false);
			paredesVetor[i].setVoltouCenario(false);
		}
		paredes.gameObject.SetActive(true);
		disparaChao = false;
		for (int j = 0; j < chaos.Length; j++)
		{
			chaos[j].gameObject.transform.position = posInicialChaos[j];
		}
		buraco[0].transform.position = chaoComBuraco[0].transform.position;
		buraco[1].transform.position = chaoComBuraco[1].transform.position;
		buraco[2].transform.position = chaoComBuraco[2].transform.position;
		buraco[3].transform.position = chaoComBuraco[3].transform.position;
		luzAmbiente1.active = false;
		luzAmbiente2.active = false;
		// Fixed starting grey level for the ambient light.
		RenderSettings.ambientLight = new Color(0.227451f, 0.227451f, 0.227451f, 1f);
		GameObject.Find("PrediosFundo").transform.localPosition = posInicialPredios;
		MoveObjectConstant moveObjectConstant = teto.gameObject.GetComponent("MoveObjectConstant") as MoveObjectConstant;
		moveObjectConstant.setVelocidadeFull(0f);
		teto.localPosition = posInicialTeto;
		teto.gameObject.active = false;
		tetoMestre.gameObject.SetActive(true);
		teto.gameObject.SetActive(false);
		tetoMestre.position = posInicialTetoMestre;
		// Stops any wall change in progress.
		pararMudaParede();
	}

	public virtual void ResetToLastCheckpoint(int contador)
	{
		// Speed is zero, so floors freeze until setVelocidadeChao or resetVelocidade gives a new
		// value.
		velChao = 0f;
		paredes.setVelocidadeFull(velChao);
		// contador becomes the wall index and must be a valid index of paredesVetor.
		contadorParedes = contador;
		paredes = paredesVetor[contadorParedes];
		indiceChaoComBuracoAtual = 0;
		chaoComBuraco[0].active = true;
		chaoComBuraco[1].active = true;
		chaoComBuraco[2].active = true;
		chaoComBuraco[3].active = true;
		buraco[0].SetActive(false);
		buraco[1].SetActive(false);
		buraco[2].SetActive(false);
		buraco[3].SetActive(false);
		buraco[0].transform.parent = null;
		buraco[1].transform.parent = null;
		buraco[2].transform.parent = null;
		buraco[3].transform.parent = null;
		for (int i = 0; i < paredesVetor.Length; i++)
		{
			paredesVetor[i].gameObject.SetActive(false);
			paredesVetor[i].trocarParede = false;
			paredesVetor[i].setMudarCenario(false);
			paredesVetor[i].setVoltouCenario(false);
		}
		paredes.gameObject.SetActive(true);
		// The restored wall is moved to its own start x, keeping its y and z.
		paredes.gameObject.transform.position = new Vector3(paredes.getPosIni(), paredes.gameObject.transform.position.y, paredes.gameObject.transform.position.z);
		pararMudaParede();
	}

	public virtual int getContadorParedes()
	{
		return contadorParedes;
	}

	public virtual void setVelocidadeChao(float velocidade)
	{
		velChao = (0f - velocidade) * multiplicadorDistanciaChao;
		paredes.setVelocidadeFull(velChao);
		// The previous wall group also gets the new speed, so it keeps moving off at the same
		// rate. For example, a speed of 8 with a multiplier of 0.5 sets both walls to -4.
		if (contadorParedes - 1 >= 0)
		{
			paredesVetor[contadorParedes - 1].setVelocidadeFull(velChao);
		}
	}
}
