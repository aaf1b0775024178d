// Plain stand-in for the Google Play in-app billing plug-in's glue script. No store is here: every purchase
// answers unpaid (cancelled), unless a test's own call to PayForTest lets it answer paid with the given token.
using System.Collections.Generic;
using UnityEngine;

public class iabWrapper : MonoBehaviour
{
	public delegate void cbFunc(object[] ret);

	static readonly List<string> skus = new List<string>();
	static string paidToken;

	public static void PayForTest(string purchaseToken)
	{
		paidToken = purchaseToken;
	}

	public void StartIAB()
	{
		DontDestroyOnLoad(gameObject);
	}

	public static void init(string key, cbFunc cb)
	{
		cb(new object[] { true });
	}

	public static void setSku(string sku)
	{
		skus.Add(sku);
	}

	public static void purchase(string sku, int reqCode, string payload, cbFunc cb)
	{
		if (paidToken == null || !skus.Contains(sku))
		{
			cb(new object[] { false });
			return;
		}
		cb(new object[] { true, "{'productId':'" + sku.ToLower() + "','developerPayload':'" + payload + "','purchaseToken':'" + paidToken + "'}", "signature" });
	}

	public static void consume_inapp(string json, string signature, cbFunc cb)
	{
		cb(paidToken == null ? new object[] { false } : new object[] { true, json });
	}
}
