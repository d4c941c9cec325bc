using System.Linq;
using UnityEngine;
using Xunit;
using static Partida;

/// <summary>
/// Menu tests tap named buttons through C, wait for animations and check the effects on
/// ControladorMudancaMenus, the save system, player prefs and the screen description. Each test
/// starts from a fresh menu set up with chosen prefs, so coin counts and levels can be traced from
/// known values. The strings checked against Tela() follow the lines built by Tela.Descrever, such
/// as "camera:" and "objects:".
/// </summary>
public class MenusTestes
{
	/// <summary>
	/// The scale a popup has when shown; when closed, popups are checked against zero scale.
	/// </summary>
	static readonly Vector3 aberto = new Vector3(0.31f, 0.24f, 0.041f);

	/// <summary>
	/// The controller is looked up again on each access, so the current scene's instance is always
	/// used.
	/// </summary>
	static ControladorMudancaMenus Menus { get { return Achar<ControladorMudancaMenus>(); } }

	static void Loja()
	{
		C("tap SideMenuArrow");
		// The waits let the side menu slide open before the shop button is tapped, and let the
		// shop finish opening.
		C("wait 1");
		C("tap Shop");
		C("wait 0.4");
	}

	[Fact]
	public void MainMenu()
	{
		Menu(3, ("highScoreTomoe", 1234));
		Assert.Equal("Highscore:\n1234m", Menus.highScoreValorMenu.text);
		// The social buttons stay hidden until the side arrow opens the menu.
		Assert.DoesNotContain("SocialFacebook", Tela());
		C("tap SideMenuArrow");
		C("wait 1");
		Assert.Contains("Options, Shop, Creditos, Leadboards, Achievments, Missions, SocialFacebook, SocialTwitter", Tela());

		C("tap Creditos");
		Assert.Contains("camera: CameraCreditos", Tela());
		C("tap Menu Creditos Back");
		Assert.Contains("camera: Main Camera (-0.57, -30.30, -3.00)", Tela());

		C("tap SocialFacebook");
		C("tap SocialTwitter");
		// Each social tap records one opened address, in tap order.
		Assert.Equal(2, Application.enderecosAbertos.Count);
		Assert.Contains("facebook.com", Application.enderecosAbertos[0]);
		Assert.Contains("twitter.com", Application.enderecosAbertos[1]);

		Animation emBreve = GameObject.Find("ComingSoon").animation;
		foreach (string botao in new[] { "Leadboards", "Achievments", "Missions" })
		{
			// Stopping first means that isPlaying can only be true if this button started the
			// animation.
			emBreve.Stop();
			C("tap " + botao);
			Assert.True(emBreve.isPlaying, botao);
		}

		// The arrow toggles the side menu, so a second tap brings the social buttons back.
		C("tap SideMenuArrow");
		C("wait 1");
		Assert.DoesNotContain("SocialFacebook", Tela());
		C("tap SideMenuArrow");
		C("wait 1");
		Assert.Contains("SocialFacebook", Tela());

		GameObject popup = Menus.popupQuit;
		// Escape opens the quit popup; noQuit shrinks it back to zero without ending the game,
		// while yesQuit ends it.
		C("key escape");
		C("wait 0.4");
		Assert.Equal(aberto, popup.transform.localScale);
		C("tap noQuit");
		C("wait 0.4");
		Assert.Equal(Vector3.zero, popup.transform.localScale);
		Assert.False(Motor.Encerrado);
		C("key escape");
		C("wait 0.4");
		C("tap yesQuit");
		Assert.True(Motor.Encerrado);
	}

