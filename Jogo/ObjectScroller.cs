/*
 * Moves the object at a constant speed along x or y on each physics step, and snaps it back to its
 * starting coordinate once it passes minPos, giving an endless scroll.
 */
using UnityEngine;

[System.Serializable]
public class ObjectScroller : MonoBehaviour {

	private float posIni;
    public float vel;
    public float minPos = 16;
    public bool moveX = true;

	/// <summary>
	/// posIni is read only once, from the axis moveX selects, so moveX must be set before Awake.
	/// </summary>
	public void Awake() { 
        if(moveX)
		    posIni = transform.position.x;
        else
            posIni = transform.position.y;
	}

    /**
	 * Garante uma tranlação continua do objeto no cenario ate da posição minima, nesse caso o objeto eh volta para posição inicial.
	 */ 
	public void FixedUpdate() {

        if (vel != 0)
        {
            if (moveX)
            {
                transform.position = new Vector3(transform.position.x + Time.deltaTime * vel, transform.position.y, transform.position.z);
                // With posIni 40, minPos 16 and vel -10, the object reaches 16 after about 2.4 s
                // and jumps back to 40.
                if (transform.position.x <= minPos)
                    transform.position = new Vector3(posIni, transform.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + Time.deltaTime * vel, transform.position.z);
                // The y test is reversed (at or above minPos), so vertical scrolling expects a
                // positive vel.
                if (transform.position.y >= minPos)
                    transform.position = new Vector3(transform.position.x, posIni, transform.position.z);
            }
        }
	}
}
