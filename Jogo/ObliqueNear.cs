/*
 * Before each cull, replaces the camera's near clip plane with a plane through plane.position
 * whose normal is world down, so geometry on one side of it is clipped.
 */
using UnityEngine;

[System.Serializable]
public class ObliqueNear : MonoBehaviour
{
	public Transform plane;

	public Matrix4x4 CalculateObliqueMatrix (Matrix4x4 projection, Vector4 clipPlane)
	{
	    Vector4 q;
	    q = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1.0f, 1.0f);
	    Vector4 c = clipPlane * (2.0f / (Vector4.Dot (clipPlane, q)));
		// third row = clip plane - fourth row
	    projection[2] = c.x - projection[3];
	    projection[6] = c.y - projection[7];
	    projection[10] = c.z - projection[11];
	    projection[14] = c.w - projection[15];
	    
	    return projection;
	}
	
	public void OnPreCull ()
	{
	    Matrix4x4 originalMatrix = camera.projectionMatrix;
	    Matrix4x4 viewSpace = camera.worldToCameraMatrix;
	    
	    Vector3 cpos = viewSpace.MultiplyPoint(plane.position);
	    Vector3 cnormal = viewSpace.MultiplyVector(-Vector3.up);
	    cnormal.Normalize();
	    
	    Vector4 clipPlane = cnormal;
	    clipPlane.w = -(Vector3.Dot (cnormal, cpos));
	
	    camera.projectionMatrix = CalculateObliqueMatrix (originalMatrix, clipPlane);
	}
}