	[Fact]
	public void Pause()
	{
		Correr();
		ControladorSons sons = Achar<ControladorSons>();
		GameObject hudPausa = Achar<ControladorAcoesMenus>().hudsMenuPaused;
		Assert.True(sons.audioMusica.isPlaying);

		C("tap pauseButton");
		string tela = Tela();
		Assert.Contains("text: [Paused]", tela);
		Assert.DoesNotContain("pauseButton", tela);
		// A time scale of zero freezes the run while the pause screen is up, and the music and
		// hero sounds stop.
		Assert.Equal(0, Time.timeScale);
		Assert.False(sons.audioMusica.isPlaying || sons.audioHero.isPlaying);

		// Tapping Pause on the pause screen resumes at normal speed and brings back the pause
		// button.
		C("tap Pause");
		Assert.False(hudPausa.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// What played before the pause plays again; the intro's footsteps, stopped before it, stay silent.
		Assert.True(sons.audioMusica.isPlaying && sons.audiHeroLoop.isPlaying);
		Assert.False(sons.audioHero.isPlaying);
		Assert.Contains("pauseButton", Tela());

		C("wait 0.4");
		// During a run, escape opens the pause screen just like the button does.
		C("key escape");
		Assert.True(hudPausa.activeInHierarchy);
		Assert.Equal(0, Time.timeScale);

		// Options from the pause screen moves to the menu camera; going back returns to the game
		// camera with the game still frozen.
		C("tap Options");
		Assert.Contains("camera: CameraMenu (100.00, 0.00, -10.00)", Tela());
		C("tap Menu Options Back");
		Assert.True(hudPausa.activeInHierarchy);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("camera: Main Camera (0.00, 1.00, -10.00)", Tela());

		// Home ends the run: the hero is dead, time runs again and the main menu buttons are back.
		C("tap Home");
		C("wait 0.4");
		Assert.False(hudPausa.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Heroi.estaMorto);
		Assert.Contains("objects: IniciaJogo, Select, SideMenuArrow", Tela());
	}

	[Fact]
	public void Shop()
	{
		// 500 + 100 + the 4500 of a first Garuda upgrade leave exactly the 3000 that Hayate costs.
		Menu(3, ("moedas", 8100));
		// Coins are traced from 8100 through each purchase to zero.
		Loja();
		SaveSystem salvo = Salvo;
		ControladorMudancaMenus menus = Menus;
		Assert.Contains("itemLoja (matAbaItemOn)", Tela());
		C("tap buyPhoenix");
		// Phoenix costs 500: 8100 - 500 = 7600, and the item count shows 1.
		Assert.Equal((7600, 1, "1"), (salvo.moedas, salvo.quantidadeLife, menus.qtdeItensLoja[0].text));
		C("tap next");
		C("wait 0.4");
		// The material names show which arrows are active on the second page.
		Assert.Contains("next (materialSetaOff), previous (materialSetaOn), buyGaruda, buyGoldenbird", Tela());
		C("tap buyGoldenbird");
		// Goldenbird costs 100: 7600 - 100 = 7500.
		Assert.Equal((7500, 1, "7500"), (salvo.moedas, salvo.quantidadeDoublePoints, menus.moedasGoldLoja.text));

		// The music tab opens its own page, and only that.
		C("tap musicaLoja");
		Assert.False(Motor.Encerrado);
		Assert.Contains("musicaLoja (matAbaMusicaOn)", Tela());
		Assert.True(menus.abaMusica.activeSelf && !menus.abaItem.activeSelf);

		C("tap upgradeLoja");
		C("wait 0.4");
		C("tap next");
		C("wait 0.4");
		Assert.Equal("4500", menus.precoUpgradeGaruda.text);
		C("tap upgradeGaruda");
		// The upgrade takes the 4500 shown before: 7500 - 4500 = 3000, and the next price shows
		// 8500.
		Assert.Equal((3000, 1, "8500"), (salvo.moedas, salvo.levelGaruda, menus.precoUpgradeGaruda.text));

		C("tap charLoja");
		C("wait 0.4");
		C("tap next");
		C("wait 0.4");
		C("tap BuyHayate");
		// Buying Hayate spends the last 3000 and also selects him, swapping the hero's mesh and
		// material and hiding Tomoe's extras.
		Assert.Equal((0, 1, 1), (salvo.moedas, salvo.hayateLiberado, salvo.heroiSelected));
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("hayateLiberado"), PlayerPrefs.GetInt("moedas")));
		Assert.Equal(menus.meshHayate, menus.meshHero.sharedMesh);
		Assert.Equal(menus.matHayate, menus.meshHero.materials[0]);
		Assert.False(menus.objetosTomoe[0].activeSelf);
		Assert.Equal("Selected", menus.textoBotaoHayate.text);

