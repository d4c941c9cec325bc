using UnityEngine;

[System.Serializable]
public class MoveObjectConstant : MonoBehaviour {

    private float posIni;
    public float vel;
    public float minPos = 16;

    private ControladorDisparaObstaculos controladorDisparaObjetos;
    private ControladorMudancaMenus controladorMudancaMenus;

    private bool mudarCenario = false;

    private bool voltouCenario = false;
    private bool voltouCartaz = false;

    public float multiplicadorDistancia;

    public bool trocarParede;

    public void Awake() {
        // posIni is the x the object jumps back to when it loops, and setPosIni can change it.
        posIni = transform.position.x;

        controladorMudancaMenus = GameObject.Find("ControladorMenu").GetComponent("ControladorMudancaMenus") as ControladorMudancaMenus;
        controladorDisparaObjetos = GameObject.Find("ControladorDisparaObjetos").GetComponent("ControladorDisparaObstaculos") as ControladorDisparaObstaculos;
    }

    /**
	 * Garante uma tranlação continua do objeto no cenario até o mesmo estar fora da visão da camera, nesse caso o objeto eh volta para posição inicial.
	 */ 
    public void FixedUpdate() {

        //Movimento constnate
        if (vel != 0 && !controladorMudancaMenus.shopOn)
        {
            transform.position = new Vector3(transform.position.x + Time.deltaTime * vel, transform.position.y, transform.position.z);

            // Objects with trocarParede never loop. They keep moving until x reaches -80 and are
            // then deactivated.
            if (transform.position.x <= minPos && !trocarParede)
            {
                transform.position = new Vector3(posIni, transform.position.y, transform.position.z);
                // voltouCenario is only set when mudarCenario is on. voltouCartaz is set on every
                // loop, and other code clears both flags through the setters.
                if (mudarCenario)
                    voltouCenario = true;

                voltouCartaz = true;
            }
            else if (transform.position.x <= -80)
            {
                gameObject.SetActive(false);
            }
        }
    }
    public void setMudarCenario(bool mudar)
    {
        mudarCenario = mudar;
    }

    /**
	 * Define que o cenario a acompanhar o obstaculo na sua volta voltou para sua posição inicial.
	 */
    public void setVoltouCenario(bool voltou)
    {
        voltouCenario = voltou;
    }

    /**
	 * Retorna a variavel que define se o obstaculo acompanhou a volta do cenario para sua posição inicial.
	 */
    public bool getVoltouCenario()
    {
        return voltouCenario;
    }

    /**
	 * Define se o cartaz se moveu com o cenario.
	 */
    public void SetVoltouCartaz(bool voltou)
    {
        voltouCartaz = voltou;
    }

    /**
	 * Retorna a variavel que diz se os cartazes estao na mesma posição do cenario.
	 */
    public bool getVoltouCartaz()
    {
        return voltouCartaz;
    }

    /**
	 * Reseta velocidade de movimento do objeto para a velocidade definida pelo controlador, caso a valocidade variavel nao tenha sido setada entra nesse ponto.
	 */
    public void resetVelocidade()
    {
        // The controller speed is negated so the object moves towards negative x. For example,
        // speed 10 with multiplier 0.5 gives vel -5.
        vel = -controladorDisparaObjetos.getVelocidade() * multiplicadorDistancia;
    }

    /**
	 * Define a velocidade do objeto.
	 */
    public void setVelocidade(float velocidade)
    {
        // Unlike resetVelocidade, this does not negate the value, so the caller supplies the sign.
        vel = velocidade * multiplicadorDistancia;
    }

    /**
	 * Define a velocidade do objeto sem o multiplicador.
	 */
    public void setVelocidadeFull(float velocidade)
    {
        vel = velocidade;
    }

    /**
	 * Retorna a posição inicial do objeto.
	 */
    public float getPosIni()
    {
        return posIni;
    }

    /**
	 * Define a posição inicial do objeto.
	 */
    public void setPosIni(float pos)
    {
        posIni = pos;
    }
}
