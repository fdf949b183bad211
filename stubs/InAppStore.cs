// Stand-in for the in-app billing store, a service these machines lack. It answers unpaid: it logs
// that the purchase did not go through and calls nothing. Only a test's own call may set it paid.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo ("Tests")]

public static class InAppStore {
	internal static bool answersPaid;

	public static void purchase (string productId, Action<string> onSuccess) {
		if (!answersPaid) {
			Debug.Log ("InAppStore: purchase of " + productId + " did not go through");
			return;
		}
		Debug.Log ("InAppStore: " + productId + " bought");
		onSuccess (productId);
	}
}
