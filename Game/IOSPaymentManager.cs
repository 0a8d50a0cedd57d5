/*
 * Wraps StoreKitBinding purchases and restores for a fixed list of product identifiers, and maps
 * between 1-based purchase ids and identifiers. startPurchaseByStoreKit stores the caller's
 * callbacks and clears the restore flag, then purchaseProduct either fakes success in test mode or
 * calls StoreKitBinding. Results come back through onStoreKitPaySuccess or onStoreKitPayFailed,
 * which pick the restore or purchase callback by isRestoreTransaction. One instance survives scene
 * loads, and payLoadingUI is shown while a request is pending and hidden when a result arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IOSPaymentManager : MonoBehaviour
{
	/// <summary>
	/// Set to true in the editor, so purchases skip StoreKit and succeed at once.
	/// </summary>
	private bool isTest = false;
	
	public static IOSPaymentManager instance;
	private List<StoreKitProduct> _products;

	public GameObject payLoadingUI = null;
	
	/// <summary>
	/// Order matters: index i is purchase id i + 1 in both directions.
	/// </summary>
	public string[] productIdentifiers = new string[]{
		"com.aldenia.xdkptw.goods1",
		"com.aldenia.xdkptw.goods2",
		"com.aldenia.xdkptw.goods3",
		"com.aldenia.xdkptw.goods4",
		"com.aldenia.xdkptw.goods5",
		"com.aldenia.xdkptw.goods6"
	};
	
	private string requestData = "";
	private string successIOSProductIdentifier = "";
	
	private Action<string> onFailCallback;
	private OnIOSPaySuccess onSuccessCallback;
	
	/// <summary>
	/// Set by restoreCompletedTransactions and cleared by startPurchaseByStoreKit; the shared
	/// result handlers read it to choose which callback to fire.
	/// </summary>
	private bool isRestoreTransaction = false;
	private OnIOSPaySuccess mRestoreCallback;
	
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		instance = this;
		
		if(Application.isEditor){
			isTest = true;
		}
	}
		
	public bool canMakePayment()
	{
		return StoreKitBinding.canMakePayments();
	}
	
	//开通支付确认框(可重复购买的物品)
	private void purchaseProduct(int id, OnStoreKitPurchaseProductSuccessCallback successCallback, OnStoreKitPurchaseProductFailedCallback failedCallback)
	{
		if (isTest)
		{
			if(successCallback != null){
				// The id must be between 1 and the array length; for example, id 0 would index -1
				// and throw. The fake success has an empty receipt, and its quantity is the id.
				successCallback(productIdentifiers[id -1],"",id);
			}
			if(payLoadingUI!=null)payLoadingUI.gameObject.SetActive(false);
		}
		else
			StoreKitBinding.purchaseProduct(productIdentifiers[id - 1], 1, successCallback, failedCallback);
	}
	
	//买物品(调用计费)
	public void startPurchaseByStoreKit(int purchaseId,Action<string> onFail = null,OnIOSPaySuccess onSuccess = null){
		if(payLoadingUI!=null)payLoadingUI.gameObject.SetActive(true);
		this.isRestoreTransaction = false;
		this.onFailCallback = onFail;
		this.onSuccessCallback = onSuccess;
		Debug.Log("startPurchaseByStoreKit:__purchaseId:"+purchaseId);
		this.purchaseProduct(purchaseId,onStoreKitPaySuccess ,onStoreKitPayFailed);
	}
	
	//计费失败
	public void onStoreKitPayFailed(string error){
		if(payLoadingUI!=null)payLoadingUI.gameObject.SetActive(false);
		Debug.Log("PayFailed:"+error +" , " + isRestoreTransaction + " , "+onFailCallback+ " , "+onSuccessCallback);
		if(isRestoreTransaction){
			if(mRestoreCallback != null){
				mRestoreCallback(false,-1,error);
			}
		}else{
			if(onFailCallback != null){
				onFailCallback(error);
			}
		}
	}
	
	/// <summary>
	/// 获取当前购买成功的物品IoSProductIdentifier
	/// </summary>
	/// <value>The last success product identifier.</value>
	public string LastSuccessProductIdentifier{
		get{
			return successIOSProductIdentifier;
		}
	}
	
	//计费成功	
	public void onStoreKitPaySuccess(string productIdentifier,string receipt,int quantity){
		if(payLoadingUI!=null)payLoadingUI.gameObject.SetActive(false);
		Debug.Log("onStoreKitPaySuccess__productIdentifier:" + productIdentifier);
		
		Debug.Log("hideShotLoading");
		successIOSProductIdentifier = productIdentifier;
		int purchaseId = getPurchaseIdByProduct(productIdentifier);
		Debug.Log ("purchaseId:" + purchaseId);
		// An unknown identifier fires no callback, although the loading UI is already hidden and
		// LastSuccessProductIdentifier is already updated.
		if (purchaseId == -1)
				return;

		if(isRestoreTransaction){
			if(mRestoreCallback != null){
				mRestoreCallback(true,purchaseId,productIdentifier);
			}
		}else{
			if(onSuccessCallback != null){
				onSuccessCallback(true,purchaseId,productIdentifier);
			}
		}
	}
	
	//根据productIdentifier找到渠道商id
	private int getPurchaseIdByProduct(string productIdentifier)
	{
		for(int i = 0 ;i<productIdentifiers.Length;i++)
		{
			if (productIdentifiers[i] == productIdentifier)
				return i + 1;
		}
		return -1;
	}
	
	//检测是否可以支付漏单
	public void restoreCompletedTransactions(OnIOSPaySuccess mResult)
	{
		this.isRestoreTransaction = true;
		this.mRestoreCallback = mResult;
		if(Application.isEditor)
		{
			// The editor reports every identifier as restored, each with 1 as the second argument.
			for(int i = 0 ;i<productIdentifiers.Length;i++)
			{
				if(mResult != null){
					mResult(true , 1, productIdentifiers[i]);
				}
			}
			return;
		}
		if(payLoadingUI!=null)payLoadingUI.gameObject.SetActive(true);
		StoreKitBinding.restoreCompletedTransactions(
			delegate(string productIdentifier, string receipt, int quantity){
				if(payLoadingUI!=null)payLoadingUI.gameObject.SetActive(false);
				if(mResult != null){	
					// Passes the StoreKit quantity as the second argument, where
					// onStoreKitPaySuccess passes a purchase id.
					mResult(true,quantity,productIdentifier);
				}
			},
			delegate(string error){
				if(payLoadingUI!=null)payLoadingUI.gameObject.SetActive(false);
				if(mResult != null){	
					// Failure passes -1 and an empty string, not the error text.
					mResult(false,-1,"");
				}
			}
		);
	}
}
