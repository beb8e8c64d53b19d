/*
 * Drives in-app purchases and restores: on the iOS player each call goes to native functions
 * linked through "__Internal", while elsewhere initialisation, purchase and restore complete by
 * elapsed time alone. Init, PurchaseItem and RestoreItems all restart one shared timer, m_time,
 * which the state queries and IsTimeOut measure against, so a caller starts one operation and then
 * polls its state.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

/*
 * 1 product per time
 */
public class IAPHelper {

	/// <summary>
	/// Time.time when the last Init, purchase or restore began; before any of them it is 0.
	/// </summary>
	private static float m_time;
	
	public static void Init (string _itemIDs) {
		m_time = Time.time;
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			iOS_Init(_itemIDs);
		}
	}
	
	public static bool IsInited () {
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			return iOS_IsInit();
		}
		// Off iOS, initialisation counts as done once more than 2.5 seconds have passed since
		// Init.
		return (Time.time-m_time>2.5f) ? true : false;
	}
	
	public static void Deinit () {
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			iOS_Deinit();
		}
	}
	
	public static bool CanPurchase () {
		return (Application.platform==RuntimePlatform.IPhonePlayer) ? iOS_CanPurchase() : true;
	}
	
	public static void PurchaseItem (string _itemIDs) {
		m_time = Time.time;
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			iOS_PurchaseItem(_itemIDs);
		}
		else {
			m_time = Time.time;
		}
	}
	
	public static int GetPurchaseState () {
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			return iOS_GetPurchaseState();
		}
		// Off iOS, 0 while waiting and 1 after 3.5 seconds; a purchase started at 20 s reports 1
		// once Time.time passes 23.5.
		return (Time.time-m_time>3.5f) ? 1 : 0;
	}
	
	public static void RestoreItems () {
		m_time = Time.time;
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			iOS_RestoreItems();
		}
	}
	
	public static int GetRestoreState () {
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			return iOS_GetRestoreState();
		}
		// Uses the same 3.5 second rule, timed from RestoreItems.
		return (Time.time-m_time>3.5f) ? 1 : 0;
	}
	
	public static string GetRestoredIDs () {
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(iOS_GetRestoredIDs());
		}
		return string.Empty;
	}
	
	public static bool IsTimeOut () {
		// Applies on every platform, iOS included: more than 200 seconds since the last started
		// operation; one started at 20 s times out after 220 s.
		return (Time.time-m_time>200.0f) ? true : false;
	}
	
	/////////////////////////////////////////
	//iOS stuff
	/////////////////////////////////////////
	[DllImport ("__Internal", EntryPoint="iOS_Init")]
	private static extern void iOS_Init (string _itemIDs);
	
	[DllImport ("__Internal", EntryPoint="iOS_IsInit")]
	private static extern bool iOS_IsInit ();
	
	[DllImport ("__Internal", EntryPoint="iOS_Deinit")]
	private static extern void iOS_Deinit ();
	
	[DllImport ("__Internal", EntryPoint="iOS_CanPurchase")]
	private static extern bool iOS_CanPurchase ();
	
	[DllImport ("__Internal", EntryPoint="iOS_PurchaseItem")]
	private static extern void iOS_PurchaseItem (string _itemID);
	
	[DllImport ("__Internal", EntryPoint="iOS_GetPurchaseState")]
	private static extern int iOS_GetPurchaseState ();
	
	[DllImport ("__Internal", EntryPoint="iOS_RestoreItems")]
	private static extern int iOS_RestoreItems ();
	
	[DllImport ("__Internal", EntryPoint="iOS_GetRestoreState")]
	private static extern int iOS_GetRestoreState ();
	
	[DllImport ("__Internal", EntryPoint="iOS_GetRestoredIDs")]
	private static extern IntPtr iOS_GetRestoredIDs ();
}
