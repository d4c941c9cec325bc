using UnityEngine;

[System.Serializable]
public class faceCamera : MonoBehaviour {

    /**
	 * Faz com que o objeto fique de frente para a camera.
	 */
	public void LateUpdate() {
        // Looking at a point behind along the camera's forward makes the object match the camera's
        // rotation instead of turning towards the camera's position.
        transform.LookAt(transform.position + Camera.main.transform.rotation * Vector3.back, Camera.main.transform.rotation * Vector3.up);
	}
}
