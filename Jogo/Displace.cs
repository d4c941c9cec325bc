/*
 * Switches the global shader keywords WATER_VERTEX_DISPLACEMENT_ON and OFF to follow whether this
 * component is enabled, in play mode and in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(WaterBase))]
public class Displace : MonoBehaviour
{
	public void Awake ()
	{
		if (enabled)
			OnEnable ();
		else
			OnDisable ();
	}

	public void OnEnable ()
	{
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
	}

	public void OnDisable ()
	{
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
	}
}
