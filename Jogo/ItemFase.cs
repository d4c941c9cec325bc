using UnityEngine;

[System.Serializable]
public class ItemFase : MonoBehaviour {
	
	public Material phoenixMat;
	public Material impuMat;
	public Material garudaMat;
	public Material goldenBirdMat;
	
	public int tipo;
	
	private Camera mainCam;
	// Use this for initialization
	void Start () 
	{
		mainCam = Camera.main;
	}
	
	/// <summary>
	/// tipo 0 to 3 picks phoenix, impu, garuda or golden-bird material; other values keep the
	/// current material.
	/// </summary>
	public virtual void setTipo(int tipo)
	{
		this.tipo = tipo;
		
		if(tipo == 0)
		{
			this.gameObject.renderer.material = phoenixMat;
		}
		else if(tipo == 1)
		{
			this.gameObject.renderer.material = impuMat;
		}
		else if(tipo == 2)
		{
			this.gameObject.renderer.material = garudaMat;
		}
		else if(tipo == 3)
		{
			this.gameObject.renderer.material = goldenBirdMat;
		}
	}
	
	//Lança o item
	public virtual void lancarItem(float velocidade)
	{
		//Verifica se o item já saiu da posição q está ou se a posição dele ta a -700m do player a seguir posiciona o item na posição onde vai ser lançado
		if(this.gameObject.transform.position.x >= -700 && this.gameObject.transform.position.x < 10)
			return;
		
		float posicao = Random.Range(0f, 1f);
		
		// Integer Random.Range excludes its upper bound, so this gives 0 to 3, matching the four
		// materials.
		setTipo(Mathf.RoundToInt(Random.Range(0,4)));
		
		// Four equal-chance launch heights; higher starts get downward drift, lower ones upward,
		// keeping items near the play band.
		if(posicao < 0.25f)
		{
			this.gameObject.transform.position = new Vector3(10, 2.2f, -5.5f);
			// Items move 1.45 times faster than the given speed, so they overtake the walls.
			this.gameObject.rigidbody.velocity = new Vector3(-velocidade*1.45f, Random.Range(-0.2f, 0)*velocidade, 0);
		}
		else if(posicao < 0.5f)
		{
			this.gameObject.transform.position = new Vector3(10, 1.7f, -5.5f);
			this.gameObject.rigidbody.velocity = new Vector3(-velocidade*1.45f, Random.Range(-0.1f, 0)*velocidade, 0);
		}
		else if(posicao < 0.75f)
		{
			this.gameObject.transform.position = new Vector3(10, 0.7f, -5.5f);
			this.gameObject.rigidbody.velocity = new Vector3(-velocidade*1.45f, Random.Range(-0.05f, 0.15f)*velocidade, 0);
		}
		else
		{
			this.gameObject.transform.position = new Vector3(10, 0f, -5.5f);
			this.gameObject.rigidbody.velocity = new Vector3(-velocidade*1.45f, Random.Range(0f, 0.2f)*velocidade, 0);
		}
	}
}
