/*
 * On any trigger entry, spawns animacaoDestruir at the entrant, then moves the entrant to
 * (-20,0,0).
 */
using UnityEngine;

[System.Serializable]
public class ControladorDestruir : MonoBehaviour
{
	public GameObject animacaoDestruir;
	public void OnTriggerEnter(Collider objeto)
	{
		Instantiate(animacaoDestruir, objeto.transform.position, Quaternion.identity);
		objeto.transform.position= new Vector3(-20,0,0);
	}
}
