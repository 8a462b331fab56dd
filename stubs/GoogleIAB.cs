// Stand-in for the Google Play billing plug-in: no store is reached, so every purchase answers unpaid.
using UnityEngine;

public static class GoogleIAB
{
	public static void purchaseProduct(string sku)
	{
		Debug.Log("purchase " + sku + ": unpaid");
	}
}
