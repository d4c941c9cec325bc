/*
 * Stores a wall's type as a TiposParedes int, which starts as checkpoint, and swaps in the
 * matching material from ControladorDisparaObstaculos on each setTipeWall call. getTipo returns
 * the stored value so colliders can react to it.
 */
using UnityEngine;

[System.Serializable]
public class Paredes : MonoBehaviour {
	
	int tipo = (int)TiposParedes.checkpoint;
	
	private ControladorDisparaObstaculos controladorObjetos;

	// Use this for initialization
	void Awake () {
		controladorObjetos = GameObject.Find("ControladorDisparaObjetos").GetComponent("ControladorDisparaObstaculos") as ControladorDisparaObstaculos;
	}
	
	public virtual void setTipeWall(int tipoParede)
	{
		tipo = tipoParede;
		
		// A type with no branch here, such as checkpoint, is stored but keeps the current
		// material.
		if((int)TiposParedes.normalNeutralWall == tipo)
			this.renderer.material = controladorObjetos.materialNormalNeutralWall;
		else if((int)TiposParedes.normalRight == tipo)
			this.renderer.material = controladorObjetos.materialNormalRightWall;
		else if((int)TiposParedes.normalLeft == tipo)
			this.renderer.material = controladorObjetos.materialNormalLeftWall;
		else if((int)TiposParedes.extraCoinRight== tipo)
			this.renderer.material = controladorObjetos.materialExtraCoinRightWall;
		else if((int)TiposParedes.extraCoinLeft== tipo)
			this.renderer.material = controladorObjetos.materialExtraCoinLeftWall;
		else if((int)TiposParedes.doubts== tipo)
			this.renderer.material = controladorObjetos.materialDoubtWall;
	}
	
	public virtual int getTipo()
	{
		return tipo;
	}
}
