using UnityEngine;

[System.Serializable]
public class ShadowCaster : MonoBehaviour {

    public GameObject characterShadowEmisser;
    ControladorAcoes controladorAcoes;
    bool entrou;

    // Use this for initialization
    public void Start () {
        controladorAcoes = GameObject.FindGameObjectWithTag("HeroController").GetComponent("ControladorAcoes") as ControladorAcoes;
    }

    /**
	 * Caso o heroi entre no trigger a projeção de luz eh ativada e a variavel entrou eh ativada.
	 */
    public void OnTriggerEnter(Collider objeto)
    {
        // Ignored while the hero is dead, so a dead hero neither turns on the projector nor marks
        // entrou.
        if (objeto.tag.Equals("Hero") && !controladorAcoes.estaMorto)
        {
            entrou = true;
            characterShadowEmisser.SetActive(true);
        }
    }

    /**
	 * Caso o heroi saia do trigger uma projeção de luz eh desativada.
	 */
    public void OnTriggerExit(Collider objeto)
    {
        // If the hero dies while inside, the exit is ignored and the projector stays on.
        if (objeto.tag.Equals("Hero") && !controladorAcoes.estaMorto)
            characterShadowEmisser.SetActive(false);
    }

    /*
	 * Retorna valor da variavel entrou, que diz se o heroi ja entrou alguma vez no objeto.
	 */
    public bool getEntrou()
    {
        // entrou is never reset, so it reports whether the hero has ever entered.
        return entrou;
    }

}
