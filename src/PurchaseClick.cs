/*
 * On click, asks the in-app purchase manager to buy "RemoveAds".
 */
using UnityEngine;
using UnionAssets.FLE;

public class PurchaseClick : MonoBehaviour {
	void OnClick()
	{
		Debug.Log ("PurchaseClick OnClick");
		UM_InAppPurchaseManager.instance.Purchase("RemoveAds"); 
	}
}
