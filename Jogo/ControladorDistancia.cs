/*
 * Adds up how far the run has gone, frame by frame, from the obstacle launcher's speed, and shows
 * it rounded in metres on a TextMesh. Counting stops while the hero is dead or the tutorial is
 * playing. Other code can push a new speed, reset the distance or set it directly.
 */
using UnityEngine;

public class ControladorDistancia : MonoBehaviour {

	public TextMesh hudDistancia; 
	private float velocidade;
	private float distancia;
	private ControladorDisparaObstaculos controladorDisparaObjetos;
	private ControladorAcoes controladorAcoes;
	private ControladorTutorial controladorTutorial;

	public virtual void Start () { 
		controladorDisparaObjetos = GameObject.Find("ControladorDisparaObjetos").GetComponent("ControladorDisparaObstaculos") as ControladorDisparaObstaculos;
		controladorTutorial = GameObject.Find("ControladorTutorial").GetComponent("ControladorTutorial") as ControladorTutorial;
		controladorAcoes = GameObject.FindGameObjectWithTag("HeroController").GetComponent("ControladorAcoes") as ControladorAcoes;
		velocidade = controladorDisparaObjetos.getVelocidade();
	}
	
	public virtual void Update () {
		if(!controladorAcoes.estaMorto && !controladorTutorial.jogandoTutorial) {
			// Distance grows by speed × 1.5 each second: at speed 10, two seconds add 30, which
			// shows as "30m".
			distancia += (velocidade*1.5f*Time.deltaTime);
			hudDistancia.text = Mathf.RoundToInt(distancia) + "m";
		}
	}
	
	public virtual void atualizarVelocidade(float vel) {
		velocidade = vel;
	}
	
	public virtual void ResetToDefault() {
		distancia = 0;
	}
	
	public virtual int getDistancia() {
		return Mathf.RoundToInt(distancia);
	}
	
	public virtual void setDistancia(float valor) {
		distancia = valor;
		// Unlike ResetToDefault, this also refreshes the HUD at once, even while counting is
		// paused.
		hudDistancia.text = Mathf.RoundToInt(distancia) + "m";	
	}
}
