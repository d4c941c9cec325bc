/*
 * Moves the main camera between six fixed viewpoints at random intervals. FixedUpdate adds up
 * time, and once it reaches tempoMudar (50 s at first, then a random 10–20 s), it starts
 * alterarPosicaoCamera. That coroutine picks a different viewpoint and eases the camera toward it
 * each frame. Both the timer and the easing halt while estaMorto, stopAll, clusterOn or droneOn is
 * set. ResetToDefault restores viewpoint 0 and the 50 s wait.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PosicaoCameraDinamica : MonoBehaviour {
	
	private Vector3[] posicoes;
	
	private ControladorDisparaObstaculos controladorDisparaObjetos;
	private ControladorAcoes controladorAcoes;
	
	private float countToChange;
	private float tempoMudar = 50;
	
	private GameObject cameraMain;
	private int posicaoAtual;
	
	// Use this for initialization
	void Start () {
		cameraMain = Camera.main.gameObject;
		
		controladorDisparaObjetos = GameObject.Find("ControladorDisparaObjetos").GetComponent("ControladorDisparaObstaculos") as ControladorDisparaObstaculos;
		controladorAcoes = GameObject.FindGameObjectWithTag("HeroController").GetComponent("ControladorAcoes") as ControladorAcoes;
		
		// Viewpoint 0 is the one ResetToDefault restores; only viewpoint 5 also changes depth, to
		// -12.
		posicoes = new Vector3[6];
		posicoes[0] = new Vector3(0, 1, -10);
		posicoes[1] = new Vector3(-0.5f, 1.3f ,-10);
		posicoes[2] = new Vector3(-1, 1, -10);
		posicoes[3] = new Vector3(0, 0.5f, -10);
		posicoes[4] = new Vector3(0, 1.5f, -10);
		posicoes[5] = new Vector3(0, 2.0f, -12);
	}
	
	public void ResetToDefault()
	{
		countToChange = 0;
		tempoMudar = 50;
		posicaoAtual = 0;		
		cameraMain.transform.position = posicoes[0];
	}
	
	public virtual void FixedUpdate()
	{
		if(!controladorAcoes.estaMorto && !controladorDisparaObjetos.stopAll && !controladorDisparaObjetos.clusterOn && !controladorDisparaObjetos.droneOn)
		{
			if(countToChange >= tempoMudar)
			{		
				countToChange = 0;	
				tempoMudar = UnityEngine.Random.Range(10.0f, 20.0f);
				
				StartCoroutine(alterarPosicaoCamera());
			}
			// The counter only grows while none of the stop conditions hold, so pauses freeze the
			// countdown.
			countToChange += Time.deltaTime;
		}
	}
	
	public virtual IEnumerator alterarPosicaoCamera()
	{
		int posicao = UnityEngine.Random.Range(0, 6);
		float countSaida = 0;
		
		// Rerolls until the pick differs from the current viewpoint, so consecutive moves always
		// go somewhere new.
		while(posicao == posicaoAtual)
			posicao = UnityEngine.Random.Range(0, 6);
		
		posicaoAtual = posicao;
		
		// Runs until the camera equals the target and at least 2 s have passed, or a stop
		// condition is set, which can leave the camera partway. With t = deltaTime*2 at 60 fps,
		// each frame closes about 3.3% of the remaining gap on every axis.
		while((cameraMain.transform.position != posicoes[posicaoAtual] || countSaida < 2) && !controladorAcoes.estaMorto && !controladorDisparaObjetos.stopAll && !controladorDisparaObjetos.clusterOn && !controladorDisparaObjetos.droneOn)
		{
			cameraMain.transform.position = new Vector3(Mathf.Lerp(cameraMain.transform.position.x, posicoes[posicaoAtual].x, Time.deltaTime*2),
														Mathf.Lerp(cameraMain.transform.position.y, posicoes[posicaoAtual].y, Time.deltaTime*2),
														Mathf.Lerp(cameraMain.transform.position.z, posicoes[posicaoAtual].z, Time.deltaTime*2));
			
			countSaida += Time.deltaTime;
			yield return null;
		}
	}
}
