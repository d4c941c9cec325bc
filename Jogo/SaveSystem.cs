/*
 * Holds the player's lasting data (coins, power-up counts and levels, the sound and music
 * switches, the selected hero and mode, unlocks, records and completion flags) on an object kept
 * across scene loads. Awake copies each stored PlayerPrefs value into its field and leaves the
 * default when the key is missing. saveGame writes all of those fields back and flushes.
 * saveProgress stores the last stage and checkpoint per difficulty, plus coins and power-up
 * counts. A separate counter of games played stops at 16.
 */
using UnityEngine;

public class SaveSystem : MonoBehaviour {

	/// <summary>
	/// Sound and music default to on, so a fresh install with no saved switches starts with both
	/// enabled.
	/// </summary>
	public SaveSystem() {
		soundOn = true;
		musicOn = true;
	}
	
	public int moedas;
	public int moedasBlue;
	
	//POWER UPS
	public int quantidadeGaruda;
	public int quantidadeLife;
	public int quantidadeZapdos;
	public int quantidadeDoublePoints;
	
	//LEVEL POWER UP
	public int levelGaruda;
	public int levelLife;
	public int levelZapdos;
	public int levelDoublePoints;
	
	//OPTIONS
	public bool soundOn;
	public bool musicOn;
	
	public int heroiSelected;
	public int modoSelected;
	
	//HEROIS LIBERADOS
	public int hayateLiberado;
	public int monkLiberado;
	public int kamiLiberado;
	
	//HIGH SCORES
	public int highScoreTomoe;
	public int highScoreHayate;
		
	//ZEROU
	public int zerouTomoe;
	public int zerouHayate;			
	
	public virtual void Awake()
    {
        // ControladorSons looks this object up by name, and it survives scene loads so those
        // lookups keep finding the same values.
        DontDestroyOnLoad(transform.gameObject);
		
		if(PlayerPrefs.HasKey("moedas")) {
			moedas = PlayerPrefs.GetInt("moedas");
		}
		
		if(PlayerPrefs.HasKey("moedasBlue")) {
			moedasBlue = PlayerPrefs.GetInt("moedasBlue");
		}

        // saveGame stores the switches as 1 or 0, and any nonzero value reads back as on.
        if (PlayerPrefs.HasKey("soundOn"))
        {
            soundOn = PlayerPrefs.GetInt("soundOn") == 0 ? false : true;
        }

        if (PlayerPrefs.HasKey("musicOn"))
        {
            musicOn = PlayerPrefs.GetInt("musicOn") == 0 ? false : true;
        }
		
		if(PlayerPrefs.HasKey("quantidadeGaruda")) {
			quantidadeGaruda = PlayerPrefs.GetInt("quantidadeGaruda");
		}
		
		if(PlayerPrefs.HasKey("quantidadeLife")) {
			quantidadeLife = PlayerPrefs.GetInt("quantidadeLife");
		}
		
		if(PlayerPrefs.HasKey("quantidadeZapdos")) {
			quantidadeZapdos = PlayerPrefs.GetInt("quantidadeZapdos");
		}
		
		if(PlayerPrefs.HasKey("quantidadeDoublePoints")) {
			quantidadeDoublePoints = PlayerPrefs.GetInt("quantidadeDoublePoints");
		}
		
		if(PlayerPrefs.HasKey("levelGaruda")) {
			levelGaruda = PlayerPrefs.GetInt("levelGaruda");
		}
		
		if(PlayerPrefs.HasKey("levelLife")) {
			levelLife = PlayerPrefs.GetInt("levelLife");
		}
		
		if(PlayerPrefs.HasKey("levelZapdos")) {
			levelZapdos = PlayerPrefs.GetInt("levelZapdos");
		}
		
		if(PlayerPrefs.HasKey("levelDoublePoints")) {
			levelDoublePoints = PlayerPrefs.GetInt("levelDoublePoints");
		}
		
		if(PlayerPrefs.HasKey("heroiSelected")) {
			heroiSelected = PlayerPrefs.GetInt("heroiSelected");
		}
		
		if(PlayerPrefs.HasKey("modoSelected")) {
			modoSelected = PlayerPrefs.GetInt("modoSelected");
		}
	
		if(PlayerPrefs.HasKey("zerouTomoe")) {
			zerouTomoe = PlayerPrefs.GetInt("zerouTomoe");
		}
		
		if(PlayerPrefs.HasKey("zerouHayate")) {
			zerouHayate = PlayerPrefs.GetInt("zerouHayate");
		}
		
		if(PlayerPrefs.HasKey("highScoreTomoe")) {
			highScoreTomoe = PlayerPrefs.GetInt("highScoreTomoe");
		}
		
		if(PlayerPrefs.HasKey("highScoreHayate")) {
			highScoreHayate = PlayerPrefs.GetInt("highScoreHayate");
		}
		
		if(PlayerPrefs.HasKey("hayateLiberado")) {
			hayateLiberado = PlayerPrefs.GetInt("hayateLiberado");
		}
		
		if(PlayerPrefs.HasKey("monkLiberado")) {
			monkLiberado = PlayerPrefs.GetInt("monkLiberado");
		}
		
		if(PlayerPrefs.HasKey("kamiLiberado")) {
			kamiLiberado = PlayerPrefs.GetInt("kamiLiberado");
		}
    }
	
