/*
 * Drives the timeline of one run. FixedUpdate adds up elapsed seconds in counterSegundos. When the
 * count passes countToNextFase or countToNextCheckpoint, it advances parametros.fase, launches the
 * checkpoint object and tells the obstacle spawner to retune. Start and ResetToDefault derive
 * those thresholds from tempoSegundosFimFase and the five per-stage shares. SaveLastCheckpoint and
 * ResetToLastCheckpoint snapshot and restore the thresholds together with the barrier insets. In
 * mode 0, passing the fifth stage runs zerouModoFinito; otherwise acabou switches FixedUpdate to
 * an endless loop of extra stages and minute checkpoints, and morreuSurvival shows the results.
 * Start must run first because it fetches every collaborator the other members use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControlaFase : MonoBehaviour
{

    /// <summary>
    /// Total run length in seconds, 320 + 20 × dificuldade in mode 0 and 160 + 20 × dificuldade
    /// otherwise; for example dificuldade 2 in mode 0 gives 360.
    /// </summary>
    public float tempoSegundosFimFase;
    /// <summary>
    /// Share of tempoSegundosFimFase taken by each of the five stages; 0.12+0.18+0.23+0.20+0.27 =
    /// 1.00, so the fifth stage boundary lands exactly on tempoSegundosFimFase.
    /// </summary>
    private float[] porcentagemTempoFases= new float[5];

    public GameObject checkPoint;
    /// <summary>
    /// Spawn point the checkpoint object is moved to each time a stage or checkpoint fires, before
    /// it is given leftward velocity.
    /// </summary>
    private Vector3 posCheckPoint;

    public GUITexture barreiraDireita,barreiraEsquerda;

    public GameObject screenshotPlane;
    public GameObject cameraInicial,cameraFinal;
    public GameObject hudEndGame;
    public TextMesh metrosEstatistica,goldEstatistica,bonusEstatistica;
    public GameObject[] heroisWin;
    public TextMesh tituloWin;
    public GameObject highscoreTexto,newHighscore;
    public TextMesh highscoreValor;

    private Rect posBarreiraR,posBarreiraL;
    /// <summary>
    /// Selects which barrier the next atualizaBarreiras call moves; ResetToDefault clears it and
    /// ResetToLastCheckpoint flips it.
    /// </summary>
    private bool isBarreiraDireita;

    private Parametros parametros;
    private SaveSystem saveSystem;

    private ControladorDisparaObstaculos controladorDisparaObjetos;
    private ControladorAcoes controladorAcoes;
    private ControladorSons controladorSons;
    private PosicaoCameraDinamica controladorPosDinamica;
    private ControladorMudancaMenus controladorMudancaMenus;
    private GameObject hero;

    /// <summary>
    /// Elapsed run seconds; FixedUpdate advances it only while usouGarudaMasTempoContinua returns
    /// true, and Update maps it onto the progress marker.
    /// </summary>
    public float counterSegundos;

    /// <summary>
    /// Absolute counter value at which the next stage begins; it accumulates across stages rather
    /// than restarting per stage.
    /// </summary>
    public float countToNextFase;
    /// <summary>
    /// Absolute counter value of the mid-stage checkpoint; 999999 after it fires, until the next
    /// stage boundary sets a new one.
    /// </summary>
    private float countToNextCheckpoint;
    /// <summary>
    /// Rounded second of the last minute checkpoint in the endless phase, so each multiple of 60
    /// fires only once.
    /// </summary>
    private int minutoCheckpoint;
    private Texture2D texturaScreenshot;

    /// <summary>
    /// Snapshot written by SaveLastCheckpoint and ResetToDefault, read back by
    /// ResetToLastCheckpoint.
    /// </summary>
    private float lastCounterSegundos;
    private float lastCountToNextFase;
    private float lastCountToNextCheckpoint;
    private Rect lastPosBarreiraR,lastPosBarreiraL;

    public GameObject charProgresso;

    private Vector3 posCamGame;

    /// <summary>
    /// Set when the finite-mode ending starts; it stops both FixedUpdate branches from advancing
    /// the timeline.
    /// </summary>
    private bool zerou =false;
    /// <summary>
    /// Endless phase flag; once set, FixedUpdate adds 15-second stages and minute checkpoints
    /// instead of the five-stage table.
    /// </summary>
    public bool acabou;

    private Camera camMain;

    /// <summary>
    /// Colour passed to atualizaIntervalosTempo; it keeps its default until the first stage
    /// transition assigns it, and later checkpoint calls reuse it.
    /// </summary>
    private Color cor;
    private ControladorTutorial controladorTutorial;
    private ControladorIdioma controladorIdioma;

    // Use this for initialization
    public void  Start (){
        // Every collaborator is looked up by scene object name or tag; if a named object is
        // absent, GameObject.Find returns null and the chained GetComponent call throws.
        parametros = (GameObject.Find("ControladorParametros").GetComponent("Parametros")as Parametros);
        saveSystem = (GameObject.Find("SaveController").GetComponent("SaveSystem") as SaveSystem);
        camMain = Camera.main;
        controladorDisparaObjetos = (GameObject.Find("ControladorDisparaObjetos").GetComponent("ControladorDisparaObstaculos")as ControladorDisparaObstaculos);
        controladorPosDinamica = (camMain.gameObject.GetComponent("PosicaoCameraDinamica") as PosicaoCameraDinamica);
        hero = GameObject.FindGameObjectWithTag("HeroController");
        controladorSons = (GameObject.Find("ControladorSons").GetComponent("ControladorSons")as ControladorSons);
        controladorAcoes = (hero.GetComponent("ControladorAcoes")as ControladorAcoes);
        controladorTutorial = (GameObject.Find("ControladorTutorial").GetComponent("ControladorTutorial")as ControladorTutorial);
        controladorMudancaMenus = (GameObject.Find("ControladorMenu").GetComponent("ControladorMudancaMenus")as ControladorMudancaMenus);
        controladorIdioma = (GameObject.Find("ControladorIdioma").GetComponent("ControladorIdioma")as ControladorIdioma);

        // Start always uses the mode-0 formula; ResetToDefault and controlaCenarioGrid choose the
        // formula by saveSystem.modoSelected.
        tempoSegundosFimFase = 320+ parametros.dificuldade*20;
        posCheckPoint= new Vector3(12.617714f,1.070677f,-5.670644f);
        posCamGame = new Vector3(0,1,-10);

        porcentagemTempoFases[0] = 0.12f;
        porcentagemTempoFases[1] = 0.18f;
        porcentagemTempoFases[2] = 0.23f;
        porcentagemTempoFases[3] = 0.20f;
        porcentagemTempoFases[4] = 0.27f;

        // parametros.fase must be 0..4 to index the table. Example: fase 0 and dificuldade 0 give
        // 0.12 × 320 = 38.4 s to the first boundary and 19.2 s to its checkpoint.
        countToNextFase = porcentagemTempoFases[parametros.fase] * tempoSegundosFimFase;
        countToNextCheckpoint = countToNextFase/2;

        // The starting insets become the default layout that ResetToDefault restores.
        posBarreiraR = barreiraDireita.pixelInset;
        posBarreiraL = barreiraEsquerda.pixelInset;

        // Takes an initial snapshot so that ResetToLastCheckpoint has values even before the first
        // checkpoint.
        StartCoroutine (SaveLastCheckpoint());
    }
    public void  Update (){
        if (!controladorAcoes.estaMorto && !controladorTutorial.jogandoTutorial) {
            // Maps progress r = counter / length onto x = 0.8 − 1.6r: 0.8 at the start, 0 halfway,
            // −0.8 at the end, and further left once the endless phase runs past the length.
            float xPos = -(-0.8f + (counterSegundos / tempoSegundosFimFase)*1.6f);
            charProgresso.transform.localPosition = new Vector3(xPos,-0.6f,1.9f);
        }
    }
    /// <summary>
    /// Recomputes only the run length for the current mode and difficulty; thresholds already
    /// derived from the old length are left as they are.
    /// </summary>
    public void  controlaCenarioGrid (){
      if(saveSystem.modoSelected == 0) tempoSegundosFimFase = 320+ parametros.dificuldade*20;
        else tempoSegundosFimFase = 160+ parametros.dificuldade*20;
    }
    /// <summary>
    /// Restarts the run. parametros.fase is not reset here, so the new thresholds use whatever
    /// stage it holds when this is called.
    /// </summary>
    public void  ResetToDefault (){
        if(saveSystem.modoSelected == 0) tempoSegundosFimFase = 320+ parametros.dificuldade*20;
        else tempoSegundosFimFase = 160+ parametros.dificuldade*20;
       counterSegundos =0;
        countToNextFase=0;
        countToNextCheckpoint=0;
        minutoCheckpoint=0;
        posCheckPoint= new Vector3(12.617714f,1.070677f,-5.670644f);
        // Parks the checkpoint at x −32.6, well left of its spawn x 12.6, and stops it.
        checkPoint.transform.position = new Vector3(-32.617714f,1.070677f,-5.670644f);
        checkPoint.rigidbody.velocity = Vector3.zero;

        porcentagemTempoFases[0] = 0.12f;
        porcentagemTempoFases[1] = 0.18f;
        porcentagemTempoFases[2] = 0.23f;
        porcentagemTempoFases[3] = 0.20f;
        porcentagemTempoFases[4] = 0.27f;

        lastCounterSegundos = 0;
        // The checkpoint snapshot starts equal to the default barrier layout.
        lastPosBarreiraR = posBarreiraR;
        lastPosBarreiraL = posBarreiraL;
        countToNextFase = porcentagemTempoFases[parametros.fase] * tempoSegundosFimFase;
        countToNextCheckpoint = countToNextFase/2;

        lastCountToNextFase = countToNextFase;
        lastCountToNextCheckpoint = countToNextCheckpoint;
        controladorPosDinamica.ResetToDefault ();

        barreiraDireita.pixelInset = posBarreiraR;
        barreiraEsquerda.pixelInset = posBarreiraL;

        cameraFinal.SetActive (false);
        cameraInicial.active = true;

        screenshotPlane.SetActive(false);
        // The screenshot texture is only referenced by the plane's materials, so it is freed once
        // the plane is hidden.
        Destroy(texturaScreenshot);
        hudEndGame.SetActive(false);
        zerou =false;
        acabou=false;
        controladorAcoes.estaMorto =false;
        controladorDisparaObjetos.stopAll = false;
        // The next atualizaBarreiras call moves the left barrier first.
        isBarreiraDireita = false;
        cameraInicial.transform.position = posCamGame;
        metrosEstatistica.text = string.Empty;
        goldEstatistica.text = string.Empty;
        highscoreValor.text = string.Empty;
        newHighscore.SetActive(false);

        foreach(GameObject x in heroisWin) x.SetActive(false);
    }
    /// <summary>
    /// Restores the counters and barrier insets from the snapshot. minutoCheckpoint is cleared so
    /// the endless-phase minute checkpoint can fire again after the rewind.
    /// </summary>
    public void  ResetToLastCheckpoint (){
        counterSegundos = lastCounterSegundos;
        countToNextFase = lastCountToNextFase;
        countToNextCheckpoint = lastCountToNextCheckpoint;
        minutoCheckpoint = 0;

        // Parks and stops the checkpoint, as in ResetToDefault.
        checkPoint.transform.position = new Vector3(-32.617714f,1.070677f,-5.670644f);
        checkPoint.rigidbody.velocity = Vector3.zero;
        barreiraDireita.pixelInset = lastPosBarreiraR;
        barreiraEsquerda.pixelInset = lastPosBarreiraL;

        isBarreiraDireita = !isBarreiraDireita;
    }
    /// <summary>
    /// Counters are captured at once, but the insets only after a 4-second wait, so a barrier slide
    /// running in that window is included in the snapshot.
    /// </summary>
    public IEnumerator SaveLastCheckpoint (){
        lastCounterSegundos = counterSegundos;
        lastCountToNextFase = countToNextFase;
        lastCountToNextCheckpoint = countToNextCheckpoint;
        yield return new WaitForSeconds(4);
        lastPosBarreiraR = barreiraDireita.pixelInset;
        lastPosBarreiraL = barreiraEsquerda.pixelInset;
    }

    //reduz o tempo geral do jogo
    IEnumerator  reduzTimeScale (){
        // WaitForSeconds uses scaled time, so at 0.1 the 0.2 s wait lasts about 2 real seconds
        // before speed returns to velocidadeBoost.
        Time.timeScale = 0.1f;
        yield return new WaitForSeconds(0.2f);
        Time.timeScale = 1.0f*controladorAcoes.velocidadeBoost;
    }

    //altera a posicao da camera relativa ao boneco, passando a posicao relativa alvo
    IEnumerator  alterarPosicaoCamera(Vector3 pos){
        // Each frame covers deltaTime × 2 of the remaining gap, about 3.3% at 60 fps, so exact
        // equality is rarely reached; countSaida ends the glide after 2 seconds of deltaTime.
        float countSaida = 0;
        while (cameraInicial.transform.position != pos && countSaida<2) {
            cameraInicial.transform.position = new Vector3(Mathf.Lerp(cameraInicial.transform.position.x,pos.x,Time.deltaTime*2),Mathf.Lerp(cameraInicial.transform.position.y,pos.y,Time.deltaTime*2),Mathf.Lerp(cameraInicial.transform.position.z,pos.z,Time.deltaTime*2));
            countSaida+= Time.deltaTime;
            yield return null;
        }
    }
    //pega a rotation da main camera e seta ela para padrao (ela pode mudar quando o heroi leva tombos)
    IEnumerator  voltaRotation (){
        // Uses the same per-frame fraction and 2-second cap as alterarPosicaoCamera, applied to
        // the Euler angles of the main camera.
        float countSaida = 0;
        while (camMain.transform.rotation.eulerAngles != Vector3.zero && countSaida<2) {
            camMain.transform.rotation = Quaternion.Euler(new Vector3(Mathf.Lerp(camMain.transform.rotation.eulerAngles.x,0,Time.deltaTime*2),Mathf.Lerp(camMain.transform.rotation.eulerAngles.y,0,Time.deltaTime*2),Mathf.Lerp(camMain.transform.rotation.eulerAngles.z,0,Time.deltaTime*2)));
            countSaida+= Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Switches back from the results camera to the gameplay camera.
    /// </summary>
    public void  saiuScoreScreen (){
        cameraInicial.active = true;
        cameraFinal.SetActive(false);
    }

     /// <summary>
     /// Plays the finite-mode ending. It waits for the drone, freezes the timeline with zerou and
     /// clears obstacles. It then glides the camera for 12 s, switches to cameraFinal and shows a
     /// screenshot of the last frame on a plane. Finally it walks the hero off, reveals the
     /// statistics and saves.
     /// </summary>
     public IEnumerator  zerouModoFinito (){

        while (controladorDisparaObjetos.droneOn) yield return null; //pega drone se ele estiver perseguindo o jogador

        zerou =true;
        StartCoroutine (controladorAcoes.tiraParedesEburacos());//tira os obstaculos todos que porventura estiverem em cena no momento de acabar a fase

        controladorDisparaObjetos.stopAll = true;//para de disparar os obstaculos
        StartCoroutine (controladorDisparaObjetos.desativaCluster());//tira obstaculos da camera em ate 5 segundos

        // The original mask is put back after the statistics reveal.
        int oldCulling = cameraFinal.camera.cullingMask;

        // Captured now, so the walk-off later starts from where the hero stood when the ending
        // began.
        Vector3 posHero = hero.transform.position;
        float posHeroX = posHero.x;

        GoogleAnalyticsHelper.logEvent("jogo", "Zerou modo finito", 0);

        StartCoroutine (alterarPosicaoCamera(new Vector3(0,2.74f,-14)));
        StartCoroutine (voltaRotation());

        yield return new WaitForSeconds(12);
        controladorAcoes.estaMorto =true; //para o personagem de dar pulos tbm
        cameraInicial.active = false;
        cameraFinal.SetActive(true);
        controladorMudancaMenus.setCameraAtiva(cameraFinal.camera);
        
        yield return new WaitForSeconds(2);
        controladorAcoes.animacaoHeroi("PunchRight2");
        yield return new WaitForSeconds(0.5f);
        //cria uma textura com o frame da main camera
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        texturaScreenshot = texture;
        // ReadPixels copies the current frame buffer, so it must run after rendering has finished
        // this frame.
        yield return new WaitForEndOfFrame();
        texture.ReadPixels(new Rect(0f,0f,Screen.width,Screen.height),0,0);
        texture.Apply();
        //aplica textura do frame anterior no plano
        foreach (Transform cubo in screenshotPlane.transform) {
            cubo.gameObject.renderer.material.mainTexture = texture;
        }
        screenshotPlane.SetActive(true);

        StartCoroutine (reduzTimeScale());

        newHighscore.SetActive(false);
        //seta o titulo e atualiza o highscore
        if (saveSystem.modoSelected ==0) {
            tituloWin.text = controladorIdioma.finished;
            highscoreTexto.SetActive(false);
            highscoreValor.gameObject.SetActive(false);
        }
        else if (saveSystem.modoSelected == 1) {
            tituloWin.text = controladorIdioma.statistics;
            highscoreTexto.SetActive(true);
            if(saveSystem.heroiSelected ==0){
                if(controladorAcoes.getDistancia() > saveSystem.highScoreTomoe) {
                    saveSystem.highScoreTomoe = controladorAcoes.getDistancia();
                    newHighscore.SetActive(true);
                }
                highscoreValor.text = saveSystem.highScoreTomoe + "m";
            }
            else if(saveSystem.heroiSelected ==1){
                if(controladorAcoes.getDistancia() > saveSystem.highScoreHayate) {
                    saveSystem.highScoreHayate = controladorAcoes.getDistancia();
                    newHighscore.SetActive(true);
                }
                highscoreValor.text = saveSystem.highScoreHayate + "m";
            }
        }
        StartCoroutine (controladorSons.playSound(27));
        screenshotPlane.animation.Play();
        
        cameraFinal.camera.cullingMask = 4352;

        // Moves the hero right at about 4 units per second until x passes 8; a hero already beyond
        // 8 skips the walk.
        while (posHeroX <= 8) {
            posHeroX += Time.smoothDeltaTime*4;
            hero.transform.position = new Vector3(posHeroX,posHero.y,posHero.z);
            yield return null;
        }
        // When zerouTomoe is 0, runs menu action 54 and then pauses time; the next loop only
        // continues once other code makes timeScale nonzero, and yield null still resumes every
        // frame while paused.
        if(saveSystem.zerouTomoe==0){
            StartCoroutine (controladorMudancaMenus.executaAcao(54));
            yield return new WaitForSeconds(1);
            Time.timeScale =0;
        }
        while (Time.timeScale ==0) yield return null;
        hudEndGame.SetActive(true);
        // Yielding the bool returned by Play delays only one frame; the 2-second wait below gives
        // the HUD animation its time.
        yield return hudEndGame.animation.Play();
        
        yield return new WaitForSeconds(2);
        metrosEstatistica.text = controladorAcoes.getDistancia().ToString()+"m";
        yield return new WaitForSeconds(1);
        // Gold is revealed in three steps. Example: total 150 and 30 earned this run show "120",
        // then "120 + 30", then "150".
        goldEstatistica.text = (controladorAcoes.getQuantidadeMoedasTotal()-controladorAcoes.getQuantidadeMoedasPartida()).ToString();
        yield return new WaitForSeconds(1);
        goldEstatistica.text = (controladorAcoes.getQuantidadeMoedasTotal()-controladorAcoes.getQuantidadeMoedasPartida()).ToString()+ " + "+controladorAcoes.getQuantidadeMoedasPartida().ToString();
        yield return new WaitForSeconds(1);

        goldEstatistica.text = (controladorAcoes.getQuantidadeMoedasTotal()).ToString();
 
        cameraFinal.camera.cullingMask = oldCulling;

        foreach(GameObject x in heroisWin) x.SetActive(false);
        // heroiSelected must be a valid index into heroisWin.
        heroisWin[saveSystem.heroiSelected].SetActive(true);
        
        // The completion is recorded and then persisted along with any new highscore.
        saveSystem.zerouStandard();
        saveSystem.saveGame();
    }

     /// <summary>
     /// Shows the results screen after a death, without the camera glide or the screenshot. A new
     /// record is only remembered in recorde, and its badge appears after the statistics have been
     /// counted up.
     /// </summary>
     public IEnumerator  morreuSurvival (){

        StartCoroutine (controladorSons.tocaMusica(29));
        StartCoroutine (controladorAcoes.tiraParedesEburacos());//tira os obstaculos todos que porventura estiverem em cena no momento de acabar a fase
        controladorDisparaObjetos.stopAll = true;//para de disparar os obstaculos
        StartCoroutine (controladorDisparaObjetos.desativaCluster());//tira obstaculos da camera em ate 5 segundos

        int oldCulling = cameraFinal.camera.cullingMask;


        bool recorde = false;

        foreach(GameObject x in heroisWin) x.SetActive(false);

        // The distance is sent as the event value.
        GoogleAnalyticsHelper.logEvent("jogo", "Morreu survival", controladorAcoes.getDistancia());
        controladorAcoes.estaMorto =true;
        

        cameraInicial.active = false;
        cameraFinal.SetActive(true);
        controladorMudancaMenus.setCameraAtiva(cameraFinal.camera);

        newHighscore.SetActive(false);

        //seta titulo na novamente
        if (saveSystem.modoSelected ==0) {
            tituloWin.text = controladorIdioma.finished;
            highscoreTexto.SetActive(false);
            highscoreValor.gameObject.SetActive(false);
        }
        else if (saveSystem.modoSelected == 1) {
            tituloWin.text = controladorIdioma.statistics;
            highscoreTexto.SetActive(true);
            if(saveSystem.heroiSelected ==0){
                if(controladorAcoes.getDistancia() > saveSystem.highScoreTomoe) {
                    saveSystem.highScoreTomoe = controladorAcoes.getDistancia();
                    recorde = true;
                }
            }
            else if(saveSystem.heroiSelected ==1){
                if(controladorAcoes.getDistancia() > saveSystem.highScoreHayate) {
                    saveSystem.highScoreHayate = controladorAcoes.getDistancia();
                    recorde = true;
                }
            }
        }

        cameraFinal.camera.cullingMask = 4352;

        hudEndGame.SetActive(true);
        metrosEstatistica.text = controladorAcoes.getDistancia().ToString()+"m";
        yield return new WaitForSeconds(1);
        goldEstatistica.text = (controladorAcoes.getQuantidadeMoedasTotal()-controladorAcoes.getQuantidadeMoedasPartida()).ToString();
        yield return new WaitForSeconds(1);
        goldEstatistica.text = (controladorAcoes.getQuantidadeMoedasTotal()-controladorAcoes.getQuantidadeMoedasPartida()).ToString()+ " + "+controladorAcoes.getQuantidadeMoedasPartida().ToString();
        yield return new WaitForSeconds(1);

        goldEstatistica.text = (controladorAcoes.getQuantidadeMoedasTotal()).ToString();
        yield return new WaitForSeconds(1);

        // Any hero other than 1 shows the record for hero 0.
        if(saveSystem.heroiSelected ==1) highscoreValor.text = saveSystem.highScoreHayate + "m";
        else highscoreValor.text = saveSystem.highScoreTomoe + "m";

        // The extra second makes the record badge appear after the highscore value.
        if(recorde){
            yield return new WaitForSeconds(1);
            newHighscore.SetActive(true);
        }
        cameraFinal.camera.cullingMask = oldCulling;

        heroisWin[saveSystem.heroiSelected].SetActive(true);
        // Plays Victory once and then queues VictoryStandby to follow.
        heroisWin [saveSystem.heroiSelected].animation.Play("Victory");
        heroisWin [saveSystem.heroiSelected].animation.CrossFadeQueued("VictoryStandby");
        saveSystem.saveGame();
    }

    /// <summary>
    /// Runs at the fixed step with three states. The normal timeline applies while neither zerou
    /// nor acabou is set; the endless loop applies while acabou is set; nothing happens once zerou
    /// is set.
    /// </summary>
    public void  FixedUpdate (){
        if (!zerou && !acabou) { //nao passou enquanto estiver acabando o jogo ou se a fase jah tiver 100%

            // With length 320, stage boundaries fall at 38.4, 96, 169.6, 233.6 and 320 s. A
            // boundary takes precedence over a checkpoint in the same step.
            if (counterSegundos >= countToNextFase) {//teleporta fase se o comprimento da fase atual for atinginda
                parametros.fase++;
                parametros.checkpoint = 0;
                if(parametros.fase < 5){
                    // The next checkpoint sits halfway into the new stage. Example: 38.4 + (0.18 ×
                    // 320)/2 = 67.2 s.
                    countToNextCheckpoint = countToNextFase;

                    countToNextFase += (porcentagemTempoFases[parametros.fase] * tempoSegundosFimFase);
                    countToNextCheckpoint += (porcentagemTempoFases[parametros.fase] * tempoSegundosFimFase)/2;
                   
                    // Spawning is halted before the checkpoint object is launched.
                    controladorDisparaObjetos.stopAll = true;//para de criar qualquer outro evento enquanto o checkpoint nao for criado
                    if(saveSystem.modoSelected == 0) cor = Color.white;
                    else{
                        // Both heroes currently get the same colour.
                        if(saveSystem.heroiSelected == 0) cor = new Color(255f/255f,146f/255f,86f/255f); //laranjinha
                        if(saveSystem.heroiSelected == 1) cor = new Color(255f/255f,146f/255f,86f/255f);
                    }
                    checkPoint.transform.position = posCheckPoint;
                    checkPoint.transform.rotation = Quaternion.identity;
                    // The checkpoint travels left at the current obstacle speed.
                    checkPoint.rigidbody.velocity = new Vector3(-controladorDisparaObjetos.getVelocidade(),0,0);
                    StartCoroutine (controladorDisparaObjetos.atualizaIntervalosTempo(true,cor));
                }
                else {
                    // parametros.fase has reached 5 here. Mode 0 starts the ending; other modes
                    // enter the endless phase with the next boundary 5 s later.
                    if(saveSystem.modoSelected == 0)  StartCoroutine(zerouModoFinito()); //venceu a fase
                    else {
                        countToNextFase+=5;
                        parametros.fase++;
                        acabou = true;
                        StartCoroutine (controladorDisparaObjetos.atualizaIntervalosTempo(false,cor));
                    }
                }
            }
            else if (counterSegundos >= countToNextCheckpoint) { //teleporta checkpoint se o comprimento da fase for 1/2 do total
                
                parametros.checkpoint++;
                controladorDisparaObjetos.stopAll = true;
                checkPoint.transform.position = posCheckPoint;
                checkPoint.transform.rotation = Quaternion.identity;
                checkPoint.rigidbody.velocity = new Vector3(-controladorDisparaObjetos.getVelocidade(),0,0);
                StartCoroutine (controladorDisparaObjetos.atualizaIntervalosTempo(true,cor));
                // Disables the checkpoint until the next stage boundary assigns a new value.
                countToNextCheckpoint = 999999;
            }

            // The counter stands still whenever usouGarudaMasTempoContinua returns false.
            if(controladorDisparaObjetos.usouGarudaMasTempoContinua())
            counterSegundos += Time.deltaTime; //conta
        }
        else if (acabou) {
            // In the endless phase, a further stage is added every 15 s while
            // parametros.checkpoint is at most 250.
            if(counterSegundos >= countToNextFase && parametros.checkpoint <= 250){
                countToNextFase+=15;

                parametros.fase++;
                StartCoroutine (controladorDisparaObjetos.atualizaIntervalosTempo(false,cor));
            }
            // Fires once when the rounded counter reaches a multiple of 60. The small advance of
            // the counter here is part of that step.
            if( Mathf.RoundToInt(counterSegundos)%60 ==0 && Mathf.RoundToInt(counterSegundos) != minutoCheckpoint){
                // Example: a counter of 59.6 rounds to 60, so the step fires and stores 60; later
                // steps that still round to 60 are skipped until 120 is reached.
                minutoCheckpoint = Mathf.RoundToInt(counterSegundos);
                counterSegundos+= Time.deltaTime;

                controladorDisparaObjetos.stopAll =true;
                checkPoint.transform.position = posCheckPoint;
                checkPoint.transform.rotation = Quaternion.identity;
                checkPoint.rigidbody.velocity = new Vector3(-controladorDisparaObjetos.getVelocidade(),0,0);
                StartCoroutine (controladorDisparaObjetos.atualizaIntervalosTempo(false,cor));
                // Uses the same checkpoint launch as the normal branch, followed by a delayed
                // release of stopAll.
                StartCoroutine (controladorDisparaObjetos.delayRetiraStopAll()); //deixa 1 segundo sem nada pra dar tempo de vista e posicionar a seta

            }
            if(controladorDisparaObjetos.usouGarudaMasTempoContinua())
            counterSegundos += Time.deltaTime;
        }
    }
     /// <summary>
     /// Hides both barriers without changing their insets.
     /// </summary>
     public void  tirarBarreiras (){
        barreiraDireita.enabled = false;
        barreiraEsquerda.enabled = false;
    }

     /// <summary>
     /// Shows both barriers, pushes each one 140 px outward and, one frame later, slides each back
     /// to its saved x.
     /// </summary>
     public IEnumerator  aparecerBarreiras (){
        barreiraDireita.enabled = true;
        barreiraEsquerda.enabled = true;

        float xDireita = barreiraDireita.pixelInset.x;
        float xEsquerda = barreiraEsquerda.pixelInset.x;

        barreiraDireita.pixelInset = new Rect(barreiraDireita.pixelInset.x+140, barreiraDireita.pixelInset.y,  barreiraDireita.pixelInset.width, barreiraDireita.pixelInset.height);
        barreiraEsquerda.pixelInset = new Rect(barreiraEsquerda.pixelInset.x-140, barreiraEsquerda.pixelInset.y,  barreiraEsquerda.pixelInset.width, barreiraEsquerda.pixelInset.height);
  
        yield return new WaitForEndOfFrame();
        StartCoroutine(moveBarreira(xDireita,true));
        StartCoroutine(moveBarreira(xEsquerda,false));
    }

    /// <summary>
    /// Slides one barrier toward pos, with a step that grows 1.5× each frame. At 60 fps the steps
    /// are 1.5, 2.25, 3.4 px and so on, so 140 px takes about 10 frames. The final assignment snaps
    /// the barrier exactly onto pos after any overshoot.
    /// </summary>
    IEnumerator  moveBarreira(float pos,bool isDireita ){
        float posX = 0;
        float coefLog = 1;
        if (isDireita) {
            posX = barreiraDireita.pixelInset.x;
            while (posX > pos) {
                posX-= Time.smoothDeltaTime * 90 * coefLog;
                coefLog*=1.5f;
                barreiraDireita.pixelInset = new Rect(posX, barreiraDireita.pixelInset.y,  barreiraDireita.pixelInset.width, barreiraDireita.pixelInset.height);
                yield return null;
            }
            barreiraDireita.pixelInset = new Rect(pos, barreiraDireita.pixelInset.y,  barreiraDireita.pixelInset.width, barreiraDireita.pixelInset.height);
        }
        else {
            posX = barreiraEsquerda.pixelInset.x;
            while (posX < pos) {
                posX+= Time.smoothDeltaTime * 90 * coefLog;
                coefLog*=1.5f;
                barreiraEsquerda.pixelInset = new Rect(posX, barreiraEsquerda.pixelInset.y,  barreiraEsquerda.pixelInset.width, barreiraEsquerda.pixelInset.height);
                yield return null;
            }
            barreiraEsquerda.pixelInset = new Rect(pos, barreiraEsquerda.pixelInset.y,  barreiraEsquerda.pixelInset.width, barreiraEsquerda.pixelInset.height);
        }
    }

    /// <summary>
    /// The target is taken from the current inset, so a call made during a slide measures its 45 px
    /// from the mid-slide position.
    /// </summary>
    public void  atualizaBarreiras (){
        // Each call slides one barrier 45 px inward, alternating right and left, starting with the
        // side flagged in isBarreiraDireita.
        if (isBarreiraDireita) StartCoroutine(moveBarreira(barreiraDireita.pixelInset.x-45,true));
        else StartCoroutine(moveBarreira(barreiraEsquerda.pixelInset.x+45,false));
        isBarreiraDireita = !isBarreiraDireita;
    }
}
