/*
 * Local Euler angles equal speed times game time, so rotation is steady.
 */
using UnityEngine;

[System.Serializable]
public class SimpleRotate : MonoBehaviour
{
	public Vector3 speed = new Vector3(20,15,5);
	public void Update ()
	{
		transform.localEulerAngles = speed*Time.time;
	}
}
