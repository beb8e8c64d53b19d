using System;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part (the platform, Time.time moved on frame by frame) and a game
/// script's part: every job on the user's input.
/// Usage: PLATFORM(editor|iphone) ITEM MESSAGE BOARD SCORE
/// </summary>
public class Example {
	const float m_frameStep = 0.1f;

	/// <summary>
	/// Plays frames of 0.1 s until _done holds, for at most 10000 frames (1000 s of simulated
	/// time), so an answer that never comes cannot stall the run.
	/// </summary>
	static void Wait (Func<bool> _done) {
		for(int frame = 0; frame<10000 && !_done(); frame++) {
			Time.time += m_frameStep;
		}
		Console.WriteLine("waited until t=" + Time.time.ToString("0.0"));
	}

	public static void Main (string[] _args) {
		// Any first argument other than iphone selects the editor.
		Application.platform = (_args[0]=="iphone") ? RuntimePlatform.IPhonePlayer : RuntimePlatform.OSXEditor;
		string item = _args[1];

		FBHelper.FacebookLogin();
		Console.WriteLine("Facebook session valid: " + FBHelper.isFacebookSessionValid());
		Console.WriteLine("Facebook name: " + FBHelper.FacebookGetName());
		FBHelper.FacebookPostMessage(_args[2]);
		Console.WriteLine("Facebook post sent: " + _args[2]);
		FBHelper.FacebookLike();
		Wait(FBHelper.isFacebookLiked);
		Console.WriteLine("Facebook liked: " + FBHelper.isFacebookLiked());

		GCHelper.ShowBanner();
		GCHelper.ReportScore(_args[3], int.Parse(_args[4]), _ok => Console.WriteLine("score reported: " + _ok));
		GCHelper.ShowLeaderboardUI(_args[3], _ok => Console.WriteLine("signed in for the weekly leaderboard: " + _ok));
		GCHelper.ShowLeaderboardUI(_ok => Console.WriteLine("signed in for the default leaderboard: " + _ok));
		// Plays one frame so the leaderboard views and their sign-in callbacks, which arrive on
		// the next frame, run before the store starts.
		Time.time += m_frameStep;

		IAPHelper.Init(item);
		Wait(() => IAPHelper.IsInited() || IAPHelper.IsTimeOut());
		Console.WriteLine("store inited: " + IAPHelper.IsInited());
		Console.WriteLine("can purchase: " + IAPHelper.CanPurchase());
		IAPHelper.PurchaseItem(item);
		Wait(() => IAPHelper.GetPurchaseState()!=0 || IAPHelper.IsTimeOut());
		Console.WriteLine("purchase state: " + IAPHelper.GetPurchaseState());
		IAPHelper.RestoreItems();
		Wait(() => IAPHelper.GetRestoreState()!=0 || IAPHelper.IsTimeOut());
		Console.WriteLine("restore state: " + IAPHelper.GetRestoreState() + ", restored IDs: '" + IAPHelper.GetRestoredIDs() + "'");
		IAPHelper.Deinit();

		FBHelper.FacebookLogout();
		Console.WriteLine("Facebook session valid after sign-out: " + FBHelper.isFacebookSessionValid());
	}
}
