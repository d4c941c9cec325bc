/// <summary>
/// When the hero enters this trigger, it runs a checkpoint slow-motion sequence. It flags the
/// hero's action controller to play the checkpoint animation and to block items, then eases the
/// camera to a fixed spot. It snaps the camera, slows time to 0.4 and makes the hero invincible,
/// and after the second wait restores time, eases the camera back and clears the flags. Start must
/// run first, since it finds every collaborator by object name or tag.
/// </summary>
[System.Serializable]
public class CheckpointSlowDown : UnityEngine.MonoBehaviour
{
private ControladorDisparaObstaculos controladorDisparaObjetos;
private ControlaFase controladorFase;
private ControladorAcoes controladorAcoes;
private UnityEngine.Camera mainCamera;	
/// <summary>
/// Set for the whole sequence so repeated hero contacts don't restart it; executandoSlowDown
/// reports it.
/// </summary>
private bool entrou;
private Parametros parametros;
private ControladorMudancaMenus controladorMudancaMenus;

public virtual void Start()
{
	mainCamera = UnityEngine.Camera.main;
	controladorDisparaObjetos = (ControladorDisparaObstaculos)UnityEngine.GameObject.Find("ControladorDisparaObjetos").GetComponent("ControladorDisparaObstaculos");
	controladorFase = (ControlaFase)UnityEngine.GameObject.Find("ControladorFase").GetComponent("ControlaFase");
	controladorAcoes = (ControladorAcoes)UnityEngine.GameObject.FindGameObjectWithTag("HeroController").GetComponent("ControladorAcoes");
	controladorMudancaMenus = (ControladorMudancaMenus)UnityEngine.GameObject.Find("ControladorMenu").GetComponent("ControladorMudancaMenus");
	parametros = (Parametros)UnityEngine.GameObject.Find("ControladorParametros").GetComponent("Parametros");
}

/// <summary>
/// Unity runs this as a coroutine; WaitForSeconds uses scaled time, so the second 0.7 wait at
/// timeScale 0.4 lasts about 1.75 real seconds.
/// </summary>
public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider objeto)
{
	if(objeto.tag.Equals("Hero") && !entrou)
	{	
		entrou = true;
		controladorAcoes.animCheckpoint = true;
		controladorAcoes.desabilitaUsarItens = true;
		StartCoroutine(alterarPosicaoCamera());
		controladorDisparaObjetos.resetCounterSegundos();
		yield return new UnityEngine.WaitForSeconds(0.7f); 
		// The first ease has had only 0.7 seconds of its up-to-2-second run, so the camera is
		// snapped to the same target here.
		mainCamera.transform.position= new UnityEngine.Vector3(0,1,-10);
		mainCamera.fieldOfView=40;
		mainCamera.transform.rotation = UnityEngine.Quaternion.Euler(0, 345.5349f, 0);
		UnityEngine.Time.timeScale = 0.4f;
		controladorAcoes.invencivelCheckpoint(true);
		yield return new UnityEngine.WaitForSeconds(0.7f);
		controladorDisparaObjetos.resetCounterSegundos();
		// Restores speed scaled by the hero's boost, e.g. a boost of 1.5 gives timeScale 1.5.
		UnityEngine.Time.timeScale = 1*controladorAcoes.velocidadeBoost;
		StartCoroutine(alterarPosicaoCamera());
		StartCoroutine(ajustaRotation());
		controladorAcoes.animCheckpoint = false;
		controladorAcoes.desabilitaUsarItens = false;
		controladorDisparaObjetos.setCounterGaruda(0);
		controladorAcoes.invencivelCheckpoint(false);
		entrou = false;
	}
}

public virtual bool executandoSlowDown()
{
	return entrou;
}

public virtual System.Collections.IEnumerator alterarPosicaoCamera()
{
	float countSaida = 0;
	mainCamera.fieldOfView=60;
	// Each frame closes only a deltaTime*2 share of the gap, about 3% at 60 fps, so the 2-second
	// cap or the hero's death usually ends the loop.
	while(mainCamera.transform.position!= new UnityEngine.Vector3(0,1,-10) && countSaida<2 && !controladorAcoes.estaMorto)
	{
		mainCamera.transform.position = new UnityEngine.Vector3(UnityEngine.Mathf.Lerp(mainCamera.transform.position.x, 0, UnityEngine.Time.deltaTime*2), 
					UnityEngine.Mathf.Lerp(mainCamera.transform.position.y, 1, UnityEngine.Time.deltaTime*2),
					UnityEngine.Mathf.Lerp(mainCamera.transform.position.z, -10, UnityEngine.Time.deltaTime*2));
		countSaida = countSaida+UnityEngine.Time.deltaTime;
		yield return null;
	}
}

private System.Collections.IEnumerator ajustaRotation()
{
	float countSaida = 0;
	while(mainCamera.transform.rotation.eulerAngles!=new UnityEngine.Vector3(0,360,0) && countSaida<2 && !controladorAcoes.estaMorto)
	{
		mainCamera.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(
		UnityEngine.Mathf.Lerp(mainCamera.transform.rotation.eulerAngles.x, 0, UnityEngine.Time.deltaTime*2), 
		UnityEngine.Mathf.Lerp(mainCamera.transform.rotation.eulerAngles.y, 360, UnityEngine.Time.deltaTime*2),
		UnityEngine.Mathf.Lerp(mainCamera.transform.rotation.eulerAngles.z, 0, UnityEngine.Time.deltaTime*2)));
		countSaida = countSaida+UnityEngine.Time.deltaTime;
		yield return null;
	}
	// Forces the final rotation to identity however the loop ended, since y 360 and 0 are the same
	// angle.
	mainCamera.transform.rotation = UnityEngine.Quaternion.identity;
}

}
