/*
 * Recycles fixed arrays of scene objects instead of creating new ones. A call to
 * instanciaObstaculos with tipo 0, 1 or 2, or the color-name overload, moves the next object of
 * one ring (plain, moving or grouped) to the requested position and may set its speed. It then
 * picks the wall type through the matching Paredes script and returns the object. Each ring has
 * its own cursor that wraps to zero after the last element, so an object comes back only after all
 * others in its ring were handed out. instanciaParedeExp plays a wall-break effect from four
 * parallel arrays sharing one cursor and switches its emitters off after a delay. ResetToDefault
 * silences and deactivates every dust object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ControladorPoolObjetos : MonoBehaviour {
	
	/// <summary>
	/// Each obstacle array is indexed by the same cursor as its script array below, so element n of
	/// one must be the object whose Paredes script is element n of the other.
	/// </summary>
	public GameObject[] obstaculos;
	public GameObject[] obstaculosMoveis;
	public GameObject[] obstaculosConjunto;

	public GameObject[] chao;
	
	//Efeitos explosao blocos
	public Texture2D[] texturasPedras;
	/// <summary>
	/// These four arrays are all indexed by indiceParedeExp, which wraps on paredeExp.Length, so
	/// the other three need at least as many elements as paredeExp.
	/// </summary>
	public GameObject[] paredeExp;
	public GameObject[] paredePoeira;
	public GameObject[] paredeFlame;
	public GameObject[] paredePoeiraPedrinha;
		
	/// <summary>
	/// Cursor into obstaculos, shared by both instanciaObstaculos overloads, so a call to either
	/// one advances the same ring.
	/// </summary>
	private int indice;
	
	private int indiceObstaculosMoveis;
	private int indiceObstaculosConjunto;

	/// <summary>
	/// Cursor for the explosion arrays; each instanciaParedeExp call advances it before its first
	/// wait, so overlapping effects use different slots.
	/// </summary>
	private int indiceParedeExp;
	
	public Paredes[] scriptObstaculos;
	public Paredes[] scriptObstaculosMoveis;
	public Paredes[] scriptObstaculosConjunto;
	
	private int random;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// tipo 0 uses plain obstacles, 1 moving ones and 2 grouped ones; any other value returns
	/// obstaculos[0] without moving it or advancing a cursor. Speed is applied as negative X, and
	/// velocidadeY only reaches moving obstacles; grouped ones get no velocity here.
	/// </summary>
	public GameObject instanciaObstaculos(Vector3 pos, int tipo, int probabilidadeExtraCoins, int probabilidadeDoubts, float velocidadeX, float velocidadeY)
	{
		int indiceAnterior;

		if(tipo == 0)
		{
			indiceAnterior = indice;
			
			obstaculos[indice].transform.position = pos;
			obstaculos[indice].rigidbody.velocity = new Vector3(-velocidadeX, 0 ,0);
			
			// The roll is an integer from 0 to 100. With probabilidadeExtraCoins 10 and
			// probabilidadeDoubts 25, a roll of 7 gives an extra-coin wall, 18 a doubts wall and
			// 60 a normal wall. Because the doubts test runs second, it fires only when
			// probabilidadeDoubts is above probabilidadeExtraCoins.
			random = Mathf.RoundToInt(Random.Range(0,100f));
			if(random <= probabilidadeExtraCoins)
			{
                if (Random.Range(0, 1f) >= 0.5f)
                {
                    scriptObstaculos[indice].setTipeWall((int)TiposParedes.extraCoinLeft);
                }
                else
                {
                    scriptObstaculos[indice].setTipeWall((int)TiposParedes.extraCoinRight);
                }
			}
			else if(random <= probabilidadeDoubts)
			{
				scriptObstaculos[indice].setTipeWall((int)TiposParedes.doubts);
			}
			else
			{
				// Two chained rolls: roughly half of the normal plain walls become neutral, and
				// the other half splits between left and right, about a quarter each.
				random = Mathf.RoundToInt(Random.Range(0,100f));
				if(random >= 50)
				{
					random = Mathf.RoundToInt(Random.Range(0,100f));
					if(random >= 50)
					{
						scriptObstaculos[indice].setTipeWall((int)TiposParedes.normalLeft);
					}
					else
					{
						scriptObstaculos[indice].setTipeWall((int)TiposParedes.normalRight);
					}
				}
				else
				{
					scriptObstaculos[indice].setTipeWall((int)TiposParedes.normalNeutralWall);
				}
			}
			
			// The cursor moves past the configured slot, and indiceAnterior keeps that slot so it
			// can be returned.
			indice++;
			if(indice >= obstaculos.Length)
			{
				indice = 0;
			}
			
			return obstaculos[indiceAnterior];
		}
		else if(tipo == 1)
		{
			indiceAnterior = indiceObstaculosMoveis;
			
			obstaculosMoveis[indiceObstaculosMoveis].transform.position = pos;
			obstaculosMoveis[indiceObstaculosMoveis].rigidbody.velocity = new Vector3(-velocidadeX, velocidadeY, 0);
			
			random = Mathf.RoundToInt(Random.Range(0, 100f));
			if(random <= probabilidadeExtraCoins)
			{
				if(Random.Range(0, 1f) >= 0.5f)
				{
					scriptObstaculosMoveis[indiceObstaculosMoveis].setTipeWall((int)TiposParedes.extraCoinLeft);
				}
				else
				{
					scriptObstaculosMoveis[indiceObstaculosMoveis].setTipeWall((int)TiposParedes.extraCoinRight);
				}
			}
			else if(random <= probabilidadeDoubts)
			{
				scriptObstaculosMoveis[indiceObstaculosMoveis].setTipeWall((int)TiposParedes.doubts);
			}
			else
			{
				// Unlike plain obstacles, a normal moving obstacle is always left or right, never
				// neutral.
				random = Mathf.RoundToInt(Random.Range(0, 100f));
				if(random >= 50)
				{
					scriptObstaculosMoveis[indiceObstaculosMoveis].setTipeWall((int)TiposParedes.normalLeft);
				}
				else
				{
					scriptObstaculosMoveis[indiceObstaculosMoveis].setTipeWall((int)TiposParedes.normalRight);
				}
			}
			
			indiceObstaculosMoveis++;
			if(indiceObstaculosMoveis >= obstaculosMoveis.Length)
			{
				indiceObstaculosMoveis = 0;
			}
			
			return obstaculosMoveis[indiceAnterior];
		}
		else if(tipo == 2)
		{
			indiceAnterior = indiceObstaculosConjunto;
			
			obstaculosConjunto[indiceObstaculosConjunto].transform.position = pos;
			// Only slots whose index plus one is a multiple of four get a colored wall. For
			// example, slots 3, 7 and 11 become left or right by a coin flip, and slots 0–2 and
			// 4–6 stay neutral.
			if((indiceAnterior+1)%4 == 0)
			{
				random = Mathf.RoundToInt(Random.Range(0,100f));
				if(random >= 50)
				{
					scriptObstaculosConjunto[indiceObstaculosConjunto].setTipeWall((int)TiposParedes.normalLeft);
				}
				else
				{
					scriptObstaculosConjunto[indiceObstaculosConjunto].setTipeWall((int)TiposParedes.normalRight);
				}
			}
			else
			{
				scriptObstaculosConjunto[indiceObstaculosConjunto].setTipeWall((int)TiposParedes.normalNeutralWall);
			}
			

			
			indiceObstaculosConjunto++;
			if(indiceObstaculosConjunto >= obstaculosConjunto.Length)
			{
				indiceObstaculosConjunto = 0;
			}
			
			return obstaculosConjunto[indiceAnterior];
		}
		
		else
			return obstaculos[0];
	}
	
	/// <summary>
	/// Sets the wall type from a color name instead of by chance, using the plain ring and cursor
	/// shared with tipo 0. A name that matches none of the five leaves the wall's previous type in
	/// place, but the object is still moved, given speed and the cursor advanced.
	/// </summary>
	public GameObject instanciaObstaculos(Vector3 pos, string cor, float velocidadeX, float velocidadeY)
	{
		int indiceAnterior = indice;
		
		obstaculos[indice].transform.position = pos;
		obstaculos[indice].rigidbody.velocity = new Vector3(-velocidadeX, 0 ,0);
		
		if(cor.Equals("Branca"))
		{
			scriptObstaculos[indice].setTipeWall((int)TiposParedes.normalNeutralWall);
		}
		else if(cor.Equals("Vermelho"))
		{
			scriptObstaculos[indice].setTipeWall((int)TiposParedes.normalRight);
		}
		else if(cor.Equals("Azul"))
		{
			scriptObstaculos[indice].setTipeWall((int)TiposParedes.normalLeft);
		}
		else if(cor.Equals("Amarela"))
		{
			if(Random.Range(0, 1f) >= 0.5f)
			{
				scriptObstaculos[indice].setTipeWall((int)TiposParedes.extraCoinLeft );
			}
			else
			{
				scriptObstaculos[indice].setTipeWall((int)TiposParedes.extraCoinRight );
			}
		}
		else if(cor.Equals("Preto"))
		{
			scriptObstaculos[indice].setTipeWall((int)TiposParedes.doubts);
		}
			
		indice++;
		if(indice >= obstaculos.Length)
		{
			indice = 0;
		}
			
		return obstaculos[indiceAnterior];
	}

	//Explode as paredes na batida
	public IEnumerator instanciaParedeExp(Vector3 pos, Material mat, Color cor, bool flameBlue, bool flameRed)
	{
		// Keeps this call's slot so the final deactivation hits the same dust object after the
		// shared cursor has moved on.
		int i = indiceParedeExp;
		// Every child block of the explosion piece takes the hit wall's material.
		foreach(Transform bloco in paredeExp[indiceParedeExp].transform)
		{
			bloco.renderer.material = mat;
		}
		
		paredePoeira[indiceParedeExp].SetActive(true);
		paredePoeira[indiceParedeExp].transform.position = pos;
		paredePoeira[indiceParedeExp].transform.rotation = Quaternion.identity;
		paredePoeira[indiceParedeExp].renderer.material.color = cor;
		
		paredePoeiraPedrinha[indiceParedeExp].renderer.material.color = cor;
		// The flame is repositioned when either bonus flag is set, but its start color changes
		// only when the flag matches the hit color.
		if(flameBlue)
		{
			paredeFlame[indiceParedeExp].transform.position = pos;
			paredeFlame[indiceParedeExp].transform.rotation = Quaternion.identity;
			if(cor == Color.blue)
			{
				paredeFlame[indiceParedeExp].particleSystem.startColor = new Color(0, 51f/255f, 255f/255f, 255/255);
			}
		}
		else if(flameRed)
		{
			paredeFlame[indiceParedeExp].transform.position = pos;
			paredeFlame[indiceParedeExp].transform.rotation = Quaternion.identity;
			if(cor == Color.red)
			{
				paredeFlame[indiceParedeExp].particleSystem.startColor = new Color(255f/255f, 0, 0.086f, 255/255);
			}
		}
		ParticleEmitter  faisca = null;
		// Each child with a particle system is tinted with cor and gets a stone texture by color
		// (red 0, blue 1, yellow 2, green 3, white 4), so texturasPedras needs five entries. Any
		// other color, such as black, keeps the texture the particle material already has.
		foreach(Transform bloco in paredePoeira[indiceParedeExp].transform)
		{
			if(bloco.particleSystem != null)
			{
				bloco.particleSystem.renderer.material.color = cor;
				if(cor == Color.red)
				{
					bloco.particleSystem.renderer.material.mainTexture = texturasPedras[0];
				}
				else if(cor == Color.blue)
				{
					bloco.particleSystem.renderer.material.mainTexture = texturasPedras[1];
				}
				else if(cor == Color.yellow)
				{
					bloco.particleSystem.renderer.material.mainTexture = texturasPedras[2];
				}
				else if(cor == Color.green)
				{
					bloco.particleSystem.renderer.material.mainTexture = texturasPedras[3];
				}
				else if(cor == Color.white)
				{
					bloco.particleSystem.renderer.material.mainTexture = texturasPedras[4];
				}
				bloco.particleSystem.renderer.material.SetColor("_RimColor", mat.GetColor("_RimColor"));
			}
			
			// The emit calls below need a child named Faisca under each dust object.
			if(bloco.name == "Faisca")
			{
				faisca = bloco.gameObject.particleEmitter;
			}
		}
		faisca.emit = true;
		paredePoeira[indiceParedeExp].particleEmitter.emit = true;
		paredePoeiraPedrinha[indiceParedeExp].particleEmitter.emit = true;
		
		// The flame plays only when the bonus flag and the wall color agree, e.g. flameRed with a
		// red wall.
		if(flameRed && cor == Color.red)
		{
			paredeFlame[indiceParedeExp].particleSystem.Play();
		}
		else if(flameBlue && cor == Color.blue)
		{
			paredeFlame[indiceParedeExp].particleSystem.Play();
		}
		
		// The explosion piece is placed at the hit point, turned 180 degrees about Y, and its
		// default animation is played.
		paredeExp[indiceParedeExp].transform.position = pos;
		paredeExp[indiceParedeExp].transform.rotation = Quaternion.Euler(0,180,0);
		paredeExp[indiceParedeExp].animation.Play();


		int indiceAnterior = indiceParedeExp;
		indiceParedeExp++;
		if(indiceParedeExp >= paredeExp.Length)
		{
			indiceParedeExp = 0;
		}

		// After 1.178 s the flame, sparks and dust stop emitting, even if the flame never played.
		// One second later the dust object is deactivated.
		yield return new WaitForSeconds (1.178f);
	    paredeFlame[indiceAnterior].particleSystem.Stop();
		
		faisca.emit = false;
		paredePoeira[indiceAnterior].particleEmitter.emit = false;
		paredePoeiraPedrinha[indiceAnterior].particleEmitter.emit = false;

		yield return new WaitForSeconds(1);
		paredePoeira[i].SetActive(false);
		
	}

	/// <summary>
	/// Needs the same Faisca child in every dust object. Cursors are left as they are, and
	/// paredeExp and paredeFlame objects are not touched.
	/// </summary>
	public void ResetToDefault()
	{
		for(int i = 0; i < paredePoeira.Length; i++)
		{
			ParticleEmitter  faisca = null;
			foreach(Transform bloco in paredePoeira[i].transform)
			{
				if(bloco.name == "Faisca")
				{
					faisca = bloco.gameObject.particleEmitter;
				}
			}
			faisca.emit = false;
			paredePoeira[i].particleEmitter.emit = false;
			paredePoeiraPedrinha[i].particleEmitter.emit = false;
			paredePoeira[i].SetActive(false);
		}
	}
}
