// Stand-in for the Unibill billing plug-in (Unibiller, UnibillState, PurchasableItem). Billing is
// not rebuilt: Initialise reports ready and every purchase is answered unpaid (cancelled). Only a
// test's own call to PagarProximaCompra makes the next answer a completed purchase.
using System;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public PurchasableItem(string id) { Id = id; }
	public string Id { get; private set; }
}

public static class Unibiller
{
	static bool pagarProxima;

	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseComplete;

	public static void Initialise()
	{
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(string id)
	{
		PurchasableItem item = new PurchasableItem(id);
		bool pago = pagarProxima;
		pagarProxima = false;
		if (pago && onPurchaseComplete != null) onPurchaseComplete(item);
		else if (!pago && onPurchaseCancelled != null) onPurchaseCancelled(item);
	}

	/// <summary>For a test only: the next purchase is answered as paid.</summary>
	public static void PagarProximaCompra() { pagarProxima = true; }

	internal static void Reiniciar()
	{
		onBillerReady = null;
		onTransactionsRestored = null;
		onPurchaseCancelled = null;
		onPurchaseComplete = null;
		pagarProxima = false;
	}
}
