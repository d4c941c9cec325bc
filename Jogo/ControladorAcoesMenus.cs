/*
 * Turns single-finger taps and the back key into numbered menu actions and toggles the game's
 * pause. Each action is started as a coroutine on the ControladorMudancaMenus found in Start. Each
 * frame, Update advances a frame-based cooldown until it caps, routes the back key by the last
 * action, then raycasts from the active menu camera on press, drag and release. A tap is
 * dispatched only on release, only if the press or drag was over a listed collider name and the
 * release also hits something, and the name under the finger at release picks the action. The
 * pause GUITexture is tested on its own and needs the cooldown to have passed. isPaused, the pause
 * HUD and Time.timeScale change together, and Start must run before any input or comprarItem call,
 * because both controller references are only set there.
 */
using System;
using UnityEngine;

[Serializable]
public class ControladorAcoesMenus : MonoBehaviour
{
    /// <summary>
    /// This stays set across frames and is changed only on Began, Moved, Ended or Canceled frames.
    /// A Stationary finger keeps whatever the last press or drag decided.
    /// </summary>
    private bool clickDown;
    /// <summary>
    /// This is rebuilt from the active camera on every press, drag and release, and is only kept so
    /// Raycast can read it.
    /// </summary>
    private Ray ray;
    private bool acertouPC;
    /// <summary>
    /// This holds the raycast result for the current frame only. It is cleared at the end of every
    /// handled frame, so it is always false when Update begins.
    /// </summary>
    private bool acertou;
    /// <summary>
    /// Every action, the active camera and the podeExecutar gate all go through this reference. It
    /// is null until Start has run.
    /// </summary>
    private ControladorMudancaMenus controladorMudancaMenus;
    /// <summary>
    /// This is changed only by pauseGame and by the Home branch. Both also set the pause HUD and
    /// Time.timeScale, so the three stay consistent.
    /// </summary>
    private bool isPaused;
    /// <summary>
    /// This starts at 0 and counts frames, not seconds. Every accepted hit and every pause-button
    /// fire resets it to 0.
    /// </summary>
    private float countAction;
    /// <summary>
    /// Only velocidadeBoost is read here, to pick the time scale when leaving pause.
    /// </summary>
    private ControladorAcoes controladorAcoes;

    /// <summary>
    /// Each raycast overwrites this field. On the release frame it therefore holds the collider
    /// under the finger at release, which is the one the dispatch reads.
    /// </summary>
    public RaycastHit hit;
    /// <summary>
    /// This is hit-tested in screen space with HitTest, so it needs no collider to respond.
    /// </summary>
    public GUITexture pauseButton;
    /// <summary>
    /// Shown on pause, and hidden on resume and when Home is pressed while paused.
    /// </summary>
    public GameObject hudsMenuPaused;
    /// <summary>
    /// The Leadboards, Achievments and Missions buttons only play this object's animation.
    /// </summary>
    public GameObject comingsoon;

    /// <summary>
    /// Both lookups are by string and run once. If the ControladorMenu object or the HeroController
    /// tag is missing, the chain throws here and the fields stay null for every later call.
    /// </summary>
    public virtual void Start()
    {
        this.controladorMudancaMenus = (ControladorMudancaMenus)GameObject.Find("ControladorMenu").GetComponent("ControladorMudancaMenus");
        this.controladorAcoes = (ControladorAcoes)GameObject.FindGameObjectWithTag("HeroController").GetComponent("ControladorAcoes");
    }

    /// <summary>
    /// The pause toggle only acts when the menu controller allows an action. Otherwise the tap or
    /// key press is ignored, and isPaused stays in step with timeScale.
    /// </summary>
    public virtual void pauseGame()
    {
        // The else below pairs with the inner if, not with this one, so when podeExecutar is false
        // neither branch runs and nothing changes.
        if (this.controladorMudancaMenus.podeExecutar())
            if (!this.isPaused)
            {
                this.isPaused = true;
                // StartCoroutine runs executaAcao up to its first yield right away. Because of
                // that, action 12 starts while timeScale is still at its running value. Resume
                // uses action 11 the same way.
                this.StartCoroutine(this.controladorMudancaMenus.executaAcao(12));
                this.hudsMenuPaused.SetActive(true);
                // Stopping time freezes gameplay, but Update still runs, so menus and the back key
                // keep working while paused.
                Time.timeScale = 0f;
            }
            else
            {
                this.isPaused = false;
                this.StartCoroutine(this.controladorMudancaMenus.executaAcao(11));
                this.hudsMenuPaused.SetActive(false);
                // On resume, time returns to the hero's current boost speed, not to 1, so an
                // active boost is kept.
                Time.timeScale = 1*this.controladorAcoes.velocidadeBoost;
            }
    }

