/*
 * Pulses the alpha of a material's _TintColor on each physics step. Alpha moves by controle each
 * step, and its sign flips every parada steps, so with the constructor values it swings between
 * 0.5 and 5.5.
 */
using UnityEngine;

public class LuzVolumetrica : MonoBehaviour {

	public LuzVolumetrica() {
		controle = 1;
		parada = 5;
		alpha = 0.5f;
	}
	
	public int y;
	public float controle;
	public int parada;
	
	
	private float alpha;
	private Material material;
	private Color cor;
	
	public virtual void Start () {
		material = transform.renderer.material;
		cor = material.GetColor("_TintColor");
	}
	
	public virtual void FixedUpdate () {
		material.SetColor("_TintColor", new Color(cor.r, cor.g, cor.b, alpha));
		if(y >= parada) {
			y = 0;
			controle = -controle;
		} 
		alpha = alpha + controle;
		y++;
	}
}
