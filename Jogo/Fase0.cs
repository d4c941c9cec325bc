/*
 * Loads the scene at build index 1 as soon as it starts.
 */
using UnityEngine;

public class Fase0 : MonoBehaviour {

	public Fase0() {}


    public virtual void Start()
    {
        Application.LoadLevel(1);
    }
}