    public virtual void Update()
    {
        // This stays default when no touch is read this frame. Its phase is then Began, the enum's
        // zero value, so the release-only checks further down do not fire.
        Touch toque = default(Touch);

        // This cooldown grows by 0.05 per frame, not per second, and it keeps growing while
        // timeScale is 0. It stops near 0.85, just above the 0.7 the pause button needs.
        if (this.countAction <= 0.8f)
        {
            this.countAction += 0.05f;
        }

        // The back key is routed by the last menu action. Under action 1 or 3 it always triggers
        // 13, even if the pause conditions below would also match.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (this.controladorMudancaMenus.getUltimaAcao() == 1 || this.controladorMudancaMenus.getUltimaAcao() == 3)
            {
                // From actions 1 and 3, the back key starts action 13 without asking podeExecutar,
                // unlike the pause branch below.
                this.StartCoroutine(this.controladorMudancaMenus.executaAcao(13));
            }
            else
            {
                // Action 1 is in this list too, but it is already caught above, so this branch
                // only pauses for actions 0, 11, 12 and 9.
                if (this.controladorMudancaMenus.podeExecutar() && (this.controladorMudancaMenus.getUltimaAcao() == 0 || this.controladorMudancaMenus.getUltimaAcao() == 11 || this.controladorMudancaMenus.getUltimaAcao() == 12 || this.controladorMudancaMenus.getUltimaAcao() == 9 || this.controladorMudancaMenus.getUltimaAcao() == 1))
                {
                    // Under these actions the back key toggles pause like the Pause button, so a
                    // second press resumes. pauseGame still checks podeExecutar.
                    this.pauseGame();
                }
                else if (this.controladorMudancaMenus.getUltimaAcao() == 6 || this.controladorMudancaMenus.getUltimaAcao() == 2)
                {
                    // Back from actions 6 or 2 uses 9, matching what Menu Options Back and Menu
                    // Loja Back do from the same screens.
                    this.StartCoroutine(this.controladorMudancaMenus.executaAcao(9));
                }
                else if (this.controladorMudancaMenus.getUltimaAcao() == 10 || this.controladorMudancaMenus.getUltimaAcao() == 16 || this.controladorMudancaMenus.getUltimaAcao() == 26 || this.controladorMudancaMenus.getUltimaAcao() == 25 || this.controladorMudancaMenus.getUltimaAcao() == 35)
                {
                    // An action that matches none of these branches makes the back key do nothing
                    // at all.
                    this.StartCoroutine(this.controladorMudancaMenus.executaAcao(1));
                }
            }
        }

