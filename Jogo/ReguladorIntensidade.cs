using UnityEngine;

[System.Serializable]
public class ReguladorIntensidade : MonoBehaviour {

    Transform hero;
    public Material materialLuz;

    float alpha;
    bool saiu;
	
    // Use this for initialization
    public void Start () {

        GameObject player = null;

        player = GameObject.FindGameObjectWithTag("HeroController");
        hero = player.transform;
        // The tint starts at half alpha, and 0.5 is the ceiling that Update restores towards.
        materialLuz.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));

        alpha = 0.5f;

	}

    /**
	 * Quando um objeto fique dentro do trigger a intensidade da textura vai sendo diminuida.
	 */ 
    public void OnTriggerStay(Collider objeto)
    {
        if(objeto.tag.Equals("Hero"))
        {
            // Alpha drops by about one unit per second while the hero stays inside, and stops once
            // it falls below 0.1.
            if (alpha >= 0.1f)
            {
                alpha -= Time.deltaTime;
                materialLuz.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, alpha));
            }
            // Clearing saiu on every stay frame keeps Update from raising alpha while the hero is
            // still inside.
            saiu = false;
        }
    }

    /**
	 * Quando um objeto saia do trigger a variavel saiu fica true permitindo que o programa entre no update de modo continuo.
	 */ 
    public void OnTriggerExit(Collider objeto)
    {
        if (objeto.tag.Equals("Hero"))
            saiu = true;
    }


    /**
	 * Quando a variavel saiu esta true e a intensidade da textura for menor que 0.5 esta sera aumentada para voltar a sua intensidade original.
	 */
    public void Update()
    {
        // The check is <= 0.5, so alpha can overshoot slightly above 0.5 by one frame's deltaTime.
        if (saiu && alpha <= 0.5f)
        {
            alpha += Time.deltaTime;
            materialLuz.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, alpha));
        }
    }
	
}
