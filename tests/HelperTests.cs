using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// The helpers, the engine and the stand-ins are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelperTests {
	/// <summary>
	/// Native stub linked into the process; it returns a pointer to an ANSI string, which the test
	/// reads back as the message last posted.
	/// </summary>
	[DllImport ("__Internal")]
	static extern IntPtr stub_PostedMessage ();

	static void Play (RuntimePlatform _platform, float _time) {
		Application.platform = _platform;
		Time.time = _time;
	}

	static string Printed (Action _call) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		_call();
		Console.SetOut(console);
		return output.ToString();
	}

	[Fact]
	public void FacebookSignIn () {
		Play(RuntimePlatform.IPhonePlayer, 0);
		FBHelper.FacebookLogin();
		Assert.True(FBHelper.isFacebookSessionValid());
		FBHelper.FacebookLogout();
		Assert.False(FBHelper.isFacebookSessionValid());
	}

	[Fact]
	public void FacebookName () {
		Play(RuntimePlatform.IPhonePlayer, 0);
		FBHelper.FacebookLogin();
		Assert.Equal("stand-in user", FBHelper.FacebookGetName());
		FBHelper.FacebookLogout();
		Assert.Equal("", FBHelper.FacebookGetName());
	}

	[Fact]
	public void FacebookPost () {
		Play(RuntimePlatform.IPhonePlayer, 0);
		FBHelper.FacebookPostMessage("new high score");
		Assert.Equal("new high score", Marshal.PtrToStringAnsi(stub_PostedMessage()));
	}

	[Fact]
	public void FacebookLike () {
		Play(RuntimePlatform.IPhonePlayer, 0);
		FBHelper.FacebookLike();
		Assert.True(FBHelper.isFacebookLiked());

		// In the editor the like shows after more than 3 and at most 3.5 seconds: false at 13,
		// true at 13.5.
		Play(RuntimePlatform.OSXEditor, 10);
		Assert.False(FBHelper.isFacebookLiked());
		FBHelper.FacebookLike();
		Time.time = 13;
		Assert.False(FBHelper.isFacebookLiked());
		Time.time = 13.5f;
		Assert.True(FBHelper.isFacebookLiked());
	}

	[Fact]
	public void AchievementBanner () {
		Assert.Contains("banner: True", Printed(GCHelper.ShowBanner));
	}

	[Fact]
	public void LeaderboardAfterSigningIn () {
		bool signedIn = false;
		// Scores live in a static table shared by all tests, so the board is filled first and the
		// checks use Contains, since other boards may print too.
		GCHelper.ReportScore("shown board", 7, _ok => {});
		// Nothing prints at once; the leaderboard and the sign-in callback come on the next frame.
		Assert.Empty(Printed(() => GCHelper.ShowLeaderboardUI("shown board", _ok => signedIn = _ok)));
		Assert.Contains("shown board (Week): 7", Printed(() => Time.time += 0.1f));
		Assert.True(signedIn);
		signedIn = false;
		// The default view shows every board with the AllTime scope.
		Assert.Empty(Printed(() => GCHelper.ShowLeaderboardUI(_ok => signedIn = _ok)));
		Assert.Contains("shown board (AllTime): 7", Printed(() => Time.time += 0.1f));
		Assert.True(signedIn);
	}

	[Fact]
	public void ReportScore () {
		bool reported = false;
		// The report is answered at once, so reported is true without playing a frame.
		GCHelper.ReportScore("scored board", 1200, _ok => reported = _ok);
		Assert.True(reported);
		GCHelper.ShowLeaderboardUI("scored board", _ok => {});
		Assert.Contains("scored board (Week): 1200", Printed(() => Time.time += 0.1f));
	}

	[Fact]
	public void StoreSetUp () {
		Play(RuntimePlatform.IPhonePlayer, 0);
		IAPHelper.Init("com.example.coins");
		Assert.True(IAPHelper.IsInited());
		Assert.True(IAPHelper.CanPurchase());
		IAPHelper.Deinit();
		Assert.False(IAPHelper.IsInited());
	}

	[Fact]
	public void PurchaseIsUnpaid () {
		Play(RuntimePlatform.IPhonePlayer, 0);
		IAPHelper.PurchaseItem("com.example.coins");
		Assert.Equal(-1, IAPHelper.GetPurchaseState());
	}

	[Fact]
	public void RestoreYieldsNothing () {
		Play(RuntimePlatform.IPhonePlayer, 0);
		IAPHelper.RestoreItems();
		Assert.Equal(1, IAPHelper.GetRestoreState());
		Assert.Equal("", IAPHelper.GetRestoredIDs());
	}

	[Fact]
	public void StoreTimesOutAfterTheLatestStart () {
		Play(RuntimePlatform.IPhonePlayer, 0);
		IAPHelper.Init("com.example.coins");
		Time.time = 100;
		IAPHelper.RestoreItems();
		Time.time = 300;
		Assert.False(IAPHelper.IsTimeOut());
		Time.time = 300.5f;
		Assert.True(IAPHelper.IsTimeOut());
	}

	[Fact]
	public void EditorStoreSimulation () {
		Play(RuntimePlatform.OSXEditor, 10);
		IAPHelper.Init("com.example.coins");
		Time.time = 12.5f;
		Assert.False(IAPHelper.IsInited());
		Time.time = 12.6f;
		Assert.True(IAPHelper.IsInited());

		Time.time = 20;
		IAPHelper.PurchaseItem("com.example.coins");
		Time.time = 23.5f;
		Assert.Equal(0, IAPHelper.GetPurchaseState());
		Time.time = 23.6f;
		Assert.Equal(1, IAPHelper.GetPurchaseState());

		Time.time = 30;
		IAPHelper.RestoreItems();
		Time.time = 33.5f;
		Assert.Equal(0, IAPHelper.GetRestoreState());
		Time.time = 33.6f;
		Assert.Equal(1, IAPHelper.GetRestoreState());
	}
}
