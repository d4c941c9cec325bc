// What the player sees: where a named thing is on the screen, and what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Finds where a named object appears on screen, checking enabled cameras with those tagged
/// MainCamera first, and skipping anything scaled to nothing.
/// </summary>
public static class Mira
{
	/// <summary>
	/// Multiplies local scales up the parent chain, ending at one when there is no parent, so a
	/// zero scale on any ancestor gives zero; for example, a parent at 2 and a child at 0.5 give 1.
	/// </summary>
	static Vector3 Escala(Transform t) { return t == null ? Vector3.one : Vector3.Scale(Escala(t.parent), t.localScale); }

	public static IEnumerable<Camera> Cameras()
	{
		// OrderBy sorts false before true, so MainCamera-tagged cameras come first; the sort is
		// stable, so the others keep the order the search returned them in.
		return UnityEngine.Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).OrderBy(c => c.tag != "MainCamera");
	}

	/// <summary>Where the point is on the screen of the first active camera that sees it.</summary>
	public static Vector2? NaTela(Vector3 mundo)
	{
		foreach (Camera c in Cameras())
		{
			Vector3 s = c.WorldToScreenPoint(mundo);
			// The point counts only if it lies in front of the camera at a depth below 60 and
			// inside the screen, edges included; otherwise the next camera is tried.
			if (s.z > 0 && s.z < 60 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height) return s;
		}
		return null;
	}

	/// <summary>
	/// The scale test hides objects shrunk to zero even when their position is on screen; comparing
	/// the squared length with 1e-6 avoids a square root.
	/// </summary>
	public static bool Visivel(Transform t) { return Escala(t).sqrMagnitude > 1e-6f && NaTela(t.position) != null; }

	/// <summary>A GUITexture's rect centre, or a box's centre as an active camera sees it.</summary>
	public static Vector2? Ponto(string nome)
	{
		// Several objects may share the name; the first one that yields a point wins, and a
		// GUITexture is checked before a box collider.
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == nome))
		{
			GUITexture g = t.GetComponent<GUITexture>();
			// The position is a screen fraction scaled to pixels plus the inset's centre; for
			// example, x 0.5 on a 960-wide screen with inset x -64 and width 128 gives 480 - 64 +
			// 64 = 480.
			if (g != null && g.enabled)
				return new Vector2(t.position.x * Screen.width + g.pixelInset.x + g.pixelInset.width / 2, t.position.y * Screen.height + g.pixelInset.y + g.pixelInset.height / 2);
			BoxCollider c = t.GetComponent<BoxCollider>();
			if (c != null && c.enabled && Escala(t).sqrMagnitude > 1e-6f)
			{
				Vector2? p = NaTela(t.TransformPoint(c.center));
				if (p != null) return p;
			}
		}
		return null;
	}
}

public static class Tela
{
	/// <summary>
	/// Null and empty entries are dropped so the joined line has no empty slots.
	/// </summary>
	static string Nomes(IEnumerable<string> nomes) { return string.Join(", ", nomes.Where(n => !string.IsNullOrEmpty(n))); }

	static T[] Ativos<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

	public static string Descrever()
	{
		var s = new StringBuilder();
		s.AppendLine(string.Format(CultureInfo.InvariantCulture, "== screen at {0:F1} s, time scale {1:0.##}", Motor.TempoReal, Time.timeScale));
		// Only MainCamera-tagged cameras are listed, so this line names whichever main camera is
		// active.
		s.AppendLine("camera: " + Nomes(Mira.Cameras().Where(c => c.tag == "MainCamera").Select(c => c.name + " " + c.transform.position)));
		s.AppendLine("text: " + Nomes(Ativos<TextMesh>().Where(t => t.text != "" && Mira.Visivel(t.transform)).Select(t => "[" + t.text.Replace("\n", " ") + "]")));
		s.AppendLine("objects: " + Nomes(Ativos<BoxCollider>().Where(b => b.enabled && b.GetComponent<MeshRenderer>() != null && Mira.Visivel(b.transform))
			.Select(b => b.name + Material(b.GetComponent<MeshRenderer>()) + " at " + b.transform.position)));
		s.AppendLine("gui: " + Nomes(Ativos<GUITexture>().Where(g => g.enabled).Select(g => g.name)));
		s.AppendLine("gui text: " + Nomes(Ativos<GUIText>().Where(g => g.enabled).Select(g => g.name + " " + g.text)));
		GameObject heroi = GameObject.FindGameObjectWithTag("HeroController");
		if (heroi != null)
			s.AppendLine("hero: " + Nomes(heroi.animation.Cast<AnimationState>().Where(a => a.enabled).Select(a => a.name)) + " at " + heroi.transform.position);
		Esvaziar(s, "sounds", AudioSource.tocados);
		Esvaziar(s, "opened", Application.enderecosAbertos);
		Esvaziar(s, "log", Debug.linhas);
		return s.ToString();
	}

	static string Material(Renderer r)
	{
		// Names ending in "(Instance)" belong to per-renderer copies that Unity makes, so only
		// shared material names are shown.
		return r.sharedMaterial == null || r.sharedMaterial.name.EndsWith("(Instance)") ? "" : " (" + r.sharedMaterial.name + ")";
	}

	static void Esvaziar(StringBuilder s, string titulo, List<string> linhas)
	{
		if (linhas.Count > 0) s.AppendLine(titulo + ": " + string.Join(" | ", linhas));
		// The list is cleared even when nothing was printed, so each call reports only what was
		// added since the previous call.
		linhas.Clear();
	}
}
