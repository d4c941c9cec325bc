/*
 * Bobs the object vertically each physics step and tracks a vida counter. tomarDano removes one
 * point and, if any remain, plays particles, a sound and a recoil shake. morreu reports zero or
 * less, and renovaVida sets a clamped 1 to 3 with a matching texture.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Drone : MonoBehaviour
{
    public int vida = 1;
    private float pos = 5.0f;
    private float countPos;
    private int fator = 1;
    private ControladorSons controladorSons;
    public ParticleSystem tomouDano;
    public Texture2D[] texturas;
    public void Awake()
    {
        controladorSons = GameObject.Find("ControladorSons").GetComponent("ControladorSons") as ControladorSons;
    }
    public IEnumerator tomarDano()
    {
        vida--;
        if (vida > 0)
        {
            tomouDano.Play();
            StartCoroutine(controladorSons.playSound(34));
            StartCoroutine(controladorSons.playSound(34));
            // Recoil jumps 1 unit in x, then steps back 0.2 on each of the next five fixed
            // updates, netting zero displacement.
            transform.position = new Vector3(transform.position.x + 1, transform.position.y, transform.position.z);
            yield return new WaitForFixedUpdate();
            transform.position = new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z);
            yield return new WaitForFixedUpdate();
            transform.position = new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z);
            yield return new WaitForFixedUpdate();
            transform.position = new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z);
            yield return new WaitForFixedUpdate();
            transform.position = new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z);
            yield return new WaitForFixedUpdate();
            transform.position = new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z);
        }
    }

    public void FixedUpdate()
    {
        // countPos ramps between 0 and 0.5 and flips fator at each end, so y moves 0.005 per step
        // upward, then downward, for about half a second each way.
        if (countPos > 0.5f)
        {
            countPos = 0.5f;
            fator = -1;
        }
        else if (countPos < 0)
        {
            countPos = 0;
            fator = 1;
        }
        countPos += Time.deltaTime * fator;
        transform.position = new Vector3(transform.position.x, transform.position.y + 0.005f * fator, transform.position.z);
    }

    public void renovaVida(int vida)
    {
        // Clamped to 1..3, so texturas needs at least three entries; renovaVida(5) uses
        // texturas[2] and sets vida to 3.
        if(vida <= 0) vida = 1;
        if(vida > 3) vida = 3;

        this.renderer.material.mainTexture = texturas[vida-1];
        this.vida = vida;
    }

    public bool morreu()
    {
        return vida <= 0;
    }
}
