/*
 * Declares the in-app purchase contract and its callbacks: init with a public key, payment checks,
 * buying by product id and quantity, transaction and receipt listings, product data requests and
 * restores. Buy, RequestProductData and RestoreTransactions report through delegate arguments; the
 * remaining queries return bool or string arrays.
 */
using System.Collections.Generic;

public delegate void SolriZaInAppOnError (string error);
public delegate void SolriZaInAppOnSuccess (string productId, string receipt, int quantity);
public delegate void SolriZaInAppProductInfo (List<SolnoLioProductInfo> productInfo);
public delegate void SolriZaInAppRestoreSuccess ();
public delegate void SolriZaInApRestorePurchasesDone ();

public interface SolriZaInApp
{
	void Init (string publicKey);
	void Shutdown ();
	bool CanMakePayments ();
	/// <summary>
	/// onCancel reuses the error delegate type, so a cancel also carries a string.
	/// </summary>
	void Buy (string id, int quantity, SolriZaInAppOnSuccess onSuccess, SolriZaInAppOnError onError, SolriZaInAppOnError onCancel);
	string[] GetAllTransactions ();
	string[] GetAllTransactionsReceipts ();
	bool IsInAppPurchased (string id);
	void RequestProductData (string id, SolriZaInAppProductInfo onProductInfo, SolriZaInAppOnError onError);
	void RestoreTransactions (SolriZaInAppRestoreSuccess onSuccess, SolriZaInAppOnError onError, SolriZaInAppOnSuccess onPurchaseSuccess);
}
