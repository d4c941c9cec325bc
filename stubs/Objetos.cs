// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the members the game's scripts call. Objects live in the
// stand-in's scene (Motor.cs); rendering is not done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string nome = "";
		internal bool destruido;

		public virtual string name { get { return nome; } set { nome = value; } }

		internal virtual bool Vivo { get { return !destruido; } }

		static bool Nulo(Object o) { return ReferenceEquals(o, null) || !o.Vivo; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			if (Nulo(a) || Nulo(b)) return Nulo(a) && Nulo(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Nulo(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && Nulo(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original, Vector3 posicao, Quaternion rotacao)
		{
			// Only GameObject or Component originals are handled here, since anything else fails
			// the cast, unlike Unity, which can also instantiate other Object types such as
			// ScriptableObjects.
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			GameObject copia = Motor.Copiar(go, null);
			copia.transform.position = posicao;
			copia.transform.rotation = rotacao;
			Motor.Despertar(copia);
			return original is GameObject ? (Object)copia : copia.GetComponent(original.GetType());
		}

		/// <summary>
		/// Destroy acts at once in this stub, removing the object or component before the call
		/// returns, unlike Unity, which defers destruction until after the current frame's update
		/// loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is GameObject go) Motor.Destruir(go);
			else if (o is Component c) c.gameObject.Remover(c);
			else if (!ReferenceEquals(o, null)) o.destruido = true;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.permanente = true;
		}

		public static Object FindObjectOfType(Type tipo) { return FindObjectsOfType(tipo).FirstOrDefault(); }

		/// <summary>Components of the given type on active objects, as an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type tipo)
		{
			List<Component> achados = Motor.Objetos.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.componentes).Where(c => tipo.IsInstanceOfType(c)).ToList();
			Array r = Array.CreateInstance(tipo, achados.Count);
			for (int i = 0; i < achados.Count; i++) r.SetValue(achados[i], i);
			return (Object[])r;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> componentes = new List<Component>();
		internal bool ativo = true, permanente;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string nome)
		{
			name = nome;
			componentes.Add(new Transform { gameObject = this });
			Motor.Registrar(this);
		}

		public Transform transform { get { return (Transform)componentes[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return ativo; } }
		int versaoAtivo = -1;
		bool ativoNaArvore;

		// Kept until something is activated, deactivated, re-parented or destroyed.
		public bool activeInHierarchy
		{
			get
			{
				if (versaoAtivo != Motor.versaoAtivacao)
				{
					ativoNaArvore = Vivo && ativo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
					versaoAtivo = Motor.versaoAtivacao;
				}
				return ativoNaArvore;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool valor)
		{
			if (ativo == valor) return;
			List<GameObject> antes = Motor.Arvore(this).Where(g => g.activeInHierarchy).ToList();
			ativo = valor;
			Motor.versaoAtivacao++;
			if (valor) Motor.Despertar(this);
			else foreach (GameObject g in antes) Motor.Desativado(g);
		}

		public Component AddComponent(Type tipo)
		{
			Component c = (Component)Activator.CreateInstance(tipo);
			c.gameObject = this;
			componentes.Add(c);
			if (!Motor.Carregando && activeInHierarchy) Motor.Despertar(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal void Remover(Component c)
		{
			if (c is MonoBehaviour m) { Motor.PararRotinas(m, null); Motor.Desabilitar(m); }
			componentes.Remove(c);
			c.destruido = true;
		}

		public Component GetComponent(Type tipo) { return componentes.FirstOrDefault(tipo.IsInstanceOfType); }
		public T GetComponent<T>() where T : class { return componentes.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : class { return componentes.OfType<T>().ToArray(); }

		/// <summary>By class name, or the name of one of its base classes.</summary>
		public Component GetComponent(string tipo)
		{
			return componentes.FirstOrDefault(c =>
			{
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == tipo) return true;
				return false;
			});
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		/// <summary>By name, by path "a/b" (the end of the object's path) or "/root"; active objects only.</summary>
		public static GameObject Find(string nome)
		{
			bool raiz = nome.StartsWith("/");
			string[] partes = nome.Trim('/').Split('/');
			foreach (GameObject g in Motor.Objetos)
			{
				if (!g.activeInHierarchy) continue;
				Transform t = g.transform;
				bool bate = true;
				for (int i = partes.Length - 1; i >= 0 && bate; i--)
				{
					if (t == null || t.name != partes[i]) bate = false;
					else if (i > 0) t = t.parent;
				}
				if (bate && (!raiz || t.parent == null)) return g;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Motor.Objetos.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool Vivo { get { return !destruido && gameObject.Vivo; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }

		public Component GetComponent(Type tipo) { return gameObject.GetComponent(tipo); }
		public Component GetComponent(string tipo) { return gameObject.GetComponent(tipo); }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
		public Light light { get { return gameObject.light; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
	}

	public class Behaviour : Component
	{
		bool habilitado = true;
		public bool enabled
		{
			get { return habilitado; }
			set
			{
				if (habilitado == value) return;
				habilitado = value;
				if (!gameObject.activeInHierarchy || !(this is MonoBehaviour)) return;
				if (value) Motor.Despertar(gameObject);
				else Motor.Desabilitar((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool acordou, habilitou, comecou;

		public Coroutine StartCoroutine(IEnumerator rotina) { return Motor.Iniciar(this, rotina, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator rotina) { return StartCoroutine(rotina); }
		public Coroutine StartCoroutine(string metodo) { return StartCoroutine(metodo, null); }

		/// <summary>Starts the method of that name (private ones too) so StopCoroutine(name) can stop it.</summary>
		public Coroutine StartCoroutine(string metodo, object argumento)
		{
			MethodInfo m = Motor.Metodo(GetType(), metodo);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { argumento };
			return Motor.Iniciar(this, (IEnumerator)m.Invoke(this, args), metodo);
		}

		public void StopCoroutine(string metodo) { Motor.PararRotinas(this, metodo); }
		public void StopCoroutine(IEnumerator rotina) { Motor.PararRotina(this, rotina); }
		public void StopAllCoroutines() { Motor.PararRotinas(this, null); }
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 posLocal, escalaLocal = Vector3.one;
		Quaternion rotLocal = Quaternion.identity;
		Transform pai;
		internal readonly List<Transform> filhos = new List<Transform>();

		public Transform parent
		{
			get { return pai; }
			// Re-parenting here keeps world position and rotation but leaves localScale unchanged,
			// unlike Unity's parent setter, which also adjusts local scale to preserve the world
			// scale.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (pai != null) pai.filhos.Remove(this);
				pai = value;
				Motor.versaoAtivacao++;
				if (pai != null) pai.filhos.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return pai == null ? this : pai.root; } }
		public int childCount { get { return filhos.Count; } }

		internal Matrix4x4 ParaMundo
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(posLocal, rotLocal, escalaLocal);
				return pai == null ? local : pai.ParaMundo * local;
			}
		}

		public Vector3 localPosition { get { return posLocal; } set { posLocal = value; } }
		public Quaternion localRotation { get { return rotLocal; } set { rotLocal = value; } }
		public Vector3 localScale { get { return escalaLocal; } set { escalaLocal = value; } }
		public Vector3 localEulerAngles { get { return rotLocal.eulerAngles; } set { rotLocal = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return pai == null ? posLocal : pai.ParaMundo.MultiplyPoint(posLocal); }
			set { posLocal = pai == null ? value : pai.ParaMundo.inverse.MultiplyPoint(value); }
		}

		public Quaternion rotation
		{
			get { return pai == null ? rotLocal : pai.rotation * rotLocal; }
			set { rotLocal = pai == null ? value : Quaternion.Inverse(pai.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		internal Vector3 lossyScale { get { return pai == null ? escalaLocal : Vector3.Scale(pai.lossyScale, escalaLocal); } }

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value, Vector3.up); }
		}

		public void LookAt(Vector3 alvo, Vector3 cima) { rotation = Quaternion.LookRotation(alvo - position, cima); }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 v) { position = position + rotation * v; }

		public Vector3 TransformPoint(Vector3 p) { return ParaMundo.MultiplyPoint(p); }

		/// <summary>Finds a descendant by path, whether active or not.</summary>
		public Transform Find(string caminho)
		{
			Transform t = this;
			foreach (string parte in caminho.Split('/'))
			{
				t = t.filhos.FirstOrDefault(f => f.name == parte);
				if (t == null) return null;
			}
			return t;
		}

		// A copy of the children, so a loop may re-parent them.
		public IEnumerator GetEnumerator() { return filhos.ToList().GetEnumerator(); }
	}
}
