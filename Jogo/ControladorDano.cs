/*
 * Handles trigger hits: objects tagged Paredes, Buraco or Laser start the hero's kill coroutine,
 * and an object named ItemFase applies its tipo and is moved away. Every branch except headPunch
 * needs animCheckpoint false; when it is true, hitting Paredes outside the four attack animations
 * starts headPunch instead. Start must run first to find the references.
 */
using UnityEngine;

[System.Serializable]
public class ControladorDano : MonoBehaviour
{
	private Animation heroAnim;
	private ControladorAcoes heroControlador;
	private ControladorAcoes controladorAcoes;
	private bool entrou = false;
	private ItemFase itemFase;
	// Use this for initialization	
	public void Start()
	{
		// An object tagged HeroController must exist, or the GetComponent calls below throw.
		GameObject heroi = GameObject.FindGameObjectWithTag("HeroController");
		itemFase = FindObjectOfType(typeof(ItemFase)) as ItemFase;
		heroAnim = heroi.GetComponent("Animation") as Animation;
		heroControlador = heroi.GetComponent("ControladorAcoes") as ControladorAcoes;
		controladorAcoes = GameObject.FindGameObjectWithTag("HeroController").GetComponent("ControladorAcoes") as ControladorAcoes;
	}
	
	public void OnTriggerEnter(Collider objeto)
	{
		bool entrouEmAcao = true;
		if(!entrou && objeto.tag.Equals("Paredes") && !controladorAcoes.animCheckpoint)
		{
			entrou=true;
			StartCoroutine(heroControlador.killHero(objeto));
			entrou=false;
		}
		else if(objeto.tag.Equals("Paredes") && controladorAcoes.animCheckpoint==entrouEmAcao && !heroAnim.IsPlaying("DragonPunch") && !heroAnim.IsPlaying("TigerKnee") && !heroAnim.IsPlaying("SupermanPunch") && !heroAnim.IsPlaying("FlyingKick"))
		{
			StartCoroutine(heroControlador.headPunch());
		}
		else if(objeto.tag.Equals("Buraco") && !controladorAcoes.animCheckpoint)
		{
			entrou=true;
			StartCoroutine(heroControlador.killHero(objeto));
			entrou=false;
		}
		else if(objeto.name.Equals("ItemFase") && !controladorAcoes.animCheckpoint)
		{
			heroControlador.usarItemFase(itemFase.tipo);
			// The item is parked at (-50,0,-6) instead of destroyed, so the reference found in
			// Start stays valid.
			itemFase.gameObject.transform.position= new Vector3(-50,0,-6);
		}
		else if(objeto.tag.Equals("Laser") && !controladorAcoes.animCheckpoint)
		{
			// With usandoImpu true, explodirMissil runs and no kill coroutine starts.
			if(!heroControlador.usandoImpu())
			{
				entrou=true;
				StartCoroutine(heroControlador.killHero(objeto));
				entrou=false;
			}
			else
				heroControlador.explodirMissil();
		}

	}
	
	public void OnTriggerExit (Collider objeto)
	{
		if(entrou && !controladorAcoes.animCheckpoint)
			entrou=false;
		return;
	}
}
