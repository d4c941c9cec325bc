// The start: does Unity's part. It registers the scenes, runs the frames and feeds the player's
// input, one command a line from standard input, until the input ends or the game quits.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--seed") UnityEngine.Random.seed = int.Parse(args[i + 1]);
			if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
		}
		Cenas.Registrar();
		Application.LoadLevel(0);
		Motor.Quadro();
		string linha;
		while (!Motor.Encerrado && (linha = Console.ReadLine()) != null) Console.Write(Jogador.Executar(linha));
		Console.WriteLine(Motor.Encerrado ? "(the game quit)" : "(end of input)");
	}
}

/// <summary>The player's commands: wait, key, touch, swipe, tap, screen.</summary>
public static class Jogador
{
	static float N(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one command line; returns what it prints.</summary>
	public static string Executar(string linha)
	{
		string[] p = linha.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#")) return "";
		try { return Executar(p, linha.Trim()); }
		catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException) { return "? " + linha + "\n"; }
	}

	static string Executar(string[] p, string linha)
	{
		switch (p[0])
		{
			case "wait": Motor.Rodar(N(p[1])); break;
			case "key": Input.Pressionar(p[1]); Motor.Quadro(); break;
			case "touch": Toque(new Vector2(N(p[1]), N(p[2]))); break;
			case "swipe":
				Vector2 a = new Vector2(N(p[1]), N(p[2]));
				Input.Tocar(new Touch(TouchPhase.Began, a)); Motor.Quadro();
				Vector2 b = a + new Vector2(N(p[3]), N(p[4]));
				Input.Tocar(new Touch(TouchPhase.Moved, b)); Motor.Quadro();
				Input.Tocar(new Touch(TouchPhase.Ended, b)); Motor.Quadro();
				break;
			case "tap":
				Vector2? ponto = Mira.Ponto(linha.Substring(4).Trim());
				if (ponto == null) return "not on screen: " + linha.Substring(4).Trim() + "\n";
				Toque(ponto.Value);
				break;
			case "screen": return Tela.Descrever();
			default: return "? " + linha + "\n";
		}
		return "";
	}

	static void Toque(Vector2 ponto)
	{
		Input.Tocar(new Touch(TouchPhase.Began, ponto)); Motor.Quadro();
		Input.Tocar(new Touch(TouchPhase.Ended, ponto)); Motor.Quadro();
	}
}