        // Only single-finger input is handled. With two or more touches, no menu tap is processed
        // that frame.
        if (Input.touchCount == 1 || this.acertou)
        {
            if (!this.acertou)
            {
                // GetTouch(0) is valid here because acertou is always false at this point, so the
                // block was entered with exactly one touch.
                toque = Input.GetTouch(0);

                // Press and drag record whether the finger is over a known button. The action
                // itself fires only on release.
                if (toque.phase == TouchPhase.Began || toque.phase == TouchPhase.Moved)
                {
                    this.ray = this.controladorMudancaMenus.getCameraAtiva().ScreenPointToRay(toque.position);
                    // Colliders farther than 100 units along the ray are not hit, so a button
                    // placed deeper in the scene never registers.
                    this.acertou = Physics.Raycast(this.ray, out this.hit, 100f);

                    // A collider not in this list clears clickDown, so releasing over a listed
                    // button does nothing unless the press or drag was also over one.
                    if (this.acertou && this.hit.collider != null && ((this.hit.collider.name == "IniciaJogo" || this.hit.collider.name == "SideMenuArrow" || this.hit.collider.name == "PlayTutorial" || this.hit.collider.name == "Home" || this.hit.collider.name == "Replay" || this.hit.collider.name == "Options" || this.hit.collider.name == "Shop" || this.hit.collider.name == "Menu Options Sound" || this.hit.collider.name == "Menu Options Music" || this.hit.collider.name == "Menu Options Back" || this.hit.collider.name == "Menu Options Tutorial" || this.hit.collider.name == "Pause" || this.hit.collider.name == "noQuit" || this.hit.collider.name == "yesQuit" || this.hit.collider.name == "SelectScore" || this.hit.collider.name == "charLoja" || this.hit.collider.name == "itemLoja" || this.hit.collider.name == "ShopScore" || this.hit.collider.name == "Leadboards" || this.hit.collider.name == "Achievments" || this.hit.collider.name == "upgradeLoja" || this.hit.collider.name == "musicaLoja" || this.hit.collider.name == "moedaLoja" || this.hit.collider.name == "next" || this.hit.collider.name == "previous" || this.hit.collider.name == "Missions" || this.hit.collider.name == "buyPhoenix" || this.hit.collider.name == "buyImpu" || this.hit.collider.name == "buyGaruda" || this.hit.collider.name == "buyGoldenbird" || this.hit.collider.name == "upgradePhoenix" || this.hit.collider.name == "upgradeImpu" || this.hit.collider.name == "upgradeGaruda" || this.hit.collider.name == "upgradeGoldenbird" || this.hit.collider.name == "Menu Loja Back" || this.hit.collider.name == "noPopup" || this.hit.collider.name == "yesPopup" || this.hit.collider.name == "noTutorial" || this.hit.collider.name == "yesTutorial" || this.hit.collider.name == "Select" || this.hit.collider.name == "Menu Select Back" || this.hit.collider.name == "Survival" || this.hit.collider.name == "Standard" || this.hit.collider.name == "Play Select" || this.hit.collider.name == "Change Select" || this.hit.collider.name == "Buy1" || this.hit.collider.name == "Buy2" || this.hit.collider.name == "Buy3" || this.hit.collider.name == "Buy4" || this.hit.collider.name == "Creditos" || this.hit.collider.name == "Menu Creditos Back" || this.hit.collider.name == "SocialFacebook" || this.hit.collider.name == "SocialTwitter" || this.hit.collider.name == "Socialg+" || this.hit.collider.name == "okPopupItem" || this.hit.collider.name == "okPopupBoost" || this.hit.collider.name == "BuyHayate" || this.hit.collider.name == "BuyTomoe")))
                    {
                        // A name must appear both in this list and in the dispatch below. A name
                        // only in the dispatch never sets clickDown, and a name only here sets it
                        // but triggers nothing.
                        this.clickDown = true;
                    }
                    else
                    {
                        this.clickDown = false;
                    }
                }
                else if (toque.phase == TouchPhase.Ended || toque.phase == TouchPhase.Canceled)
                {
                    // The release raycasts again, and the action follows the collider under the
                    // finger at release. That can differ from the one first pressed.
                    this.ray = this.controladorMudancaMenus.getCameraAtiva().ScreenPointToRay(toque.position);
                    // If the release lands on another collider while clickDown is still true, the
                    // dispatch uses that collider's name. For example, pressing Shop and releasing
                    // on Options opens Options, and releasing on an unlisted collider matches no
                    // branch and does nothing.
                    this.acertou = Physics.Raycast(this.ray, out this.hit, 100f);

                    // Releasing over empty space cancels the pending tap.
                    if (!this.acertou)
                    {
                        this.clickDown = false;
                    }
                }
            }

            // On Began or Moved frames over a listed button this is also true. The cooldown is
            // therefore reset the whole time the finger is held, while the action waits for Ended.
            if (this.acertouPC || (this.acertou && this.clickDown))
            {
                // Any accepted hit restarts the cooldown, blocking the pause-button path below for
                // about 14 frames.
                this.countAction = 0f;

                // On a release frame this needs both the earlier clickDown and a hit at release.
                // Press and drag frames stop here.
                if (this.acertouPC || toque.phase == TouchPhase.Ended)
                {
                    // Names are compared exactly and case-sensitively, so renaming a collider in
                    // the scene disables its button without any error.
                    if (this.hit.collider.name == "IniciaJogo")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(0));
                    }
                    else if (this.hit.collider.name == "Pause")
                    {
                        // countAction was just set to 0 above, so the GUITexture pause check later
                        // in this frame cannot also fire, and one release never toggles pause
                        // twice.
                        this.pauseGame();
                    }
                    else if (this.hit.collider.name == "SideMenuArrow")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(3));
                    }
                    else if (this.hit.collider.name == "PlayTutorial")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(4));
                    }
                    else if (this.hit.collider.name == "Home")
                    {
                        // Leaving for home while paused first restores time and hides the pause
                        // HUD. Otherwise the home screen would stay frozen at timeScale 0.
                        if (this.isPaused)
                        {
                            this.isPaused = false;
                            this.hudsMenuPaused.SetActive(false);
                            Time.timeScale = 1*this.controladorAcoes.velocidadeBoost;
                        }

                        // Time is restored before action 1 starts, so that coroutine runs to its
                        // first yield at the running time scale.
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(1));
                    }
                    else if (this.hit.collider.name == "Replay")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(5));
                    }
                    else if (this.hit.collider.name == "Options")
                    {
                        // The same Options button opens screen 10 from actions 0, 5, 3 or 1, and
                        // screen 6 from anywhere else. The back buttons below rely on this split,
                        // going back with 9 from 6 and with 1 otherwise.
                        if (this.controladorMudancaMenus.getUltimaAcao() == 0 || this.controladorMudancaMenus.getUltimaAcao() == 5 || this.controladorMudancaMenus.getUltimaAcao() == 3 || this.controladorMudancaMenus.getUltimaAcao() == 1)
                        {
                            this.StartCoroutine(this.controladorMudancaMenus.executaAcao(10));
                        }
                        else
                        {
                            this.StartCoroutine(this.controladorMudancaMenus.executaAcao(6));
                        }
                    }
                    else if (this.hit.collider.name == "SelectScore")
                    {
                        // SelectScore and Select start the same action 35. ShopScore starts 25, as
                        // Shop does from actions 0, 5, 3 or 1.
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(35));
                    }
                    else if (this.hit.collider.name == "ShopScore")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(25));
                    }
                    else if (this.hit.collider.name == "Shop")
                    {
                        // This uses the same split as Options: 25 from actions 0, 5, 3 or 1, and 2
                        // from anywhere else.
                        if (this.controladorMudancaMenus.getUltimaAcao() == 0 || this.controladorMudancaMenus.getUltimaAcao() == 5 || this.controladorMudancaMenus.getUltimaAcao() == 3 || this.controladorMudancaMenus.getUltimaAcao() == 1)
                        {
                            this.StartCoroutine(this.controladorMudancaMenus.executaAcao(25));
                        }
                        else
                        {
                            this.StartCoroutine(this.controladorMudancaMenus.executaAcao(2));
                        }

                    }
                    else if (this.hit.collider.name == "Menu Options Sound")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(7));
                    }
                    else if (this.hit.collider.name == "Menu Options Music")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(8));
                    }
                    else if (this.hit.collider.name == "Menu Options Back")
                    {
                        if (this.controladorMudancaMenus.getUltimaAcao() == 6)
                        {
                            this.StartCoroutine(this.controladorMudancaMenus.executaAcao(9));
                        }
                        else
                        {
                            this.StartCoroutine(this.controladorMudancaMenus.executaAcao(1));
                        }
                    }
                    else if (this.hit.collider.name == "Menu Loja Back")
                    {
                        // Screen 2 is the one Shop opens outside those four actions, so 9 goes
                        // back from it. Any other last action goes back with 1.
                        if (this.controladorMudancaMenus.getUltimaAcao() == 2)
                        {
                            this.StartCoroutine(this.controladorMudancaMenus.executaAcao(9));
                        }
                        else
                        {
                            this.StartCoroutine(this.controladorMudancaMenus.executaAcao(1));
                        }
                    }
                    else if (this.hit.collider.name == "Menu Options Tutorial")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(4));
                    }
                    else if (this.hit.collider.name == "noQuit")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(15));
                    }
                    else if (this.hit.collider.name == "yesQuit")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(14));
                    }
                    else if (this.hit.collider.name == "noPopup")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(31));
                    }
                    else if (this.hit.collider.name == "yesPopup")
                    {
                        // Both coroutines start this frame. Each runs up to its first yield before
                        // the next starts, so 31 begins before 40.
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(31));
                        // Action 40 is the one moedaLoja starts, so accepting the popup first
                        // starts 31, as declining does, and then whatever moedaLoja opens.
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(40));
                    }
                    else if (this.hit.collider.name == "noTutorial")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(33));
                    }
                    else if (this.hit.collider.name == "yesTutorial")
                    {
                        // This chain depends on its start order. Each coroutine runs until its
                        // first yield in this sequence, ending with actions 1 and 0.
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(34));
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(4));
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(33));
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(1));
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(0));
                    }
                    else if (this.hit.collider.name == "charLoja")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(38));
                    }
                    else if (this.hit.collider.name == "itemLoja")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(17));
                    }
                    else if (this.hit.collider.name == "upgradeLoja")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(18));
                    }
                    else if (this.hit.collider.name == "musicaLoja")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(58));
                    }
                    else if (this.hit.collider.name == "moedaLoja")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(40));
                    }
                    else if (this.hit.collider.name == "next")
                    {
                        // next and previous start actions 19 and 20. Which page they change is
                        // decided inside executaAcao.
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(19));
                    }
                    else if (this.hit.collider.name == "previous")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(20));
                    }
                    else if (this.hit.collider.name == "buyPhoenix")
                    {
                        // Buying uses 21 to 24 and upgrading uses 27 to 30, in the same order:
                        // Phoenix, Impu, Garuda, Goldenbird. A new character needs entries in both
                        // groups and in the press list.
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(21));
                    }
                    else if (this.hit.collider.name == "buyImpu")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(22));
                    }
                    else if (this.hit.collider.name == "buyGaruda")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(23));
                    }
                    else if (this.hit.collider.name == "buyGoldenbird")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(24));
                    }
                    else if (this.hit.collider.name == "upgradePhoenix")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(27));
                    }
                    else if (this.hit.collider.name == "upgradeImpu")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(28));
                    }
                    else if (this.hit.collider.name == "upgradeGaruda")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(29));
                    }
                    else if (this.hit.collider.name == "upgradeGoldenbird")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(30));
                    }
                    else if (this.hit.collider.name == "Leadboards")
                    {
                        // These buttons only play the coming-soon animation. They need a Legacy
                        // Animation component on the comingsoon object.
                        this.comingsoon.animation.Play();
                    }
                    else if (this.hit.collider.name == "Achievments")
                    {
                        this.comingsoon.animation.Play();
                    }
                    else if (this.hit.collider.name == "Missions")
                    {
                        this.comingsoon.animation.Play();
                    }
                    else if (this.hit.collider.name == "Select")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(35));
                    }
                    else if (this.hit.collider.name == "Standard")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(36));
                    }
                    else if (this.hit.collider.name == "Survival")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(37));
                    }
                    else if (this.hit.collider.name == "Menu Select Back")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(1));
                    }
                    else if (this.hit.collider.name == "Play Select")
                    {
                        // Play Select runs the same last two actions that yesTutorial ends with:
                        // 1, then 0.
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(1));
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(0));
                    }
                    else if (this.hit.collider.name == "Change Select")
                    {
                        // 39 starts first, then 38, the same action charLoja starts on its own.
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(39));
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(38));
                    }
                    else if (this.hit.collider.name == "Buy1")
                    {
                        // Buy1 to Buy4 map to the consecutive actions 41 to 44.
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(41));
                    }
                    else if (this.hit.collider.name == "Buy2")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(42));
                    }
                    else if (this.hit.collider.name == "Buy3")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(43));
                    }
                    else if (this.hit.collider.name == "Buy4")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(44));
                    }
                    else if (this.hit.collider.name == "Creditos")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(45));
                    }
                    else if (this.hit.collider.name == "Menu Creditos Back")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(1));
                    }
                    else if (this.hit.collider.name == "SocialFacebook")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(46));
                    }
                    else if (this.hit.collider.name == "SocialTwitter")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(47));
                    }
                    else if (this.hit.collider.name == "Socialg+")
                    {
                        // Socialg+ starts action 1, the one the back buttons use, while the other
                        // two social buttons start 46 and 47.
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(1));
                    }
                    else if (this.hit.collider.name == "okPopupItem")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(50));
                    }
                    else if (this.hit.collider.name == "okPopupBoost")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(55));
                    }
                    else if (this.hit.collider.name == "BuyHayate")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(56));
                    }
                    else if (this.hit.collider.name == "BuyTomoe")
                    {
                        this.StartCoroutine(this.controladorMudancaMenus.executaAcao(57));
                    }
                }
            }

            // The pause GUITexture is hit-tested directly instead of by raycast. It only fires on
            // release, while enabled and active, and after the cooldown has passed 0.7.
            if (toque.phase != TouchPhase.Stationary && this.pauseButton.gameObject.active && this.pauseButton.HitTest(toque.position) && this.pauseButton.enabled && this.countAction > 0.7f && toque.phase == TouchPhase.Ended)
            {
                // Resetting here means a second release on the pause button has to wait for the
                // cooldown to pass 0.7 again.
                this.countAction = 0f;
                this.pauseGame();
            }

            // The hit flag is cleared every handled frame, so each new press has to raycast again.
            this.acertou = false;
        }
    }

    /// <summary>
    /// This forwards item purchases to the menu controller for callers that only hold this
    /// component.
    /// </summary>
    public virtual void comprarItem(int item)
    {
        // The field is set in Start, so a call before Start has run finds it null.
        this.controladorMudancaMenus.comprarItem(item);
    }
}
