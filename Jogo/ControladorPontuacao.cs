/*
 * Keeps the current run's score inputs (walls broken, distance, and the no-doubts and perfect
 * flags) on an object that survives scene loads, and turns them into a high score per mode and
 * difficulty. Mode and difficulty come from the Parametros component found in Awake, so Awake must
 * run before any save or load. saveScoreProgress, loadScoreProgress and resetScoreProgress handle
 * a mid-run snapshot under keys built from difficulty and mode. saveScore records the best score
 * and then clears that snapshot.
 */
using UnityEngine;

public class ControladorPontuacao : MonoBehaviour {

	public int paredesQuebradas;
	public float distancia;
	public bool  noDoubts;
	public bool  perfect;
	public int pontparedesQuebradas;
	public int pontnoDoubts;
	public int pontperfect;
	public int pontdistancia;
	
	//HighScores
	public int highScoreStoryHero0;
	public int highScoreStoryHero1;
	public int highScoreStoryHero2;
	public int highScoreStoryHero3;
	public int highScoreSurvivalHero0;
	public int highScoreSurvivalHero1;
	public int highScoreSurvivalHero2;
	public int highScoreSurvivalHero3;
	
	private Parametros parametros;

	public virtual void Awake()
	{
		// The counts carry from one scene to the next until zerarTudo is called.
		DontDestroyOnLoad(transform.gameObject);
		
		parametros = GameObject.Find("ControladorParametros").GetComponent("Parametros") as Parametros;
	}
	
	public virtual void zerarTudo() {
		paredesQuebradas = 0;
		distancia = 0;
		noDoubts = false;
		perfect = false;
	}
	
	public virtual void saveScore() {
		// Each broken wall is worth 50 points, so 12 walls give 600.
		pontparedesQuebradas = paredesQuebradas * 50;
		// The bonus fields are set for each run, so a bonus from an earlier run never stays in a
		// later total.
		pontnoDoubts = noDoubts ? 1000 : 0;

		if (parametros.isSurvival == 0)
        {
		    // Only story mode counts the perfect bonus: 12 walls with no-doubts and perfect total
		    // 600 + 1000 + 5000 = 6600.
		    pontperfect = perfect ? 5000 : 0;
		    // A difficulty outside 0 to 3 stores no record, but the snapshot is still cleared
		    // below.
		    if(parametros.dificuldade == 0) {	
			    int pontuacao = pontparedesQuebradas + pontnoDoubts + pontperfect;	
			    // A score is stored when this difficulty has no record yet or when it beats the
			    // stored one. A tie keeps the old record, and the matching highScore field is then
			    // left unchanged.
			    if(!PlayerPrefs.HasKey("pontuacaoEasyStory") || (PlayerPrefs.HasKey("pontuacaoEasyStory") && pontuacao > PlayerPrefs.GetInt("pontuacaoEasyStory"))) {
				    PlayerPrefs.SetInt("pontuacaoEasyStory", pontuacao);
				    highScoreStoryHero0 = pontuacao;
			    }		
		    } else if(parametros.dificuldade == 1) {
			    int pontuacao = pontparedesQuebradas + pontnoDoubts + pontperfect;	
			    if(!PlayerPrefs.HasKey("pontuacaoMediumStory") || (PlayerPrefs.HasKey("pontuacaoMediumStory") && pontuacao > PlayerPrefs.GetInt("pontuacaoMediumStory"))) {
				    PlayerPrefs.SetInt("pontuacaoMediumStory", pontuacao);
				    highScoreStoryHero1 = pontuacao;
			    }		
		    } else if(parametros.dificuldade == 2) {
			    int pontuacao = pontparedesQuebradas + pontnoDoubts + pontperfect;	
			    if(!PlayerPrefs.HasKey("pontuacaoHardStory") || (PlayerPrefs.HasKey("pontuacaoHardStory") && pontuacao > PlayerPrefs.GetInt("pontuacaoHardStory"))) {
				    PlayerPrefs.SetInt("pontuacaoHardStory", pontuacao);
				    highScoreStoryHero2 = pontuacao;
			    }		
		    } else if(parametros.dificuldade == 3) {
			    int pontuacao = pontparedesQuebradas + pontnoDoubts + pontperfect;	
			    if(!PlayerPrefs.HasKey("pontuacaoInsaneStory") || (PlayerPrefs.HasKey("pontuacaoInsaneStory") && pontuacao > PlayerPrefs.GetInt("pontuacaoInsaneStory"))) {
				    PlayerPrefs.SetInt("pontuacaoInsaneStory", pontuacao);
				    highScoreStoryHero3 = pontuacao;
			    }		
		    }	
		} else {
            
            // Survival adds 10 points a metre; 12 walls, no-doubts and 340.7 m give
            // 600 + 1000 + 3407 = 5007.
            pontdistancia = (int)(distancia*10);
            if (parametros.dificuldade == 0)
            {
                // The metres' points have already dropped their fraction.
                int pontuacao = pontparedesQuebradas + pontnoDoubts + pontdistancia;
                if (!PlayerPrefs.HasKey("pontuacaoEasySurvival") || (PlayerPrefs.HasKey("pontuacaoEasySurvival") && pontuacao > PlayerPrefs.GetInt("pontuacaoEasySurvival")))
                {
                    PlayerPrefs.SetInt("pontuacaoEasySurvival", pontuacao);
                    highScoreSurvivalHero0 = pontuacao;
                }
            }
            else if (parametros.dificuldade == 1)
            {
                int pontuacao = pontparedesQuebradas + pontnoDoubts + pontdistancia;
                if (!PlayerPrefs.HasKey("pontuacaoMediumSurvival") || (PlayerPrefs.HasKey("pontuacaoMediumSurvival") && pontuacao > PlayerPrefs.GetInt("pontuacaoMediumSurvival")))
                {
                    PlayerPrefs.SetInt("pontuacaoMediumSurvival", pontuacao);
                    highScoreSurvivalHero1 = pontuacao;
                }
            }
            else if (parametros.dificuldade == 2)
            {
                int pontuacao = pontparedesQuebradas + pontnoDoubts + pontdistancia;
                if (!PlayerPrefs.HasKey("pontuacaoHardSurvival") || (PlayerPrefs.HasKey("pontuacaoHardSurvival") && pontuacao > PlayerPrefs.GetInt("pontuacaoHardSurvival")))
                {
                    PlayerPrefs.SetInt("pontuacaoHardSurvival", pontuacao);
                    highScoreSurvivalHero2 = pontuacao;
                }
            }
            else if (parametros.dificuldade == 3)
            {
                int pontuacao = pontparedesQuebradas + pontnoDoubts + pontdistancia;
                if (!PlayerPrefs.HasKey("pontuacaoInsaneSurvival") || (PlayerPrefs.HasKey("pontuacaoInsaneSurvival") && pontuacao > PlayerPrefs.GetInt("pontuacaoInsaneSurvival")))
                {
                    PlayerPrefs.SetInt("pontuacaoInsaneSurvival", pontuacao);
                    highScoreSurvivalHero3 = pontuacao;
                }
            }
		}
		// The snapshot for this mode and difficulty is deleted once the final score is handled, so
		// a later loadScoreProgress reads zeros.
		resetScoreProgress();
		PlayerPrefs.Save();
	}
	
