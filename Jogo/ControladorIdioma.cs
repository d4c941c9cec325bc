/*
 * Fills on-screen TextMesh labels and public string fields with localized text, read from the
 * first node of the XmlNodeList held by a CarregaXml component on the scene object named
 * "CarregaXml". Awake does most of this, but only when the loaded scene is named "Game". In any
 * other scene it leaves everything as it is. defineIdiomaMainMenu is a separate entry point that
 * sets only the loading label. Each value is the InnerText of a child element looked up by tag
 * name, so the XML must contain every tag used here.
 */
using UnityEngine;
using System.Xml;

public class ControladorIdioma : MonoBehaviour {

	public XmlDocument xml;

	/// <summary>
	/// Labels assigned in the Inspector. Each one that Awake or defineIdiomaMainMenu writes to must
	/// be assigned, or setting its text throws.
	/// </summary>
	public TextMesh loadingText;
	public TextMesh tapForFreedomText;
	public TextMesh selectMenuText;
	public TextMesh shopMenuText;
	public TextMesh dificultySelectText;
	public TextMesh standardSelectText;
	public TextMesh survivalSelectText;
	public TextMesh playSelectText;
	public TextMesh changeSelectText;
	public TextMesh creditsText;
	public TextMesh createdByText;
	public TextMesh staffText;
	public TextMesh tutorial1Text;
	public TextMesh tutorial2Text;
	public TextMesh tutorial3Text;
	public TextMesh tutorial4Text;
	public TextMesh tutorial5Text;
	public TextMesh tutorial6Text;
	public TextMesh tutorialDrone0Text;
	public TextMesh tutorialDrone1Text;
	public TextMesh tutorialDrone2Text;
	public TextMesh metersText;
	public TextMesh goldText;
	public TextMesh highscoreEndText;
	public TextMesh newEndText;
	public TextMesh shopEndText;
	public TextMesh easyShopText;
	public TextMesh mediumShopText;
	public TextMesh hardShopText;
	public TextMesh shardShopText;
	public TextMesh selectedShopText;
	public TextMesh comingSoon1ShopText;
	public TextMesh comingSoon2ShopText;
	public TextMesh comingSoon3ShopText;
	public TextMesh descGoldenBirdText;
	public TextMesh descGarudaText;
	public TextMesh descImpuText;
	public TextMesh descPhoenixText;
	public TextMesh upGoldenBirdText;
	public TextMesh upGarudaText;
	public TextMesh upImpuText;
	public TextMesh upPhoenixText;
	public TextMesh removeads1Text;
	public TextMesh removeads2Text;
	public TextMesh removeads3Text;
	public TextMesh removeads4Text;
	public TextMesh buyGold1Text;
	public TextMesh buyGold2Text;
	public TextMesh buyGold3Text;
	public TextMesh buyGold4Text;
	public TextMesh preco1Text;
	public TextMesh preco2Text;
	public TextMesh preco3Text;
	public TextMesh preco4Text;
	public TextMesh precoD2Text;
	public TextMesh precoD3Text;
	public TextMesh precoD4Text;
	public TextMesh levelCompletedText;
	public TextMesh levelCompletedHighscoreText;
	public TextMesh shopPausedText;
	public TextMesh pausedText;
	public TextMesh yesQuitText;
	public TextMesh noQuitText;
	public TextMesh quitText;
	public TextMesh yesTText;
	public TextMesh noTText;
	public TextMesh tText;
	public TextMesh yesLText;
	public TextMesh noLText;
	public TextMesh LText;
	public TextMesh wellDoneText;
	public TextMesh popupBoostText;

	/// <summary>
	/// Awake only stores these strings. No code in this file displays them, so they hold text for
	/// other components to read after Awake has run.
	/// </summary>
	public string scoreMenu;
	public string highscore;
	public string easy;
	public string medium;

	public string popupPhoenix;
	public string popupImpu;
	public string popupGaruda;
	public string popupGoldenBird;

	public string instrucao0;
	public string instrucao1;
	public string finished;
	public string statistics;

	public string level1Phoenix;
	public string level2Phoenix;
	public string level3Phoenix;
	public string level4Phoenix;

	public string level1Impu;
	public string level2Impu;
	public string level3Impu;
	public string level4Impu;

	public string level1Garuda;
	public string level2Garuda;
	public string level3Garuda;
	public string level4Garuda;

	public string level1GoldenBird;
	public string level2GoldenBird;
	public string level3GoldenBird;
	public string level4GoldenBird;

	public string up2Phoenix;
	public string up3Phoenix;
	public string up4Phoenix;

	public string up2Garuda;
	public string up3Garuda;
	public string up4Garuda;

	public string unlock;

	/// <summary>
	/// selected and selecti come from different tags. selected reuses the "selectedShop" text that
	/// also goes on selectedShopText.
	/// </summary>
	public string selected;
	public string selecti;
	
