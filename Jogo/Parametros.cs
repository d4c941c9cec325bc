using UnityEngine;

public class Parametros : MonoBehaviour {

	public int fase;
	public int checkpoint;
	
	//Controle de dificuldade
	public int dificuldade;
	
	//Controle de Game Mode
	public int isSurvival;
	
	/// <summary>
	/// Resets stage and checkpoint only; difficulty and mode are kept.
	/// </summary>
	public virtual void ResetToDefault()
    {
        fase = 0;
        checkpoint = 0;
    }
}