		C("tap previous");
		C("wait 0.4");
		C("tap BuyTomoe");
		// Switching between heroes that are already owned costs nothing, so the coins stay at
		// zero.
		Assert.Equal((0, 0), (salvo.heroiSelected, salvo.moedas));
		Assert.Equal(menus.matTomoe, menus.meshHero.materials[0]);
		Assert.True(menus.objetosTomoe[0].activeSelf);
		C("tap next");
		C("wait 0.4");
		C("tap BuyHayate");
		Assert.Equal((1, 0), (salvo.heroiSelected, salvo.moedas));

		C("tap Menu Loja Back");
		C("tap IniciaJogo");
		ControlaCenario cenario = Achar<ControlaCenario>();
		// Starting a run with Hayate selected gives the scenery Hayate's fog and floor materials.
		Assert.Equal(cenario.matFog1Hayate, cenario.fog1.sharedMaterial);
		Assert.Equal(cenario.matChaoHayate, cenario.chaoStandard[0].sharedMaterial);
	}

	[Fact]
	public void CoinPacks()
	{
		Menu(3, ("moedas", 100));
		Loja();
		C("tap moedaLoja");
		C("wait 0.4");
		SaveSystem salvo = Salvo;
		// No payment is armed, so all four packs are cancelled, each logs a cancellation, and
		// neither the coins nor the ad state change.
		for (int i = 1; i <= 4; i++) C("tap Buy" + i);
		Assert.Equal(100, salvo.moedas);
		Assert.Equal(4, Debug.linhas.Count(l => l.StartsWith("Purchase cancelled: ")));
		Assert.False(AdMobUnityPlugin.anunciosOcultos);
		Assert.False(PlayerPrefs.HasKey("remove_ads"));

		int[] ganhos = new int[4];
		for (int i = 1; i <= 4; i++)
		{
			int antes = salvo.moedas;
			// Arming a payment before each tap makes exactly that purchase succeed.
			Unibiller.PagarProximaCompra();
			C("tap Buy" + i);
			ganhos[i - 1] = salvo.moedas - antes;
		}
		// The packs add 2000, 4500, 12000 and 26000; with the starting 100 that makes 44600.
		Assert.Equal(new[] { 2000, 4500, 12000, 26000 }, ganhos);
		Assert.Equal("44600", Menus.moedasGoldLoja.text);
		Assert.Equal((44600, 1), (PlayerPrefs.GetInt("moedas"), PlayerPrefs.GetInt("remove_ads")));
		Assert.True(AdMobUnityPlugin.anunciosOcultos);
	}

	[Fact]
	public void ModeSelect()
	{
		// Hayate is selected, unlocked and finished, and has a survival high score of 2500.
		Menu(3, ("heroiSelected", 1), ("hayateLiberado", 1), ("zerouHayate", 1), ("highScoreHayate", 2500));
		ControladorMudancaMenus menus = Menus;
		ControlaCenario cenario = Achar<ControlaCenario>();
		C("tap Select");
		string tela = Tela();
		Assert.Contains("camera: CameraMenu (300.00, 0.00, -10.00)", tela);
		Assert.Contains("Standard (matBotaoOn), Survival (matBotaoOff)", tela);
		Assert.Equal(("Hayate", "Medium"), (menus.heroiSelect.text, menus.dificuldadeSelect.text));
		Assert.True(menus.heroiModeloSelect[1].activeSelf && !menus.heroiModeloSelect[0].activeSelf);
		// Standard mode shows the completed-level mark instead of a high score.
		Assert.True(menus.levelCompletedSelect.activeSelf);
		Assert.False(menus.highScoreValorSelect.gameObject.activeSelf);

		// Survival swaps to the grid walls, so the active wall list now points at the grid set,
		// and the mode is saved both in memory and in prefs.
		C("tap Survival");
		Assert.Contains("Standard (matBotaoOff), Survival (matBotaoOn)", Tela());
		Assert.False(menus.levelCompletedSelect.activeSelf);
		Assert.True(menus.highScoreTextoSelect.activeSelf);
		Assert.Equal("2500m", menus.highScoreValorSelect.text);
		Assert.True(cenario.paredesVetorGrid[0].transform.parent.gameObject.activeSelf);
		Assert.False(cenario.paredesVetorStandard[0].transform.parent.gameObject.activeSelf);
		Assert.Equal(cenario.paredesVetorGrid[3], cenario.paredesVetor[3]);
		Assert.Equal((1, 1), (Salvo.modoSelected, PlayerPrefs.GetInt("modoSelected")));

		// Change Select opens the shop on the character tab rather than the item tab.
		C("tap Change Select");
		Assert.Contains("camera: CameraMenu (200.00, 0.00, -10.00)", Tela());
		Assert.True(menus.abaChar.activeSelf);
		Assert.False(menus.abaItem.activeSelf);
		C("tap Menu Loja Back");
		C("tap Select");
		C("tap Standard");
		Assert.Equal(0, Salvo.modoSelected);
		Assert.True(cenario.paredesVetorStandard[0].transform.parent.gameObject.activeSelf);
		C("tap Play Select");
		Assert.Contains("analytics: jogo / Modo: 0 / 0", Tela());
		C("wait 1");
		Assert.False(menus.placaMain.activeSelf);
	}

	[Fact]
	public void Options()
	{
		Menu();
		ControladorMudancaMenus menus = Menus;
		AudioSource musica = Achar<ControladorSons>().audioMusica;
		C("tap SideMenuArrow");
		C("wait 1");
		C("tap Options");
		Assert.Contains("Menu Options Sound, Menu Options Music, Menu Options Tutorial, Menu Options Back", Tela());

		// Music off fades out rather than cutting: the track still plays at a lower volume, and it
		// stops by 0.3 s later.
		C("tap Menu Options Music");
		Assert.Equal("materialMusicOff", menus.hudMusic.renderer.sharedMaterial.name);
		Assert.Equal((false, 0), (Salvo.musicOn, PlayerPrefs.GetInt("musicOn")));
		Assert.True(musica.isPlaying);
		Assert.InRange(musica.volume, 0.5f, 0.99f);
		C("wait 0.3");
		Assert.False(musica.isPlaying);
		C("tap Menu Options Music");
		// Turning the music back on starts at a low volume and plays again within 0.3 s.
		Assert.InRange(musica.volume, 0.01f, 0.5f);
		C("wait 0.3");
		Assert.True(musica.isPlaying);
		Assert.Equal((true, 1), (Salvo.musicOn, PlayerPrefs.GetInt("musicOn")));

		C("tap Menu Options Sound");
		Assert.Equal("materialSoundOff", menus.hudSound.renderer.sharedMaterial.name);
		Assert.Equal((false, 0), (Salvo.soundOn, PlayerPrefs.GetInt("soundOn")));

		C("tap Menu Options Tutorial");
		Assert.Equal("materialTutorialOff", menus.hudTutorial.renderer.sharedMaterial.name);
		Assert.Equal(0, PlayerPrefs.GetInt("jogarTutorial"));
		// Re-enabling the tutorial sets jogarTutorial to 1 and resets tutorialDrone to 0.
		PlayerPrefs.SetInt("tutorialDrone", 1);
		C("tap Menu Options Tutorial");
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("jogarTutorial"), PlayerPrefs.GetInt("tutorialDrone")));

		C("tap Menu Options Back");
		Assert.Contains("camera: Main Camera (-0.57, -30.30, -3.00)", Tela());
	}

	[Fact]
	public void UpgradePrices()
	{
		Menu(3, ("moedas", 50000), ("levelZapdos", 1), ("levelGaruda", 2), ("levelDoublePoints", 3));
		ControladorMudancaMenus menus = Menus;
		SaveSystem salvo = Salvo;
		// The prices shown match the levels that were loaded; Goldenbird at level 3 shows no
		// price.
		Assert.Equal(("6980", "12858", "16500", ""),
			(menus.precoUpgradePhoenix.text, menus.precoUpgradeImpu.text, menus.precoUpgradeGaruda.text, menus.precoUpgradeGoldenbird.text));
		Loja();
		C("tap upgradeLoja");
		C("wait 0.4");
		// Each upgrade costs the price shown before the tap and shows the next one; after the last
		// level the text is empty.
		foreach (var (preco, seguinte) in new[] { (6980, "11780"), (11780, "20580"), (20580, "") })
		{
			int antes = salvo.moedas;
			C("tap upgradePhoenix");
			Assert.Equal(preco, antes - salvo.moedas);
			Assert.Equal(seguinte, menus.precoUpgradePhoenix.text);
		}
		// 50000 - 6980 - 11780 - 20580 = 10660, at level 3.
		Assert.Equal((3, 10660), (salvo.levelLife, salvo.moedas));
		Assert.Null(GameObject.Find("upgradeTextoPhoenix"));
		// At the top level the upgrade does nothing and opens no popup.
		C("tap upgradePhoenix");
		Assert.Equal((3, 10660), (salvo.levelLife, salvo.moedas));
		Assert.Equal(Vector3.zero, menus.popupLoja.transform.localScale);

		C("tap next");
		C("wait 0.4");
		C("tap upgradeGoldenbird");
		Assert.Equal((3, 10660), (salvo.levelDoublePoints, salvo.moedas));
		Assert.Equal((3, 10660), (PlayerPrefs.GetInt("levelLife"), PlayerPrefs.GetInt("moedas")));
		// No exception may have been logged by the upgrade taps at the top level.
		Assert.DoesNotContain(Debug.linhas, l => l.Contains("Exception"));
	}

	[Fact]
	public void PurchasesWithTooFewCoins()
	{
		Menu(3, ("moedas", 99));
		Loja();
		ControladorMudancaMenus menus = Menus;
		SaveSystem salvo = Salvo;
		Transform popup = menus.popupLoja.transform;
		// With 99 coins every path ends at the not-enough-coins popup, which noPopup closes each
		// time without any change.
		foreach (string[] toques in new[] { new[] { "next", "buyGoldenbird" }, new[] { "upgradeLoja", "upgradePhoenix" }, new[] { "charLoja", "next", "BuyHayate" } })
		{
			foreach (string t in toques) { C("tap " + t); C("wait 0.4"); }
			Assert.Equal(aberto, popup.localScale);
			C("tap noPopup");
			C("wait 0.4");
			Assert.Equal(Vector3.zero, popup.localScale);
		}
		Assert.Equal((99, 0, 0, 0, 0), (salvo.moedas, salvo.quantidadeDoublePoints, salvo.levelLife, salvo.hayateLiberado, salvo.heroiSelected));
		Assert.Equal(menus.meshTomoe, menus.meshHero.sharedMesh);

		C("tap BuyHayate");
		C("wait 0.4");
		// Agreeing in the popup sends the player to the coin tab and closes the popup.
		C("tap yesPopup");
		C("wait 0.4");
		Assert.True(menus.abaMoedas.activeSelf);
		Assert.Equal(Vector3.zero, popup.localScale);
	}
}
