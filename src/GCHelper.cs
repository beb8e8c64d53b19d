/*
 * Shows Game Center leaderboards and reports scores through one GameCenterPlatform, created by
 * whichever method runs first and then shared. Showing a leaderboard authenticates the local user
 * every time and hands the result to the caller before any UI appears.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GCHelper {

	static GameCenterPlatform m_gc;
	
	public static void ShowBanner () {
		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
	}
	
	public static void ShowLeaderboardUI (string _category, Action<bool> _callback) {
		if(m_gc==null) {
			m_gc = new GameCenterPlatform();
		}
		// Authentication runs first and reports through the callback; once it has succeeded the
		// leaderboard is shown for the weekly scope.
		m_gc.localUser.Authenticate(_success => {
			_callback(_success);
			if(_success) {
				GameCenterPlatform.ShowLeaderboardUI(_category, TimeScope.Week);
			}
		});
	}
	
	public static void ShowLeaderboardUI (Action<bool> _callback) {
		if(m_gc==null) {
			m_gc = new GameCenterPlatform();
		}
		m_gc.localUser.Authenticate(_success => {
			_callback(_success);
			if(_success) {
				// Shows the platform's default leaderboard view, with no category or time scope
				// given.
				m_gc.ShowLeaderboardUI();
			}
		});
	}
	
	public static void ReportScore (string _category, int _score, Action<bool> _callback) {
		if(m_gc==null) {
			m_gc = new GameCenterPlatform();
		}
		// Reports without authenticating first; the callback receives Game Center's success flag.
		m_gc.ReportScore(_score, _category, _callback);
	}
	
}
