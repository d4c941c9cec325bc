// Stand-in for UnityEngine's components and assets that the game's scripts touch: renderers and
// materials, textures, GUI elements, text meshes, camera, light, animation, audio, particles,
// rigidbody and box collider, raycasts. They keep their values and draw nothing; what a player
// would see or hear is kept for the host to print.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> cores = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> texturas = new Dictionary<string, Texture>();

		/// <summary>A blank material, as the scene's placeholders use.</summary>
		public Material() { }
		public Material(Material origem)
		{
			name = origem.name;
			foreach (var c in origem.cores) cores[c.Key] = c.Value;
			foreach (var t in origem.texturas) texturas[t.Key] = t.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture
		{
			get { return texturas.TryGetValue("_MainTex", out Texture t) ? t : null; }
			set { texturas["_MainTex"] = value; }
		}
		public Color GetColor(string propriedade)
		{
			return cores.TryGetValue(propriedade, out Color c) ? c : propriedade == "_Color" ? Color.white : Color.clear;
		}
		public void SetColor(string propriedade, Color cor) { cores[propriedade] = cor; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		byte[] pixels;

		public Texture2D(int largura, int altura) { width = largura; height = altura; pixels = new byte[largura * altura * 3]; }
		/// <summary>
		/// The format and mipmap flags are ignored. Every texture here holds 3 bytes per pixel, so
		/// EncodeToPNG always writes RGB, whereas Unity keeps the format asked for and can encode
		/// its alpha.
		/// </summary>
		public Texture2D(int largura, int altura, TextureFormat formato, bool mipmap) : this(largura, altura) { }

		/// <summary>Nothing is rendered here, so the pixels read from the screen are black.</summary>
		public void ReadPixels(Rect origem, int x, int y)
		{
			for (int j = y; j < Math.Min(height, y + (int)origem.height); j++)
				Array.Clear(pixels, (j * width + x) * 3, Math.Max(0, Math.Min(width - x, (int)origem.width)) * 3);
		}

		/// <summary>
		/// Does nothing here, whereas Unity uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }

		/// <summary>A real PNG (8-bit RGB) of the texture's pixels.</summary>
		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var cabecalho = new MemoryStream();
			Grande(cabecalho, (uint)width);
			Grande(cabecalho, (uint)height);
			cabecalho.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			Pedaco(png, "IHDR", cabecalho.ToArray());
			var dados = new MemoryStream();
			using (var z = new ZLibStream(dados, CompressionLevel.Optimal, true))
				for (int j = height - 1; j >= 0; j--)
				{
					z.WriteByte(0);
					z.Write(pixels, j * width * 3, width * 3);
				}
			Pedaco(png, "IDAT", dados.ToArray());
			Pedaco(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Grande(Stream s, uint v)
		{
			s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v);
		}

		static void Pedaco(Stream s, string tipo, byte[] dados)
		{
			byte[] corpo = System.Text.Encoding.ASCII.GetBytes(tipo).Concat(dados).ToArray();
			Grande(s, (uint)dados.Length);
			s.Write(corpo, 0, corpo.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in corpo)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			Grande(s, ~crc);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int largura, int altura, int profundidade) { width = largura; height = altura; }
	}

	public class Mesh : Object { }
	public class AudioClip : Object { }
	public class TextAsset : Object { public string text; }

	public class Renderer : Component
	{
		Material[] proprios = new Material[0];
		bool instanciados;
		bool ligado = true;

		public bool enabled { get { return ligado; } set { ligado = value; } }

		public Material sharedMaterial
		{
			get { return proprios.FirstOrDefault(); }
			set { proprios = new[] { value }; instanciados = false; }
		}

		// The renderer's own copies of its shared materials, made on first read.
		void Instanciar()
		{
			if (instanciados) return;
			if (proprios.Length == 0) proprios = new[] { new Material { name = gameObject.name } };
			proprios = proprios.Select(m => new Material(m) { name = m.name + " (Instance)" }).ToArray();
			instanciados = true;
		}

		public Material material
		{
			get { Instanciar(); return proprios[0]; }
			set
			{
				Instanciar();
				proprios[0] = value;
			}
		}

		public Material[] materials
		{
			get { Instanciar(); return (Material[])proprios.Clone(); }
			set { proprios = (Material[])value.Clone(); instanciados = true; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class TrailRenderer : Renderer { public float time; }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		/// <summary>The rect placed at the object's position times the screen size, plus pixelInset.</summary>
		public bool HitTest(Vector3 ponto)
		{
			float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
			float x2 = x + pixelInset.width, y2 = y + pixelInset.height;
			return ponto.x >= Math.Min(x, x2) && ponto.x <= Math.Max(x, x2) && ponto.y >= Math.Min(y, y2) && ponto.y <= Math.Max(y, y2);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
	}

	public class Light : Behaviour { public Color color = Color.white; }

	public class Rigidbody : Component { public Vector3 velocity; }

	public class Collider : Component
	{
		bool ligado = true;
		public bool enabled { get { return ligado; } set { ligado = value; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The world-space box that holds this collider, turned and scaled with its object.</summary>
		internal (Vector3 min, Vector3 max) Limites()
		{
			Matrix4x4 m = transform.ParaMundo;
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 canto = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = m.MultiplyPoint(canto);
				for (int k = 0; k < 3; k++) { min[k] = Math.Min(min[k], p[k]); max[k] = Math.Max(max[k], p[k]); }
			}
			return (min, max);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray raio, out RaycastHit acerto, float distancia) { return Motor.Raio(raio, out acerto, distancia); }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public float minEmission, maxEmission;
	}

	/// <summary>A perspective camera with the screen's aspect; it looks along its object's forward.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public int cullingMask = -1;
		public RenderTexture targetTexture;
		Matrix4x4? projecao;

		public static Camera main
		{
			get
			{
				return Motor.Objetos.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float Aspecto { get { return (float)Screen.width / Screen.height; } }
		float Tangente { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Matrix4x4 projectionMatrix
		{
			// Uses fixed clip planes of 0.3 and 1000, which are Unity's defaults, since this
			// camera has no nearClipPlane or farClipPlane to read.
			get { return projecao ?? Matrix4x4.Perspective(fieldOfView, Aspecto, 0.3f, 1000f); }
			set { projecao = value; }
		}

		/// <summary>World to camera space, which looks down its negative z as in Unity.</summary>
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Matrix4x4 inverte = Matrix4x4.identity;
				inverte[2, 2] = -1;
				return inverte * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
			}
		}

		/// <summary>
		/// Draws nothing and leaves targetTexture untouched, whereas Unity renders the view into
		/// it.
		/// </summary>
		public void Render() { }

		public Ray ScreenPointToRay(Vector3 tela)
		{
			// The ray starts at the camera's position, whereas Unity's starts on the near clip
			// plane.
			Vector3 d = new Vector3((tela.x / Screen.width * 2 - 1) * Tangente * Aspecto, (tela.y / Screen.height * 2 - 1) * Tangente, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		public Vector3 ScreenToWorldPoint(Vector3 tela)
		{
			Vector3 d = new Vector3((tela.x / Screen.width * 2 - 1) * Tangente * Aspecto, (tela.y / Screen.height * 2 - 1) * Tangente, 1);
			return transform.position + transform.rotation * (d * tela.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 mundo)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (mundo - transform.position);
			return new Vector3((l.x / (l.z * Tangente * Aspecto) + 1) / 2 * Screen.width, (l.y / (l.z * Tangente) + 1) / 2 * Screen.height, l.z);
		}
	}

	/// <summary>A clip of the scene: its length (1 s unless the host sets it) and, where the host gives
	/// one, the pose it sets on its object at each moment (0 to 1).</summary>
	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		public Action<Transform, float> curva;
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1, weight = 1, time;
		public int layer;
		public WrapMode wrapMode;
		public bool enabled;
		internal readonly List<Transform> misturas = new List<Transform>();
		public float length { get { return clip.length; } }
		/// <summary>
		/// The transform is only recorded, since Avancar always runs the whole curve. Unity limits
		/// the state to that transform and its children.
		/// </summary>
		public void AddMixingTransform(Transform t) { misturas.Add(t); }
	}

	public sealed class Animation : Behaviour, System.Collections.IEnumerable
	{
		readonly Dictionary<string, AnimationState> estados = new Dictionary<string, AnimationState>();
		readonly List<AnimationState> fila = new List<AnimationState>();
		public AnimationClip clip;

		public AnimationState this[string nome]
		{
			get
			{
				// An unknown name here makes and keeps a new one-second state, whereas Unity
				// returns null.
				if (!estados.TryGetValue(nome, out AnimationState s))
					estados[nome] = s = new AnimationState { name = nome, clip = new AnimationClip { name = nome } };
				return s;
			}
		}

		public bool isPlaying { get { return estados.Values.Any(s => s.enabled); } }
		public System.Collections.IEnumerator GetEnumerator() { return estados.Values.ToList().GetEnumerator(); }
		public bool IsPlaying(string nome) { return estados.TryGetValue(nome, out AnimationState s) && s.enabled; }

		/// <summary>The default clip: the one in clip, or one named after the object.</summary>
		public bool Play() { return Play(clip != null ? clip.name : gameObject.name); }

		/// <summary>Starts the clip (a playing one goes on) and stops the others of its layer.</summary>
		public bool Play(string nome)
		{
			AnimationState s = this[nome];
			foreach (AnimationState o in estados.Values.Where(o => o != s && o.layer == s.layer && o.enabled).ToList()) Parar(o);
			if (!s.enabled) { s.enabled = true; s.time = 0; }
			// Always returns true, even for a name never added, whereas Unity returns false and
			// plays nothing when the clip is missing.
			return true;
		}

		/// <summary>
		/// Neither overload fades: the named clip takes over at once. Unity blends it in over the
		/// given duration, or 0.3 s when none is given.
		/// </summary>
		public void CrossFade(string nome) { Play(nome); }
		public void CrossFade(string nome, float duracao) { Play(nome); }

		/// <summary>Plays after the clip now playing on its layer ends.</summary>
		public AnimationState CrossFadeQueued(string nome)
		{
			AnimationState s = this[nome];
			if (estados.Values.Any(o => o.enabled && o.layer == s.layer)) fila.Add(s);
			else Play(nome);
			return s;
		}

		public void Stop()
		{
			fila.Clear();
			foreach (AnimationState s in estados.Values.Where(s => s.enabled).ToList()) Parar(s);
		}

		public void AddClip(AnimationClip c, string nome)
		{
			estados[nome] = new AnimationState { name = nome, clip = c };
		}

		void Parar(AnimationState s)
		{
			s.enabled = false;
			s.time = 0;
			if (s.clip.curva != null) s.clip.curva(transform, 1f);
		}

		internal void Avancar(float dt)
		{
			foreach (AnimationState s in estados.Values.Where(s => s.enabled).ToList())
			{
				s.time += dt * s.speed;
				bool repete = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.ClampForever;
				if (!repete && s.time >= s.length)
				{
					Parar(s);
					AnimationState proximo = fila.FirstOrDefault(f => f.layer == s.layer);
					if (proximo != null) { fila.Remove(proximo); Play(proximo.name); }
				}
				else if (s.clip.curva != null)
					s.clip.curva(transform, s.length > 0 ? s.time % s.length / s.length : 1f);
			}
		}
	}

	/// <summary>Nothing is heard; what is started goes in tocados for the host to show.</summary>
	public sealed class AudioSource : Behaviour
	{
		public static readonly List<string> tocados = new List<string>();
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = Tocar(clip); }
		/// <summary>
		/// Same as Stop here, whereas a paused Unity source resumes from where it was.
		/// </summary>
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip som) { Tocar(som); }
		/// <summary>
		/// The volume scale is ignored.
		/// </summary>
		public void PlayOneShot(AudioClip som, float volume) { Tocar(som); }
		// Unity plays no source that is disabled or on an inactive object.
		bool Tocar(AudioClip som)
		{
			if (!enabled || !gameObject.activeInHierarchy) return false;
			tocados.Add(som == null ? "(none)" : som.name);
			return true;
		}
	}
}