	//Guarda o progresso no arquivo, sendo o modo e a dificuldade como chave
	public virtual void saveScoreProgress() {
		// Each key joins the name, the difficulty and the mode flag as digits: difficulty 2 in
		// survival gives "paredesQuebradas21".
		PlayerPrefs.SetInt("paredesQuebradas"+parametros.dificuldade+parametros.isSurvival, paredesQuebradas);
		PlayerPrefs.SetInt("noDoubts"+parametros.dificuldade+parametros.isSurvival, noDoubts ? 1 : 0);	
		// Survival stores the distance cut to whole metres, under a key holding only the
		// difficulty. Story stores the perfect flag instead.
		if(parametros.isSurvival == 1)
			PlayerPrefs.SetInt("distancia"+parametros.dificuldade, (int)distancia);
		else
			PlayerPrefs.SetInt("perfect"+parametros.dificuldade+parametros.isSurvival, perfect  ? 1 : 0);	
		
		PlayerPrefs.Save();
	}
	
	//Reseta o progresso do modo e dificuldade atuais
	public virtual void resetScoreProgress() {
		PlayerPrefs.DeleteKey("paredesQuebradas"+parametros.dificuldade+parametros.isSurvival);
		PlayerPrefs.DeleteKey("noDoubts"+parametros.dificuldade+parametros.isSurvival);
		if(parametros.isSurvival == 1)
			PlayerPrefs.DeleteKey("distancia"+parametros.dificuldade);
		else
			PlayerPrefs.DeleteKey("perfect"+parametros.dificuldade+parametros.isSurvival);
		
		PlayerPrefs.Save();
	}
	
	//Carrega o progresso do modo e dificuldade atuais
	public virtual void loadScoreProgress() {
		// PlayerPrefs.GetInt returns 0 for a missing key, so loading with no snapshot gives zero
		// walls and false flags.
		paredesQuebradas = 		(PlayerPrefs.GetInt("paredesQuebradas"+parametros.dificuldade+parametros.isSurvival));
		noDoubts = 				(PlayerPrefs.GetInt("noDoubts"+parametros.dificuldade+parametros.isSurvival) == 0 ? false : true);
		// Distance comes back in whole metres, because it was saved as an int.
		if(parametros.isSurvival == 1)
			distancia = 		(PlayerPrefs.GetInt("distancia"+parametros.dificuldade));
		else
			perfect = 			(PlayerPrefs.GetInt("perfect"+parametros.dificuldade+parametros.isSurvival) == 0 ? false : true);
	}
}