	private string idioma = "pt-br";

	// Use this for initialization
	void Awake () {
		// In any scene other than "Game", Awake does nothing, so the labels keep the text they
		// were given in the scene.
		if(Application.loadedLevelName == "Game"){
			// GameObject.Find locates the loader by its exact name. If that object or its
			// CarregaXml component is missing, or listaXml holds no node yet when Awake runs, the
			// lookups below throw. Only d[0] is ever read, so any further nodes in the list are
			// ignored.
			XmlNodeList d = GameObject.Find("CarregaXml").GetComponent<CarregaXml>().listaXml;


			// Each d[0]["tag"] returns the first child element of node 0 with that name, or null
			// if there is none. In that case reading InnerText throws, and every assignment after
			// it in Awake is skipped. InnerText joins all text inside the element, so any markup
			// inside it is flattened.
			tapForFreedomText.text = 
			d[0]["tapForFreedom"].InnerText;

			scoreMenu = 
			d[0]["scoreMenu0"].InnerText;
			highscore = 
			d[0]["highscore"].InnerText;

			selectMenuText.text = 
			d[0]["select"].InnerText;

			shopMenuText.text = 
			d[0]["shop"].InnerText;

			dificultySelectText.text = 
			d[0]["dificulty"].InnerText;

			easy = 
			d[0]["easy"].InnerText;
			medium = 
			d[0]["medium"].InnerText;

			standardSelectText.text = 
			d[0]["standard"].InnerText;

			survivalSelectText.text = 
			d[0]["survival"].InnerText;

			playSelectText.text = 
			d[0]["play"].InnerText;

			changeSelectText.text = 
			d[0]["change"].InnerText;
		                
			creditsText.text = 
			d[0]["credits"].InnerText;

			createdByText.text = 
			d[0]["createdBy"].InnerText;

			staffText.text = 
			d[0]["staff"].InnerText;

			popupPhoenix =  
			d[0]["popupPhoenix"].InnerText;

			popupImpu = 
			d[0]["popupImpu"].InnerText;

			popupGaruda =  
			d[0]["popupGaruda"].InnerText;

			popupGoldenBird 
			= 
			d[0]["popupGoldenBird"].InnerText;

			tutorial1Text.text = 
			d[0]["tutorial1Text"].InnerText;

			tutorial2Text.text = 
			d[0]["tutorial2Text"].InnerText;

			tutorial3Text.text = 
			d[0]["tutorial3Text"].InnerText;

			tutorial4Text.text = 
			d[0]["tutorial4Text"].InnerText;

			tutorial5Text.text = 
			d[0]["tutorial5Text"].InnerText;

			tutorial6Text.text =
			d[0]["tutorial6Text"].InnerText;

			tutorialDrone0Text.text = 
			d[0]["tutorialDrone0Text"].InnerText;

			tutorialDrone1Text.text = 
			d[0]["tutorialDrone1Text"].InnerText;

			tutorialDrone2Text.text =
			d[0]["tutorialDrone2Text"].InnerText;

			instrucao0 = 
			d[0]["instrucao0"].InnerText;
			instrucao1 =
			d[0]["instrucao1"].InnerText;

			finished = 
			d[0]["finished"].InnerText;
			statistics = 
			d[0]["statistics"].InnerText;
		

			metersText.text = 
			d[0]["meters"].InnerText;

			goldText.text = 
			d[0]["gold"].InnerText;

			highscoreEndText.text = 
			d[0]["highscoreEnd"].InnerText;

			// The "shop" entry feeds three labels (menu, end screen and pause screen), so editing
			// that one entry changes all three.
			shopEndText.text = 
			d[0]["shop"].InnerText;
			easyShopText.text = 
			d[0]["easyShop"].InnerText;
			mediumShopText.text = 
			d[0]["mediumShop"].InnerText;

			selectedShopText.text = 
			d[0]["selectedShop"].InnerText;

			comingSoon1ShopText.text = 
			d[0]["comingSoonShop"].InnerText;

			descGoldenBirdText.text = 
			d[0]["descGoldenBird"].InnerText;
			descGarudaText.text = 
			d[0]["descGaruda"].InnerText;
			descImpuText.text =
			d[0]["descImpu"].InnerText;
			descPhoenixText.text = 
			d[0]["descPhoenix"].InnerText;
			level1Phoenix = 
			d[0]["level1Phoenix"].InnerText;
			level2Phoenix = 
			d[0]["level2Phoenix"].InnerText;
			level3Phoenix = 
			d[0]["level3Phoenix"].InnerText;
			level4Phoenix =
			d[0]["level4Phoenix"].InnerText;
			
			level1Impu = 
			d[0]["level1Impu"].InnerText;
			level2Impu = 
			d[0]["level2Impu"].InnerText;
			level3Impu = 
			d[0]["level3Impu"].InnerText;
			level4Impu = 
			d[0]["level4Impu"].InnerText;

			level1Garuda = 
			d[0]["level1Garuda"].InnerText;
			level2Garuda = 
			d[0]["level2Garuda"].InnerText;
			level3Garuda =
			d[0]["level3Garuda"].InnerText;
			level4Garuda =
			d[0]["level4Garuda"].InnerText;
			
			level1GoldenBird =
			d[0]["level1GoldenBird"].InnerText;
			level2GoldenBird = 
			d[0]["level2GoldenBird"].InnerText;
			level3GoldenBird = 
			d[0]["level3GoldenBird"].InnerText;
			level4GoldenBird = 
			d[0]["level4GoldenBird"].InnerText;

			upGoldenBirdText.text = 
			d[0]["upGoldenBird"].InnerText;

			upGarudaText.text = 
			d[0]["upGaruda"].InnerText;

			upImpuText.text = 
			d[0]["upImpu"].InnerText;

			upPhoenixText.text = 
			d[0]["upPhoenix"].InnerText;

			up2Phoenix = 
			d[0]["up2Phoenix"].InnerText;
			up3Phoenix = 
			d[0]["up3Phoenix"].InnerText;
			up4Phoenix = 
			d[0]["up4Phoenix"].InnerText;

			up2Garuda =
			d[0]["up2Garuda"].InnerText;
			up3Garuda = 
			d[0]["up3Garuda"].InnerText;
			up4Garuda = 
			d[0]["up4Garuda"].InnerText;

			// One "removeads" entry labels all four buttons, and "buy" below works the same way.
			// If the XML holds <buy>X</buy>, buyGold1Text through buyGold4Text all show "X".
			removeads1Text.text = 
			d[0]["removeads"].InnerText;
			removeads2Text.text =
			d[0]["removeads"].InnerText;
			removeads3Text.text = 
			d[0]["removeads"].InnerText;
			removeads4Text.text = 
			d[0]["removeads"].InnerText;

			buyGold1Text.text = 
			d[0]["buy"].InnerText;
			buyGold2Text.text = 
			d[0]["buy"].InnerText;
			buyGold3Text.text = 
			d[0]["buy"].InnerText;
			buyGold4Text.text = 
			d[0]["buy"].InnerText;
			// Prices are read as plain text, so any currency symbol or formatting has to be in the
			// XML itself.
			preco1Text.text = 
			d[0]["preco1"].InnerText;
			preco2Text.text = 
			d[0]["preco2"].InnerText;
			preco3Text.text = 
			d[0]["preco3"].InnerText;
			preco4Text.text = 
			d[0]["preco4"].InnerText;
			precoD2Text.text = 
			d[0]["precoD2"].InnerText;
			precoD3Text.text = 
			d[0]["precoD3"].InnerText;
			precoD4Text.text = 
			d[0]["precoD4"].InnerText;

			levelCompletedText.text = 
			d[0]["levelCompleted"].InnerText;

			// Reuses the "highscoreEnd" entry, so the level-completed screen and the end screen
			// show the same highscore caption.
			levelCompletedHighscoreText.text = 
			d[0]["highscoreEnd"].InnerText;

			shopPausedText.text = 
			d[0]["shop"].InnerText;

			pausedText.text = 
			d[0]["paused"].InnerText;

			// The "yes" and "no" entries are shared by three dialogs: quit, tutPop and lojaPop.
			yesQuitText.text = 
			d[0]["yes"].InnerText;

			noQuitText.text = 
			d[0]["no"].InnerText;

			quitText.text = 
			d[0]["quit"].InnerText;

			yesTText.text = 
			d[0]["yes"].InnerText;

			noTText.text = 
			d[0]["no"].InnerText;

			tText.text = 
			d[0]["tutPop"].InnerText;

			yesLText.text = 
			d[0]["yes"].InnerText;

			noLText.text = 
			d[0]["no"].InnerText;

			LText.text = 
			d[0]["lojaPop"].InnerText;

			wellDoneText.text = 
			d[0]["wellDone"].InnerText;

			popupBoostText.text = 
			d[0]["popupBoost"].InnerText;

			unlock = 
			d[0]["unlock"].InnerText;
			selecti = 
			d[0]["selecti"].InnerText;
			selected = //Selecionado
			d[0]["selectedShop"].InnerText;
		}
	}

	/// <summary>
	/// Sets only loadingText, without the scene check that Awake uses, so it works in any scene
	/// that has the loader object. It reads the same d[0] node and throws the same way if the
	/// "loading" tag is missing.
	/// </summary>
	public void defineIdiomaMainMenu(){
		XmlNodeList d = GameObject.Find("CarregaXml").GetComponent<CarregaXml>().listaXml;
		loadingText.text = 
		d[0]["loading"].InnerText;
	}
}
