// Stand-in for UnityEngine's static services the game's scripts call: Time, Input, Screen,
// Application, PlayerPrefs, Resources, Debug, Shader, RenderSettings, and the attributes and
// enums they name. The host sets what a device would give (screen size, touches, keys, data
// folder) and reads what the game leaves for the player (log lines, addresses opened).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum TextureFormat { RGB24 = 3 }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type tipo) { }
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
		public static int frameCount;
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		internal static void Reiniciar() { timeScale = 1; deltaTime = time = 0; frameCount = 0; }
	}

	public struct Touch
	{
		/// <summary>A touch as the host feeds it.</summary>
		public Touch(TouchPhase fase, Vector2 posicao) { phase = fase; position = posicao; }
		public TouchPhase phase { get; }
		public Vector2 position { get; }
	}

	public static class Input
	{
		static Touch[] toques = new Touch[0];
		static readonly HashSet<string> teclas = new HashSet<string>();

		/// <summary>The host gives this frame's touches; they last one frame.</summary>
		public static void Tocar(params Touch[] t) { toques = t; }
		/// <summary>The host presses a key (Unity's name: "d", "space", "escape") for one frame.</summary>
		public static void Pressionar(string tecla) { teclas.Add(tecla); }
		internal static void Limpar() { toques = new Touch[0]; teclas.Clear(); }

		public static int touchCount { get { return toques.Length; } }
		public static Touch[] touches { get { return (Touch[])toques.Clone(); } }
		public static Touch GetTouch(int i) { return toques[i]; }
		public static bool GetKeyDown(string tecla) { return teclas.Contains(tecla); }
		public static bool GetKeyDown(KeyCode tecla) { return teclas.Contains(tecla.ToString().ToLowerInvariant()); }
		public static bool anyKeyDown { get { return teclas.Count > 0; } }
		/// <summary>The device's tilt, as the host gives it (none by default).</summary>
		public static Vector3 acceleration { get; set; }
	}

	public static class Screen
	{
		public static int width = 960, height = 640, sleepTimeout;
	}

	public static class Application
	{
		public static readonly List<string> enderecosAbertos = new List<string>();
		static string dados;

		/// <summary>Where PlayerPrefs and screenshots go; the host sets it.</summary>
		public static string persistentDataPath
		{
			get { return dados ?? (dados = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".jogo")); }
			set { dados = value; }
		}

		public static string loadedLevelName { get; internal set; }

		internal static void Reiniciar() { enderecosAbertos.Clear(); loadedLevelName = null; }

		/// <summary>The level is loaded at the end of the frame, as in Unity.</summary>
		public static void LoadLevel(int indice) { Motor.PedirNivel(indice, null); }
		public static void LoadLevel(string nome) { Motor.PedirNivel(Motor.IndiceNivel(nome), null); }
		public static AsyncOperation LoadLevelAsync(string nome)
		{
			AsyncOperation op = new AsyncOperation();
			Motor.PedirNivel(Motor.IndiceNivel(nome), op);
			return op;
		}

		public static void Quit() { Motor.Sair(); }

		/// <summary>Opens nothing: the address is kept for the host to show.</summary>
		public static void OpenURL(string endereco) { enderecosAbertos.Add(endereco); }
	}

	/// <summary>Kept in the file PlayerPrefs.txt in persistentDataPath, one "key value" a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> valores;
		static string pasta;

		static string Arquivo { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Valores
		{
			get
			{
				if (valores == null || pasta != Application.persistentDataPath)
				{
					pasta = Application.persistentDataPath;
					valores = new Dictionary<string, int>();
					if (File.Exists(Arquivo))
						foreach (string linha in File.ReadAllLines(Arquivo))
						{
							int espaco = linha.LastIndexOf(' ');
							if (espaco > 0) valores[linha.Substring(0, espaco)] = int.Parse(linha.Substring(espaco + 1));
						}
				}
				return valores;
			}
		}

		internal static void Descarregar() { valores = null; }

		public static bool HasKey(string chave) { return Valores.ContainsKey(chave); }
		public static int GetInt(string chave) { return Valores.TryGetValue(chave, out int v) ? v : 0; }
		public static void SetInt(string chave, int valor) { Valores[chave] = valor; }
		public static void DeleteKey(string chave) { Valores.Remove(chave); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(Arquivo, Valores.Select(v => v.Key + " " + v.Value));
		}
	}

	public static class Resources
	{
		/// <summary>Reads the file Resources/&lt;path&gt;.* beside the program into a TextAsset.</summary>
		public static Object Load(string caminho)
		{
			string pasta = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(caminho) ?? "");
			string arquivo = Directory.Exists(pasta) ? Directory.GetFiles(pasta, Path.GetFileName(caminho) + ".*").FirstOrDefault() : null;
			return arquivo == null ? null : new TextAsset { name = Path.GetFileName(caminho), text = File.ReadAllText(arquivo) };
		}
	}

	public static class Debug
	{
		/// <summary>The lines logged, for the host to print.</summary>
		public static readonly List<string> linhas = new List<string>();
		public static void Log(object mensagem) { linhas.Add(mensagem + ""); }
		public static void LogException(Exception ex) { linhas.Add(ex.GetType().Name + ": " + ex.Message + ex.StackTrace?.Split('\n').FirstOrDefault()); }
	}

	public static class Shader
	{
		static readonly HashSet<string> palavras = new HashSet<string>();
		internal static void Reiniciar() { palavras.Clear(); }
		public static void EnableKeyword(string palavra) { palavras.Add(palavra); }
		public static void DisableKeyword(string palavra) { palavras.Remove(palavra); }
		public static bool IsKeywordEnabled(string palavra) { return palavras.Contains(palavra); }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}
}
