// Stand-in for the part of the Unity engine that runs the scripts: the scene's objects, the frame
// loop in simulated time (FixedUpdate, Update, coroutines, animation, LateUpdate, end of frame),
// message methods found by name, coroutines, plain trigger physics and level loading. The host
// (Exemplo, or a test) registers the levels, feeds the input and calls Quadro for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float segundos;
		public WaitForSeconds(float segundos) { this.segundos = segundos; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal Motor.Rotina rotina;
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Motor
	{
		public const float DuracaoQuadro = 1f / 60f;

		internal enum Espera { Quadro, Tempo, Fixo, FimDoQuadro, Filho, Operacao }

		internal sealed class Rotina
		{
			public MonoBehaviour dono;
			public IEnumerator passos;
			public string nome;
			public bool fim;
			public Espera espera;
			public int marca, quadro;
			public float ate;
			public AsyncOperation operacao;
			public readonly List<Rotina> pais = new List<Rotina>();
		}

		internal static readonly List<GameObject> Objetos = new List<GameObject>();
		internal static bool Carregando;
		internal static int versaoAtivacao;
		static readonly List<Rotina> rotinas = new List<Rotina>();
		static readonly List<KeyValuePair<string, Action>> niveis = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> contatos = new HashSet<(Collider, Collider)>();
		static int quadro, marca;
		static float acumuladoFixo;
		static int nivelPedido = -1;
		static AsyncOperation operacaoPedida;

		/// <summary>True once Application.Quit was called: the host stops its loop.</summary>
		public static bool Encerrado { get; internal set; }

		/// <summary>Unscaled simulated seconds since the start.</summary>
		public static float TempoReal { get; private set; }

		/// <summary>Empties the scene and every engine setting, for a new start in the same process.</summary>
		public static void Reiniciar()
		{
			foreach (GameObject g in Objetos) g.destruido = true;
			Objetos.Clear();
			versaoAtivacao++;
			rotinas.Clear();
			niveis.Clear();
			contatos.Clear();
			quadro = marca = 0;
			acumuladoFixo = TempoReal = 0;
			nivelPedido = -1;
			operacaoPedida = null;
			Encerrado = false;
			Time.Reiniciar();
			Input.Limpar();
			Application.Reiniciar();
			PlayerPrefs.Descarregar();
			Debug.linhas.Clear();
			AudioSource.tocados.Clear();
			Shader.Reiniciar();
			RenderSettings.ambientLight = Color.black;
			Unibiller.Reiniciar();
			AdMobUnityPlugin.Reiniciar();
		}

		/// <summary>Registers the next level index under that name; construir lays out its objects.</summary>
		public static void RegistrarNivel(string nome, Action construir)
		{
			niveis.Add(new KeyValuePair<string, Action>(nome, construir));
		}

		internal static int IndiceNivel(string nome) { return niveis.FindIndex(n => n.Key == nome); }

		internal static void PedirNivel(int indice, AsyncOperation operacao)
		{
			nivelPedido = indice;
			operacaoPedida = operacao;
		}

		static void CarregarNivel(int indice)
		{
			foreach (GameObject g in Objetos.Where(o => o.transform.parent == null && !o.permanente).ToList()) Destruir(g);
			int primeiro = Objetos.Count;
			Carregando = true;
			try { niveis[indice].Value(); }
			finally { Carregando = false; }
			Application.loadedLevelName = niveis[indice].Key;
			foreach (GameObject g in Objetos.Skip(primeiro).Where(o => o.transform.parent == null).ToList()) Despertar(g);
		}

		internal static void Registrar(GameObject g) { Objetos.Add(g); }

		internal static IEnumerable<GameObject> Arvore(GameObject g)
		{
			yield return g;
			foreach (Transform f in g.transform.filhos.ToList())
				foreach (GameObject d in Arvore(f.gameObject)) yield return d;
		}

		static IEnumerable<MonoBehaviour> Scripts(GameObject g) { return g.componentes.OfType<MonoBehaviour>().ToList(); }

		/// <summary>Awake, then OnEnable, for the active scripts under g that have not had them.</summary>
		internal static void Despertar(GameObject g)
		{
			if (Carregando) return;
			foreach (GameObject o in Arvore(g).ToList())
				foreach (MonoBehaviour m in Scripts(o))
				{
					if (!o.activeInHierarchy || !m.Vivo) continue;
					if (!m.acordou)
					{
						m.acordou = true;
						Mensagem(m, "Awake");
					}
					if (m.enabled && !m.habilitou && o.activeInHierarchy)
					{
						m.habilitou = true;
						Mensagem(m, "OnEnable");
					}
				}
		}

		/// <summary>OnDisable for g's enabled scripts; its coroutines end, as when Unity deactivates an object.</summary>
		internal static void Desativado(GameObject g)
		{
			foreach (MonoBehaviour m in Scripts(g))
			{
				PararRotinas(m, null);
				Desabilitar(m);
			}
		}

		internal static void Desabilitar(MonoBehaviour m)
		{
			if (!m.habilitou) return;
			m.habilitou = false;
			Mensagem(m, "OnDisable");
		}

		internal static void Destruir(GameObject g)
		{
			if (g.destruido) return;
			foreach (GameObject o in Arvore(g).ToList())
			{
				if (o.activeInHierarchy) Desativado(o);
				foreach (MonoBehaviour m in Scripts(o)) PararRotinas(m, null);
			}
			foreach (GameObject o in Arvore(g).ToList())
			{
				o.destruido = true;
				Objetos.Remove(o);
			}
			versaoAtivacao++;
			if (g.transform.parent != null) g.transform.parent.filhos.Remove(g.transform);
		}

		/// <summary>A copy of g with its children and components, fields pointing inside g remapped.</summary>
		internal static GameObject Copiar(GameObject g, Transform pai)
		{
			var mapa = new Dictionary<object, object>();
			GameObject copia = CopiarArvore(g, pai, mapa);
			foreach (Component c in mapa.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v != null && mapa.TryGetValue(v, out object novo)) f.SetValue(c, novo);
					}
			return copia;
		}

		static GameObject CopiarArvore(GameObject g, Transform pai, Dictionary<object, object> mapa)
		{
			bool carregando = Carregando;
			Carregando = true;
			GameObject c = new GameObject(g.name) { tag = g.tag, ativo = g.ativo };
			Carregando = carregando;
			mapa[g] = c;
			mapa[g.transform] = c.transform;
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localRotation = g.transform.localRotation;
			c.transform.localScale = g.transform.localScale;
			if (pai != null) { c.transform.parent = pai; c.transform.localPosition = g.transform.localPosition; }
			foreach (Component comp in g.componentes.Skip(1))
			{
				// Components are copied field by field, so arrays, lists and other objects outside
				// g stay shared between the original and the copy. Unity's Instantiate gives the
				// copy its own serialized arrays and lists.
				Component novo = (Component)Clonar(comp);
				novo.gameObject = c;
				if (novo is MonoBehaviour m) m.acordou = m.habilitou = m.comecou = false;
				c.componentes.Add(novo);
				mapa[comp] = novo;
			}
			foreach (Transform f in g.transform.filhos.ToList()) CopiarArvore(f.gameObject, c.transform, mapa);
			return c;
		}

		static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		internal static object Clonar(object o) { return clone.Invoke(o, null); }

		internal static MethodInfo Metodo(Type tipo, string nome)
		{
			if (metodos.TryGetValue((tipo, nome), out MethodInfo m)) return m;
			for (Type t = tipo; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == nome);
			return metodos[(tipo, nome)] = m;
		}

		/// <summary>Calls the script's method of that name, if it has one; one returning IEnumerator runs as a coroutine.</summary>
		internal static void Mensagem(MonoBehaviour m, string nome, params object[] args)
		{
			MethodInfo mi = Metodo(m.GetType(), nome);
			if (mi == null) return;
			try
			{
				object r = mi.Invoke(m, mi.GetParameters().Length == 0 ? null : args);
				if (r is IEnumerator e) Iniciar(m, e, null);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
		}

		internal static Coroutine Iniciar(MonoBehaviour dono, IEnumerator passos, string nome)
		{
			Rotina r = new Rotina { dono = dono, passos = passos, nome = nome };
			if (!dono.gameObject.activeInHierarchy)
			{
				// Unity reports this as an error; here it is a plain log line.
				Debug.Log("Coroutine couldn't be started because the game object '" + dono.name + "' is inactive!");
				r.fim = true;
			}
			else
			{
				rotinas.Add(r);
				Passo(r);
			}
			return new Coroutine { rotina = r };
		}

		internal static void PararRotinas(MonoBehaviour dono, string nome)
		{
			foreach (Rotina r in rotinas.Where(x => x.dono == dono && (nome == null || x.nome == nome)).ToList()) Parar(r);
		}

		/// <summary>Stops the coroutine that runs those steps.</summary>
		internal static void PararRotina(MonoBehaviour dono, IEnumerator passos)
		{
			foreach (Rotina r in rotinas.Where(x => x.dono == dono && x.passos == passos).ToList()) Parar(r);
		}

		static void Parar(Rotina r)
		{
			r.fim = true;
			rotinas.Remove(r);
		}

		static void Passo(Rotina r)
		{
			bool continua;
			try { continua = r.passos.MoveNext(); }
			catch (Exception ex) { Debug.LogException(ex); continua = false; }
			if (r.fim) return;
			if (!continua)
			{
				r.fim = true;
				rotinas.Remove(r);
				foreach (Rotina pai in r.pais) if (!pai.fim) Passo(pai);
				return;
			}
			r.marca = marca;
			r.quadro = quadro;
			object atual = r.passos.Current;
			if (atual is WaitForSeconds w) { r.espera = Espera.Tempo; r.ate = Time.time + w.segundos; }
			else if (atual is WaitForFixedUpdate) r.espera = Espera.Fixo;
			else if (atual is WaitForEndOfFrame) r.espera = Espera.FimDoQuadro;
			else if (atual is AsyncOperation op) { r.espera = Espera.Operacao; r.operacao = op; }
			else if (atual is Coroutine c && !c.rotina.fim) { r.espera = Espera.Filho; c.rotina.pais.Add(r); }
			else r.espera = Espera.Quadro;
		}

		static void Retomar(params Espera[] tipos)
		{
			marca++;
			foreach (Rotina r in rotinas.ToList())
			{
				if (r.fim || r.marca >= marca || !tipos.Contains(r.espera)) continue;
				if (!r.dono.Vivo || !r.dono.gameObject.activeInHierarchy) { PararRotinas(r.dono, null); continue; }
				if (r.espera != Espera.Fixo && r.espera != Espera.FimDoQuadro && r.quadro >= quadro) continue;
				if (r.espera == Espera.Tempo && Time.time < r.ate) continue;
				if (r.espera == Espera.Operacao && !r.operacao.isDone) continue;
				Passo(r);
			}
		}

		static List<T> Ativos<T>() where T : Component
		{
			var lista = new List<T>();
			foreach (GameObject g in Objetos)
				if (g.activeInHierarchy)
					foreach (Component c in g.componentes) if (c is T t) lista.Add(t);
			return lista;
		}

		static List<MonoBehaviour> Ativos() { return Ativos<MonoBehaviour>(); }

		static void ParaTodos(string nome)
		{
			foreach (MonoBehaviour m in Ativos())
				if (m.Vivo && m.enabled && m.comecou && m.gameObject.activeInHierarchy) Mensagem(m, nome);
		}

		/// <summary>Runs one frame of 1/60 s of unscaled time.</summary>
		public static void Quadro()
		{
			if (Encerrado) return;
			quadro++;
			Time.frameCount = quadro;
			TempoReal += DuracaoQuadro;
			foreach (MonoBehaviour m in Ativos())
				if (m.acordou && m.enabled && !m.comecou && m.Vivo && m.gameObject.activeInHierarchy)
				{
					m.comecou = true;
					Mensagem(m, "Start");
				}

			// Every frame here is exactly 1/60 s and the fixed steps are never capped. In Unity
			// the frame time varies and is limited by maximumDeltaTime.
			acumuladoFixo += DuracaoQuadro * Time.timeScale;
			while (acumuladoFixo >= Time.fixedDeltaTime - 1e-6f)
			{
				acumuladoFixo -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				ParaTodos("FixedUpdate");
				Fisica(Time.fixedDeltaTime);
				Retomar(Espera.Fixo);
			}

			Time.deltaTime = DuracaoQuadro * Time.timeScale;
			Time.time += Time.deltaTime;
			ParaTodos("Update");
			Retomar(Espera.Quadro, Espera.Tempo, Espera.Operacao);
			foreach (Animation a in Ativos<Animation>()) if (a.enabled) a.Avancar(Time.deltaTime);
			ParaTodos("LateUpdate");
			foreach (Camera c in Ativos<Camera>())
				if (c.enabled) foreach (MonoBehaviour m in Scripts(c.gameObject)) if (m.enabled) Mensagem(m, "OnPreCull");
			Retomar(Espera.FimDoQuadro);
			Input.Limpar();

			if (nivelPedido >= 0)
			{
				int n = nivelPedido;
				AsyncOperation op = operacaoPedida;
				nivelPedido = -1;
				CarregarNivel(n);
				if (op != null) op.isDone = true;
			}
		}

		/// <summary>Runs frames for that many seconds of unscaled time, or until the game quits.</summary>
		public static void Rodar(float segundos)
		{
			for (int i = 0; i < Mathf.RoundToInt(segundos / DuracaoQuadro) && !Encerrado; i++) Quadro();
		}

		internal static void Sair()
		{
			foreach (MonoBehaviour m in Ativos()) Mensagem(m, "OnApplicationQuit");
			PlayerPrefs.Save();
			Encerrado = true;
		}

		static IEnumerable<BoxCollider> Colisores() { return Ativos<BoxCollider>().Where(c => c.enabled); }

		static readonly string[] gatilhos = { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" };

		static readonly Dictionary<Type, bool> ouvintes = new Dictionary<Type, bool>();

		static bool Ouve(Collider c)
		{
			foreach (Component m in c.gameObject.componentes)
			{
				Type t = m.GetType();
				if (!ouvintes.TryGetValue(t, out bool ouve)) ouvintes[t] = ouve = m is MonoBehaviour && gatilhos.Any(n => Metodo(t, n) != null);
				if (ouve) return true;
			}
			return false;
		}

		/// <summary>Moves rigidbodies by their velocity, then sends trigger messages for the boxes that meet, keep meeting or part.</summary>
		static void Fisica(float dt)
		{
			// Only velocity moves bodies here, with no gravity, drag, mass or collision response.
			// A Unity rigidbody falls under gravity by default and is pushed out of other
			// colliders.
			foreach (Rigidbody r in Ativos<Rigidbody>())
				r.transform.position = r.transform.position + r.velocity * dt;

			// Only enabled box colliders take part, and any two on different roots that overlap
			// will trigger, with or without a trigger flag or a rigidbody. Unity needs a trigger
			// collider and a rigidbody on at least one side.
			var caixas = Colisores().Select(c => (c, limites: c.Limites(), ouve: Ouve(c), raiz: c.transform.root)).ToList();
			var agora = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < caixas.Count; i++)
				for (int j = i + 1; j < caixas.Count; j++)
				{
					var a = caixas[i];
					var b = caixas[j];
					if ((!a.ouve && !b.ouve) || a.raiz == b.raiz || !Sobrepoe(a.limites, b.limites)) continue;
					agora.Add((a.c, b.c));
				}
			var vivos = new HashSet<Collider>(caixas.Select(x => (Collider)x.c));
			foreach (var par in agora) Avisar(par, contatos.Contains(par) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var par in contatos)
				if (!agora.Contains(par) && vivos.Contains(par.Item1) && vivos.Contains(par.Item2)) Avisar(par, "OnTriggerExit");
			contatos = agora;
		}

		static bool Sobrepoe((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
		{
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
		}

		static void Avisar((Collider a, Collider b) par, string mensagem)
		{
			if (!par.a.gameObject.activeInHierarchy || !par.b.gameObject.activeInHierarchy) return;
			// Only scripts on each collider's own object hear the message, whereas Unity also
			// tells the object holding the attached rigidbody.
			foreach (MonoBehaviour m in Scripts(par.a.gameObject)) if (m.enabled) Mensagem(m, mensagem, par.b);
			if (!par.a.gameObject.activeInHierarchy || !par.b.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour m in Scripts(par.b.gameObject)) if (m.enabled) Mensagem(m, mensagem, par.a);
		}

		/// <summary>The nearest enabled box that the ray meets within the distance.</summary>
		internal static bool Raio(Ray raio, out RaycastHit acerto, float distancia)
		{
			acerto = new RaycastHit();
			float melhor = distancia;
			foreach (BoxCollider c in Colisores())
			{
				Matrix4x4 paraLocal = c.transform.ParaMundo.inverse;
				if (paraLocal[3, 3] == 0) continue;
				Vector3 o = paraLocal.MultiplyPoint(raio.origin), d = paraLocal.MultiplyVector(raio.direction);
				Vector3 min = c.center - c.size / 2, max = c.center + c.size / 2;
				float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
				bool fora = false;
				for (int k = 0; k < 3 && !fora; k++)
				{
					if (Math.Abs(d[k]) < 1e-9f) { fora = o[k] < min[k] || o[k] > max[k]; continue; }
					float a = (min[k] - o[k]) / d[k], b = (max[k] - o[k]) / d[k];
					t0 = Math.Max(t0, Math.Min(a, b));
					t1 = Math.Min(t1, Math.Max(a, b));
				}
				// A ray that starts inside a box hits it at distance 0, because a negative t0 is
				// raised to 0. Unity's Raycast ignores colliders that contain its origin.
				if (fora || t1 < Math.Max(t0, 0)) continue;
				Vector3 ponto = c.transform.TransformPoint(o + d * Math.Max(t0, 0));
				float dist = (ponto - raio.origin).magnitude;
				if (dist <= melhor)
				{
					melhor = dist;
					acerto = new RaycastHit { collider = c, point = ponto, distance = dist };
				}
			}
			return acerto.collider != null;
		}
	}
}
