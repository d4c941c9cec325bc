// Stand-in for the AdMob ads plug-in: no ads are shown; it only remembers that they were hidden.
public static class AdMobUnityPlugin
{
	public static bool anunciosOcultos { get; private set; }

	public static void HideAds() { anunciosOcultos = true; }

	internal static void Reiniciar() { anunciosOcultos = false; }
}
