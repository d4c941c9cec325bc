// Stand-in for the Google Analytics plug-in: nothing is sent; each event is written to the log.
public static class GoogleAnalyticsHelper
{
	public static void logEvent(string categoria, string acao, int valor)
	{
		UnityEngine.Debug.Log("analytics: " + categoria + " / " + acao + " / " + valor);
	}
}