	public virtual void getPorcentagem(int modo) {
	}
	
	public virtual void resetProgress(int modo, int mundo) {
	}
	
	public virtual void saveProgress(int dificuldade, int fase, int checkpoint) {
		// The stage and checkpoint keys carry only the difficulty: difficulty 1 writes
		// ultimaFaseHero1. Levels, switches and selections are written only by saveGame, not here.
		PlayerPrefs.SetInt("ultimoCheckpointHero"+dificuldade, checkpoint);
		PlayerPrefs.SetInt("ultimaFaseHero"+dificuldade, fase);
		
		PlayerPrefs.SetInt("moedas", moedas);
		PlayerPrefs.SetInt("moedasBlue", moedasBlue);
		PlayerPrefs.SetInt("quantidadeGaruda", quantidadeGaruda);
		PlayerPrefs.SetInt("quantidadeLife", quantidadeLife);
		PlayerPrefs.SetInt("quantidadeZapdos", quantidadeZapdos);
		PlayerPrefs.SetInt("quantidadeDoublePoints", quantidadeDoublePoints);
		
		PlayerPrefs.Save();
	}
	
	public virtual void loadProgress(int dificuldade, int fase, int checkpoint) {
	}
	
	//Número de vezes que o usuário vez jogadas
	public virtual void somaQuantidadeJogada() {
		// The count goes up only while the stored value is at most 15, so 15 becomes 16 and 16
		// stays 16. A missing key starts it at 1. Nothing here calls Save.
		if(PlayerPrefs.HasKey("qtdeJogada") && PlayerPrefs.GetInt("qtdeJogada") <= 15) {
			int quantidade = PlayerPrefs.GetInt("qtdeJogada");
			PlayerPrefs.SetInt("qtdeJogada", ++quantidade);		
		} else if(!PlayerPrefs.HasKey("qtdeJogada")) {
			PlayerPrefs.SetInt("qtdeJogada", 1);
		}
	}
	
	/// <summary>
	/// Returns 0 when no game has been counted yet.
	/// </summary>
	public virtual int getQuantidadeJogada() {	
		if(!PlayerPrefs.HasKey("qtdeJogada")) {
			return 0;
		}
		return PlayerPrefs.GetInt("qtdeJogada");
	}
	
	/// <summary>
	/// Only hero 0 or 1 sets a completion flag, and the change stays in memory until saveGame
	/// writes it.
	/// </summary>
	public virtual void zerouStandard() {
		if (heroiSelected == 0) {
		    zerouTomoe = 1;
		}
		else 
		if (heroiSelected == 1) {
		    zerouHayate = 1;
		}
	}
	
	public virtual void saveGame() {
		PlayerPrefs.SetInt("moedas", moedas);
		PlayerPrefs.SetInt("moedasBlue", moedasBlue);
		PlayerPrefs.SetInt("quantidadeGaruda", quantidadeGaruda);
		PlayerPrefs.SetInt("quantidadeLife", quantidadeLife);
		PlayerPrefs.SetInt("quantidadeZapdos", quantidadeZapdos);
		PlayerPrefs.SetInt("quantidadeDoublePoints", quantidadeDoublePoints);
		PlayerPrefs.SetInt("levelGaruda", levelGaruda);
		PlayerPrefs.SetInt("levelLife", levelLife);
		PlayerPrefs.SetInt("levelZapdos", levelZapdos);
		PlayerPrefs.SetInt("levelDoublePoints", levelDoublePoints);
		PlayerPrefs.SetInt("musicOn", musicOn ? 1 : 0);
		PlayerPrefs.SetInt("soundOn", soundOn ? 1 : 0);
		PlayerPrefs.SetInt("heroiSelected", heroiSelected);
		PlayerPrefs.SetInt("modoSelected", modoSelected);
			
		PlayerPrefs.SetInt("zerouTomoe", zerouTomoe);
		PlayerPrefs.SetInt("zerouHayate", zerouHayate);
		PlayerPrefs.SetInt("highScoreTomoe", highScoreTomoe);
		PlayerPrefs.SetInt("highScoreHayate", highScoreHayate);
		PlayerPrefs.SetInt("hayateLiberado", hayateLiberado);
		PlayerPrefs.SetInt("monkLiberado", monkLiberado);
		PlayerPrefs.SetInt("kamiLiberado", kamiLiberado);
		
		// Save flushes to storage now instead of waiting for a normal quit.
		PlayerPrefs.Save();
	}
}
