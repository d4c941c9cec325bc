using UnityEngine;
using System.Collections;

[System.Serializable]
public class ControladorCartaz : MonoBehaviour {

    private Parametros parametros;
    private float count;
    private float limite = 10f;

    private Texture2D tex1Original;
    private Texture2D tex2Original;

    public Material materialCartaz1;
    public Material materialCartaz2;
    public Texture2D tex1;
    public Texture2D tex2;

    // Use this for initialization
    public void Start () {
        parametros = GameObject.Find("ControladorParametros").GetComponent("Parametros") as Parametros;
        // Material assets keep runtime changes in the editor, so the original textures are saved
        // here and put back on quit.
        tex1Original = materialCartaz1.mainTexture as Texture2D;
        tex2Original = materialCartaz2.mainTexture as Texture2D;
    }

    /**
	 * Ao sair da aplicação as texturas originais dos cartazes sao restauradas.
	 */
    public void OnApplicationQuit()
    {
        materialCartaz1.mainTexture = tex1Original;
        materialCartaz2.mainTexture = tex2Original;
    }

    /**
	 * Depois de um tempo aleatorio troca a textura de um dos cartazes e agenda a volta da textura original.
	 */
    public void FixedUpdate()
    {
        // The first swap waits for count to reach 10; after that each gap is drawn from 4 to 30
        // seconds. Swaps only happen while fase is 1, 2 or 3.
        if (count >= limite && parametros.fase > 0 && parametros.fase <= 3)
        {
            if (Random.value < 0.5f)
            {
                materialCartaz1.mainTexture = tex1;
                // Each swap starts its own restore coroutine, so overlapping swaps can restore a
                // billboard while a later swap is still pending.
                StartCoroutine(voltaCartaz(0));
            }
            else
            {
                materialCartaz2.mainTexture = tex2;
                StartCoroutine(voltaCartaz(1));
            }
            count = 0;
            limite = Random.Range(4f, 30f);
        }
        count += Time.deltaTime;
    }

    /**
	 * Espera um tempo aleatorio e devolve ao cartaz indicado a sua textura original.
	 */
    public IEnumerator voltaCartaz(int indice)
    {
        // The restore delay of 0.2 to 25 seconds is independent of the next swap gap, so both
        // billboards can show swapped images at once.
        yield return new WaitForSeconds(Random.Range(0.2f, 25f));
        if (indice == 0)
            materialCartaz1.mainTexture = tex1Original;
        else
            materialCartaz2.mainTexture = tex2Original;
    }
}
