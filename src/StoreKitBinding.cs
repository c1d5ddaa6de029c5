using UnityEngine;

/// <summary>
/// Static wrappers around native StoreKit functions that are linked into the iOS build under
/// "__Internal".
/// </summary>
public class StoreKitBinding : MonoBehaviour
{
	// Import iOS's StoreKit binding methods. Note that StoreKit is iOS/OSX-only... calling these methods from any other platform will cause an error.
	// For more information about the StoreKit interface, please see the official Apple documentation at: http://developer.apple.com/library/ios/#technotes/tn2259/_index.html
	[System.Runtime.InteropServices.DllImport( "__Internal" )]
	private static extern bool _canMakePayments();

	/// <summary>
	/// The product IDs are passed as one pre-formatted string; the native side decides how it is
	/// split.
	/// </summary>
	[System.Runtime.InteropServices.DllImport( "__Internal" )]
	private static extern void _requestProductData( string formattedProductIDsString );

	[System.Runtime.InteropServices.DllImport( "__Internal" )]
	private static extern void _requestProductsList();

	[System.Runtime.InteropServices.DllImport( "__Internal" )]
	private static extern void _purchaseProduct( string productId );

	[System.Runtime.InteropServices.DllImport( "__Internal" )]
	private static extern void _restoreCompletedTransactions();

	/// <summary>
	/// Return if user can make payments; false if NOT iOS.
	/// </summary>
	public static bool canMakePayments()
	{
		// Other platforms have no native symbol, so this returns false there without calling into
		// native code.
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			return _canMakePayments();
		}
		return false;
	}
	
	/// <summary>
	/// Request to the server information about the specified products.
	/// </summary>
	/// <param name="formattedProductIDsString">Formatted product IDs string.</param>
	public static void requestProductData( string formattedProductIDsString ) 
	{
		// No platform check here: on any platform other than iOS this call fails. The same holds
		// for the wrappers below.
		_requestProductData( formattedProductIDsString );
	}
	
	/// <summary>
	/// Request to the server all list of products.
	/// </summary>
	public static void requestProductsList()
	{
		_requestProductsList();
	}
		
	/// <summary>
	/// Purchase the specified productId.
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	public static void purchaseProduct( string productId )
	{
		_purchaseProduct( productId );
	}

	/// <summary>
	/// Asks StoreKit to replay the user's earlier completed purchases.
	/// </summary>
	public static void restoreCompletedTransactions()
	{
		_restoreCompletedTransactions();
	}

}
