/*
 * Moves the object back and forth along the local axis named by moveEixo, reversing direction
 * every few physics steps. Any other moveEixo value stops the motion, but the counter still
 * cycles.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatBlock : MonoBehaviour
{
    private int counter;
    public float controle;
    public int parada;
    public string moveEixo;

    public FloatBlock()
    {
        this.controle = 1;
        this.parada = 5;
        this.moveEixo = "y";
    }

    public virtual void FixedUpdate()
    {
        if (this.moveEixo.Equals("y"))
        {
            // The speed is controle*5 units per second, and inside FixedUpdate deltaTime is the
            // fixed step.
            this.transform.Translate(new Vector3(0f, this.controle, 0f)*Time.deltaTime*5f);
        }
        else if (this.moveEixo.Equals("x"))
        {
            this.transform.Translate(new Vector3(this.controle, 0f, 0f)*Time.deltaTime*5f);
        }
        else if (this.moveEixo.Equals("z"))
        {
            this.transform.Translate(new Vector3(0f, 0f, this.controle)*Time.deltaTime*5f);
        }

        // With parada 5, the first run lasts six steps and later runs five, because counter
        // restarts at 0 and is incremented right after the flip.
        if (this.counter >= this.parada)
        {
            this.counter = 0;
            this.controle = -this.controle;
        }

        this.counter++;
    }
}
