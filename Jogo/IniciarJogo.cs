/*
 * Keeps the screen awake, waits five seconds, shows the loading object, then loads the "Game"
 * scene asynchronously.
 */
using UnityEngine;

public class IniciarJogo : MonoBehaviour {
	
	public GameObject loading;

    public virtual void OnEnable()
    {
        Screen.sleepTimeout = -1;
    }

    public virtual System.Collections.IEnumerator Start()
    {
        Screen.sleepTimeout = -1;
        yield return new WaitForSeconds(5);
        iniciaLoading();
        AsyncOperation @async = Application.LoadLevelAsync("Game");
        yield return @async;
    }
	
	private void iniciaLoading() {
		loading.SetActive(true);	
	}
}
