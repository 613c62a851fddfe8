// Stand-in for the Google Play in-app billing plug-in (not rebuilt): it answers unpaid. init reports billing not
// supported, a restore finds nothing and reports the transactions restored. The purchase events are plain static
// delegates: only a test's own call raises them.
using System;
using UnityEngine;

public static class IABAndroid
{
	public static void init(string publicKey)
	{
		Debug.Log("IABAndroid init");
		if (IABAndroidManager.billingSupportedEvent != null)
			IABAndroidManager.billingSupportedEvent(false);
	}

	public static void restoreTransactions()
	{
		if (IABAndroidManager.transactionsRestoredEvent != null)
			IABAndroidManager.transactionsRestoredEvent();
	}

	public static void stopBillingService()
	{
		Debug.Log("IABAndroid stopBillingService");
	}
}

public static class IABAndroidManager
{
	public static Action<bool> billingSupportedEvent;
	public static Action<string, string> purchaseSucceededEvent;
	public static Action<string, string> purchaseCancelledEvent;
	public static Action<string, string> confirmationFailedEvent;
	public static Action<string, string> purchaseRefundedEvent;
	public static Action<string, string> purchaseFailedEvent;
	public static Action transactionsRestoredEvent;
	public static Action<string> transactionRestoreFailedEvent;
}
