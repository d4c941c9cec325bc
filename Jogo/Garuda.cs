/*
 * Handles triggers for an object that smashes walls. While habilitado is set and it touches a
 * Paredes-tagged object whose name lacks checkpoint, it maps the wall's type to an effect color
 * and awards coins if darMoeda is set. If explodirObj is set, it also plays sound 0 and starts the
 * pool's break effect, then parks the wall. It also starts the drone's damage coroutine when
 * touching an object named drone while desabilitaPularRolar is false and getDroneOn() is true.
 */
using UnityEngine;

[System.Serializable]
public class Garuda : MonoBehaviour {
	
	public GameObject animacaoDestruir;
	public bool explodirObj = true;

	public bool habilitado = true;
	public bool darMoeda = true;
	
	private ControladorPoolObjetos poolObstaculos;
	private ControladorSons controladorSons;
	private ControladorAcoes controladorAcoes;
	
	// Use this for initialization
	void Awake () {
		// Lookups run by name or tag, so those objects must be in the scene when this component
		// wakes.
		poolObstaculos = GameObject.Find("ControladorPool").GetComponent("ControladorPoolObjetos") as ControladorPoolObjetos;
		controladorAcoes = GameObject.FindGameObjectWithTag("HeroController").GetComponent("ControladorAcoes") as ControladorAcoes;
		controladorSons = GameObject.Find ("ControladorSons").GetComponent ("ControladorSons") as ControladorSons;
	}
	
	public void OnTriggerEnter(Collider objeto)
	{
		//Caso colida com os blocos
		if(habilitado && objeto.tag.Equals("Paredes") && !objeto.name.Contains("checkpoint"))
		{
			// The wall must carry a Paredes component, whose int type is cast back to
			// TiposParedes.
			TiposParedes tipo = (TiposParedes) (objeto.gameObject.GetComponent("Paredes") as Paredes).getTipo();
			
			Color cor = new Color();
			
			if(tipo == TiposParedes.normalLeft)
			{
				cor = Color.blue;
				if(darMoeda)
					controladorAcoes.adicionarMoedasNormais(Color.blue);
			}
			else if(tipo == TiposParedes.normalRight)
			{
				cor = Color.red;
				if(darMoeda)
					controladorAcoes.adicionarMoedasNormais(Color.red);
			}
			else if(tipo == TiposParedes.extraCoinRight || tipo == TiposParedes.extraCoinLeft)
			{
				// Extra-coin walls explode yellow, but the coin color follows the side: red for
				// right and blue for left.
				cor = Color.yellow;
				if(darMoeda)
				{
					if(tipo == TiposParedes.extraCoinRight)
						controladorAcoes.adicionarMoedasNormais(Color.red);
					else
						controladorAcoes.adicionarMoedasNormais(Color.blue);
				}
			}
			else if(tipo == TiposParedes.doubts)
			{
				cor = Color.black;
				if(darMoeda)
					controladorAcoes.adicionarMoedasNormais(Color.black);
			}
			else if(tipo == TiposParedes.checkpoint)
			{
				cor = Color.green;
			}
			else
			{	
				// Covers normalNeutralWall and any unlisted type: a white effect and a green coin.
				cor = Color.white;
				if(darMoeda)
					controladorAcoes.adicionarMoedasNormais(Color.green);
			}
			if(explodirObj)
			{
				StartCoroutine(controladorSons.playSound(0));
				// A flame flag is true only while a bonus is in use and that color's bonus value
				// differs from 1.
				StartCoroutine(poolObstaculos.instanciaParedeExp(objeto.transform.position, objeto.renderer.material, cor, (controladorAcoes.bonusBlue != 1 && controladorAcoes.usandoBonus), (controladorAcoes.bonusRed != 1 && controladorAcoes.usandoBonus)));
			}
			
			// The wall is parked at (-10, 40, 0), so it cannot trigger again until the pool
			// repositions it.
			objeto.transform.position = new Vector3(-10, 40, 0);
		}
		
		//Caso colida com o player
		if(habilitado && objeto.name.Equals("drone") && !objeto.name.Contains("checkpoint") && !controladorAcoes.desabilitaPularRolar && controladorAcoes.getDroneOn() )
		{
            Drone mainDrone = objeto.gameObject.GetComponent("Drone") as Drone;
            StartCoroutine(mainDrone.tomarDano());
		}
	}
}
