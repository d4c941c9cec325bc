/*
 * Runs the scripted first-play tutorial as a chain of coroutines. ativaTutorial checks a
 * PlayerPrefs flag and, when the tutorial is due, hides the HUD and item buttons and locks player
 * actions through flags on ControladorAcoes and ControladorDisparaObstaculos. Each step then shows
 * a button and a text and fires a tutorial wall. It waits in verificarSeMorreu or
 * verificarSeDesviou, which re-fire the same wall after every death. Afterwards the flags are
 * restored, and the camera's instruction animation plays whether or not the tutorial ran.
 * pararTutorial aborts the sequence, and Start must run first so the controller references exist.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ControladorTutorial : MonoBehaviour {

	public GUITexture botaoSoco1;
	public GUITexture botaoSoco2;
	public GUITexture botaoChute1;
	public GUITexture botaoChute2;
	public GUITexture botaoBonus;
	
    public GUITexture[] itens;
	public GUIText[] itensTexto;

	public GameObject welldone;
	/// <summary>
	/// Indexed 0 to 5 by ativaTutorial, one entry per step, so it needs at least six elements.
	/// </summary>
	public GameObject[] textos;
	public GameObject huds;

	public bool jogandoTutorial = false;
	public GameObject instrucao;

	private ControladorDisparaObstaculos controladorDisparaObjetos;
	private ControladorAcoes controladorAcoes;
	private ControlaFase controladorFase;
    private ControladorMudancaMenus controladorMudancaMenus;

	/// <summary>
	/// Set true while a wall is being re-fired after a death, and cleared when either check
	/// coroutine finishes.
	/// </summary>
	private bool morreu;

	/// <summary>
	/// Each lookup assumes the named or tagged object exists and carries that component; otherwise
	/// the later coroutines dereference null.
	/// </summary>
	void Start () {
		controladorAcoes = GameObject.FindGameObjectWithTag ("HeroController").GetComponent ("ControladorAcoes") as ControladorAcoes;
		controladorDisparaObjetos = GameObject.Find ("ControladorDisparaObjetos").GetComponent ("ControladorDisparaObstaculos") as ControladorDisparaObstaculos;
		controladorFase = GameObject.Find ("ControladorFase").GetComponent ("ControlaFase") as ControlaFase;
        controladorMudancaMenus = GameObject.Find("ControladorMenu").GetComponent("ControladorMudancaMenus") as ControladorMudancaMenus;
	}
	
	/// <summary>
	/// Callers start this without yielding, so the banner stays up for at least 1.7 s (1.5 plus
	/// esperar's 0.2) while the tutorial continues.
	/// </summary>
	public IEnumerator ativaWellDone () {
		welldone.active = true;
		yield return StartCoroutine (esperar (1.5f));
		welldone.active = false;

	}

	/// <summary>
	/// Waits the given time, then polls every frame while the shop is open or time is frozen, then
	/// adds 0.2 s, so esperar(2) lasts at least 2.2 s.
	/// </summary>
	private IEnumerator esperar (float segundos) {
		yield return new WaitForSeconds (segundos);
		while (controladorMudancaMenus.shopOn || Time.timeScale == 0)
			yield return null;
		yield return new WaitForSeconds (0.2f);
	}

	/// <summary>
	/// StopAllCoroutines also ends ativaTutorial mid-sequence, so the PlayerPrefs flag keeps the
	/// value it had, and the tutorial is offered again next time.
	/// </summary>
	public void pararTutorial () {
		foreach (GameObject a in textos)
			a.active = false;
		controladorDisparaObjetos.jogarTutorialGolden = false;
		controladorDisparaObjetos.jogarTutorialDoubt = false;
		controladorAcoes.desabilitaUsarItens = false;
		controladorAcoes.desabilitaPularRolar = false;
		huds.SetActive(true);
		jogandoTutorial = false;
		controladorAcoes.pararMorrer ();
		StopAllCoroutines ();
	}

	/// <summary>
	/// The button starts at four times its width and shrinks by smoothDeltaTime*1000*coeficienteLog
	/// per frame, with the factor doubling each frame. For a 100 px button at 0.016 s frames the
	/// steps are 16, 32, 64, 128 and 256 px, taking 400 below 100 on the fifth frame. The final
	/// Rect then snaps it back, and it ends square at its original width.
	/// </summary>
	public IEnumerator apareceBotao (GUITexture botao) {
		float dimensaoOriginal = botao.pixelInset.width;
		float dimensao = dimensaoOriginal*4;
		float coeficienteLog = 1;

		botao.pixelInset = new Rect (botao.pixelInset.x,
		                             botao.pixelInset.y,
		                             dimensao,
		                             dimensao);
		while (botao.pixelInset.width > dimensaoOriginal) {
			dimensao -= Time.smoothDeltaTime*1000*coeficienteLog;
		    coeficienteLog *= 2;
			botao.pixelInset = new Rect (botao.pixelInset.x,
			                             botao.pixelInset.y,
			                             dimensao,
			                             dimensao);
			yield return null;
		}

		botao.pixelInset = new Rect (botao.pixelInset.x,
		                             botao.pixelInset.y,
		                             dimensaoOriginal,
		                             dimensaoOriginal);
	}

	//animacao da instrucao durante o tutorial
	public IEnumerator ativaTutorial () {
		
		//se está na primeira vez que o usuário está jogando, joga o tutorial
		//se não está, simplesmente toca a animação de instrução
		if (!PlayerPrefs.HasKey ("jogarTutorial") || PlayerPrefs.GetInt ("jogarTutorial") == 1) {
            jogandoTutorial = true;
			// Written as 1 up front and only set to 0 at the end, so an interrupted run counts as
			// not completed.
			PlayerPrefs.SetInt ("jogarTutorial", 1);
			
			huds.SetActive(false);
			controladorFase.tirarBarreiras();
			
			morreu = false;
			controladorDisparaObjetos.jogarTutorialGolden = true;
			controladorDisparaObjetos.jogarTutorialDoubt = true;
			controladorAcoes.desabilitaUsarItens = true;
			controladorAcoes.desabilitaPularRolar = true;
			controladorAcoes.estaMorto = false;
			controladorDisparaObjetos.stopAll = true;
			botaoSoco1.enabled = false;
			botaoSoco2.enabled = false;
			botaoChute1.enabled = false;
			botaoChute2.enabled = false;
			botaoBonus.enabled = false;
			foreach (GUITexture a in itens)
				a.enabled = false;
			foreach (GUIText a in itensTexto)
				a.enabled = false;

			//JOGA TUTORIAL
			yield return StartCoroutine(esperar (3));
			
			//primeiro passo: tap
			botaoSoco1.enabled = true;
			// Not yielded, so the grow animation runs alongside the text and the wait.
			StartCoroutine(apareceBotao(botaoSoco1));
			textos[0].active = true;
			yield return StartCoroutine(esperar (2));
			controladorDisparaObjetos.dispararParedeTutorial("Azul",false);
			// Blocks until the wall is destroyed; the same colour and isCima are passed so a
			// re-fired wall matches the one that killed the player.
			yield return StartCoroutine(verificarSeMorreu ("Azul",false));
			textos[0].active = false;
			StartCoroutine(ativaWellDone());
			controladorAcoes.destruiuParedeTutorial = false;
			yield return StartCoroutine(esperar (2));
			
			//segundo passo: swipe
			botaoSoco2.enabled = true;
			StartCoroutine(apareceBotao(botaoSoco2));
			textos[1].active = true;
			yield return StartCoroutine(esperar(2));
			controladorDisparaObjetos.dispararParedeTutorial("Vermelho",false);
			yield return StartCoroutine(verificarSeMorreu("Vermelho",false));
			StartCoroutine(ativaWellDone());
			textos[1].active = false;
			controladorAcoes.destruiuParedeTutorial = false;
			yield return StartCoroutine(esperar (2));
			
			//terceiro passo: swipe cima e baixo
			botaoChute1.enabled = true;
			botaoChute2.enabled = true;
			StartCoroutine(apareceBotao(botaoChute1));
			StartCoroutine(apareceBotao(botaoChute2));
			textos[2].active = true;
			yield return StartCoroutine(esperar (2));
			// The third step needs two walls in turn, each waited on separately.
			controladorDisparaObjetos.dispararParedeTutorial("Azul",true);
			yield return StartCoroutine(verificarSeMorreu ("Azul",true));
			yield return StartCoroutine(esperar (2));
			controladorDisparaObjetos.dispararParedeTutorial ("Vermelho",true);
			yield return StartCoroutine(verificarSeMorreu ("Vermelho",true));
			textos[2].active = false;
			StartCoroutine(ativaWellDone());
			yield return StartCoroutine(esperar (2));
			
			//quarto e quinto passo: desviar
			controladorAcoes.desabilitaPularRolar = false;
			textos[3].SetActive(true);
			yield return StartCoroutine(esperar (4));
			textos[3].SetActive(false);
			controladorDisparaObjetos.dispararParedeTutorial ("Branca",true);
			yield return StartCoroutine(verificarSeDesviou ("Branca",true));
			textos[3].SetActive(false);
			StartCoroutine(ativaWellDone());
			yield return StartCoroutine(esperar (2));
			
			textos[4].SetActive(true);
			yield return StartCoroutine(esperar (4));
			textos[4].SetActive(false);
			controladorDisparaObjetos.dispararParedeTutorial ("Branca",false);
			yield return StartCoroutine(verificarSeDesviou ("Branca",false));
			textos[4].SetActive(false);
			StartCoroutine(ativaWellDone());
			yield return StartCoroutine(esperar (3));
			
			//item bonus
			botaoBonus.enabled = true;
			textos[5].SetActive(true);
			yield return StartCoroutine(esperar (6));
			textos[5].SetActive(false);
			yield return StartCoroutine(esperar (1));
			
			//FIM DO JOGO TUTORIAL
			controladorDisparaObjetos.stopAll = false;
			huds.SetActive(true);
			
			controladorAcoes.estaMorto = false;
			
			foreach (GUITexture a in itens)
				a.enabled = true;
			foreach (GUIText a in itensTexto)
				a.enabled = true;
			
			// Zero makes later calls skip straight to the instruction animation.
			PlayerPrefs.SetInt ("jogarTutorial", 0);
			jogandoTutorial = false;
			controladorAcoes.desabilitaUsarItens = false;
			controladorAcoes.desabilitaPularRolar = false;
			controladorAcoes.resetControllers ();
			// Started but not awaited, so the instruction animation below begins while the
			// barriers appear.
			StartCoroutine (controladorFase.aparecerBarreiras());
		}
		Camera.main.animation.Play ("instrucaoPlay");
		// The null checks end the wait if the camera or its animation goes away during the clip.
		while (Camera.main != null && Camera.main.animation != null && Camera.main.animation.IsPlaying ("instrucaoPlay"))
			yield return null;

		instrucao.transform.localPosition = new Vector3 (-2.0f, 1.029396e-2f, 9.733343e-2f);
	}

	/// <summary>
	/// Has no timeout: it loops until ControladorAcoes reports the wall destroyed. Each death flag
	/// is consumed and a frame is skipped before the wall is re-fired.
	/// </summary>
	public IEnumerator verificarSeMorreu (string cor, bool isCima) {
		
		while (!controladorAcoes.destruiuParedeTutorial) {
			yield return null;
			if (controladorAcoes.morreuTutorial){
				controladorAcoes.morreuTutorial = false;
				yield return null;
				morreu = true;
				controladorDisparaObjetos.dispararParedeTutorial(cor,isCima);
			}
		}
		controladorAcoes.destruiuParedeTutorial = false;
		morreu = false;
				
	}
	
	/// <summary>
	/// Success is surviving 7 s of accumulated frame time. A death resets the counter, so dying at
	/// 5 s means at least 12 s in total.
	/// </summary>
	public IEnumerator verificarSeDesviou (string cor, bool isCima) {
		
		float counter = 0;
		while (counter < 7.0f) {
			yield return null;
			if (controladorAcoes.morreuTutorial){
				controladorAcoes.morreuTutorial = false;
				yield return null;
				morreu = true;
				controladorDisparaObjetos.dispararParedeTutorial(cor,isCima);
				counter = 0;
			}
			counter += Time.deltaTime;
		}
		controladorAcoes.destruiuParedeTutorial = false;
		morreu = false;
		
	}
}
