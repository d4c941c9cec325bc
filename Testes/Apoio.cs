using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine stand-in is one static world: tests take turns.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as Exemplo starts it, on a fresh data folder, driven with the player's commands; and a
/// player that strikes, jumps and rolls at what comes and fights the drone.
/// </summary>
public static class Partida
{
	public static string Pasta { get; private set; }

	/// <summary>Starts the program on a fresh data folder; salvo holds keys an earlier start left.</summary>
	public static void Abrir(int semente = 3, params (string chave, int valor)[] salvo)
	{
		Pasta = Path.Combine(Path.GetTempPath(), "jogo-testes", Guid.NewGuid().ToString("N"));
		Reabrir(semente, salvo);
	}

	/// <summary>Starts the program again on the same data folder.</summary>
	public static void Reabrir(int semente = 3, params (string chave, int valor)[] salvo)
	{
		Motor.Reiniciar();
		atendidas.Clear();
		UnityEngine.Random.seed = semente;
		Application.persistentDataPath = Pasta;
		foreach (var (chave, valor) in salvo) PlayerPrefs.SetInt(chave, valor);
		PlayerPrefs.Save();
		Cenas.Registrar();
		Application.LoadLevel(0);
		Motor.Quadro();
	}

	/// <summary>Opens the game and waits for the main menu.</summary>
	public static void Menu(int semente = 3, params (string chave, int valor)[] salvo)
	{
		Abrir(semente, salvo);
		C("wait 6.5");
	}

	/// <summary>From the main menu, taps IniciaJogo and waits out the intro.</summary>
	public static void Correr(int semente = 3, params (string chave, int valor)[] salvo)
	{
		Menu(semente, salvo.Append(("jogarTutorial", 0)).ToArray());
		C("tap IniciaJogo");
		C("wait 8.5");
	}

	public static string C(string linha) { return Jogador.Executar(linha); }

	/// <summary>The screen, without the positions that a player reads to dodge.</summary>
	public static string Tela() { return System.Text.RegularExpressions.Regex.Replace(C("screen"), @" at \([^)]*\)", ""); }

	public static T Achar<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

	public static ControladorAcoes Heroi { get { return Achar<ControladorAcoes>(); } }
	public static SaveSystem Salvo { get { return Achar<SaveSystem>(); } }

	/// <summary>The walls on the track, nearest first.</summary>
	public static IEnumerable<GameObject> Paredes()
	{
		return GameObject.FindGameObjectsWithTag("Paredes").Where(p => p.transform.position.y < 20)
			.OrderBy(p => p.transform.position.x);
	}

	static readonly HashSet<GameObject> atendidas = new HashSet<GameObject>();

	/// <summary>Plays that many seconds, or until parar says so, reacting to what comes as a player would.</summary>
	public static void Jogar(float segundos, Func<bool> parar = null)
	{
		for (int i = 0; i < segundos * 60 && !Motor.Encerrado && (parar == null || !parar()); i++)
		{
			string tecla = Reagir();
			if (tecla != null) Input.Pressionar(tecla);
			Motor.Quadro();
		}
	}

	static string Reagir()
	{
		ControladorAcoes heroi = Heroi;
		if (heroi.estaMorto || Time.timeScale == 0) return null;
		float hx = heroi.transform.position.x, rapidez = Achar<ControladorDisparaObstaculos>().getVelocidade();
		foreach (GameObject l in GameObject.FindGameObjectsWithTag("Laser"))
		{
			float dx = l.transform.position.x - hx;
			if (dx < 1.9f && dx > 0.4f && l.rigidbody.velocity.x < 0) return l.transform.position.y < 0.8f ? "space" : "b";
		}
		foreach (GameObject b in GameObject.FindGameObjectsWithTag("Buraco"))
			if (b.transform.position.x - hx < 1.85f && b.transform.position.x - hx > 1.3f) return "space";
		foreach (GameObject p in Paredes())
		{
			float x = p.transform.position.x, y = p.transform.position.y, dx = x - hx;
			if (dx > 3.5f) atendidas.Remove(p);
			if (atendidas.Contains(p) || dx < 0.3f) continue;
			// Where it stands while it crosses the hero's body (from 0.5 ahead to 0.5 behind).
			Vector3 v = p.rigidbody.velocity;
			float inclinacao = v.x < -0.1f ? v.y / -v.x : 0, entra = y + inclinacao * (dx - 0.5f), sai = y + inclinacao * (dx + 0.5f);
			if (Math.Min(entra, sai) > 2.55f || Math.Max(entra, sai) < -1.2f) continue;
			float chegada = (entra + sai) / 2;
			int tipo = p.GetComponent<Paredes>().getTipo();
			bool desvio = tipo == 0;
			float alcance = desvio ? 1.5f : heroi.hasDoubts ? 2.26f + 0.55f * rapidez : 2.26f;
			if (dx > alcance) continue;
			// A jump can follow another move after 0.9 s, a roll after 1.1 s.
			if (desvio && heroi.getCountSameAction() < (chegada > 1 ? 1.1f : 0.9f)) return null;
			atendidas.Add(p);
			if (desvio) return chegada > 1 ? "b" : "space";
			bool alta = y > 1;
			return tipo == 2 || tipo == 4 ? (alta ? "a" : "z") : (alta ? "d" : "c");
		}
		// A Phoenix kept at hand: armed whenever there is one to arm.
		GUITexture phoenix = heroi.hudsItens[0];
		if (phoenix.gameObject.activeInHierarchy && phoenix.enabled && phoenix.texture == heroi.hudsAtivadas[0] && heroi.getCountSameAction() > 1) return "q";
		GameObject drone = GameObject.Find("drone");
		if (Achar<ControladorDisparaObstaculos>().droneOn && drone.transform.position.y < 5)
		{
			if (drone.transform.position.x - heroi.transform.position.x > 1.6f) return Time.frameCount % 2 == 0 ? "i" : null;
			if (heroi.getCountSameAction() >= 2) return "o";
		}
		return null;
	}
}
