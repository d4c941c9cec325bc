using UnityEngine;
using System.Xml;

/// <summary>
/// Loads the language file once, in the splash scene, and keeps itself across loads so that
/// ControladorIdioma finds its list in the Game scene. Node 0 of listaXml holds one element per
/// text.
/// </summary>
public class CarregaXml : MonoBehaviour {

	public XmlNodeList listaXml;

	void Awake () {
		DontDestroyOnLoad(transform.gameObject);
		TextAsset arquivo = Resources.Load("idioma") as TextAsset;
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(arquivo.text);
		listaXml = xml.DocumentElement.ChildNodes;
	}
}
