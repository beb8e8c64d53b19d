/*
 * Routes Facebook login, session, name, posting and like calls to native functions linked into the
 * iOS player through "__Internal". On every other platform it answers locally: the session counts
 * as valid, the name is "tester", login, logout and posting do nothing, and a like is judged by
 * elapsed time.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class FBHelper {
	/// <summary>
	/// Time of the last local like press; positive infinity makes Time.time minus it negative
	/// infinity, so isFacebookLiked stays false until FacebookLike has run.
	/// </summary>
	private static float m_pressLikeTm = float.PositiveInfinity;

	public static void FacebookLogin () {
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			iOS_FacebookLogin();
		}
	}
	
	public static bool isFacebookSessionValid () {
		return (Application.platform==RuntimePlatform.IPhonePlayer) ? iOS_FacebookIsSessionValid() : true;
	}
	
	public static void FacebookLogout () {
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			iOS_FacebookLogout();
		}
	}
	
	public static string FacebookGetName () {
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			// Copies the native ANSI string into a managed string; a null pointer yields null.
			return Marshal.PtrToStringAnsi(iOS_FacebookGetName());
		}
		return "tester";
	}
	
	public static void FacebookPostMessage (string message) {
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			iOS_FacebookPostMessage(message);
		}
	}
	
	public static void FacebookLike () {
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			iOS_FacebookLike();
		}
		else {
			// Off iOS a like is only recorded as a time, which isFacebookLiked then measures from.
			m_pressLikeTm = Time.time;
		}
	}
	
	public static bool isFacebookLiked () {
		if(Application.platform==RuntimePlatform.IPhonePlayer) {
			return iOS_isFacebookLiked();
		}
		// Reports liked once more than 3 seconds have passed since the press; pressed at 10 s, it
		// turns true after 13 s.
		return (Time.time-m_pressLikeTm)>3.0f;
	}
	/////////////////////////////////////////
	//iOS stuff
	/////////////////////////////////////////
	[DllImport ("__Internal", EntryPoint="iOS_FacebookLogin")]
	public static extern void iOS_FacebookLogin ();
	
	[DllImport ("__Internal", EntryPoint="iOS_FacebookIsSessionValid")]
	public static extern bool iOS_FacebookIsSessionValid ();
	
	[DllImport ("__Internal", EntryPoint="iOS_FacebookLogout")]
	public static extern void iOS_FacebookLogout ();
	
	[DllImport ("__Internal", EntryPoint="iOS_FacebookGetName")]
	public static extern IntPtr iOS_FacebookGetName ();
	
	[DllImport ("__Internal", EntryPoint="iOS_FacebookPostMessage")]
	public static extern void iOS_FacebookPostMessage (string message);
	
	[DllImport ("__Internal", EntryPoint="iOS_FacebookLike")]
	public static extern void iOS_FacebookLike ();
	
	[DllImport ("__Internal", EntryPoint="iOS_isFacebookLiked")]
	public static extern bool iOS_isFacebookLiked ();
}

public struct FacebookFriend {
	public string friend_id;
	public string friend_name;
}
