// Stand-in for the Unity engine and its Game Center platform: only the members src/ calls. Whoever
// plays the engine (the example, a test) sets Application.platform and moves Time.time on each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor, IPhonePlayer }

	public class Application {
		public static RuntimePlatform platform = RuntimePlatform.OSXEditor;
	}

	public class Time {
		static float m_time;

		/// <summary>
		/// What the engine answers on the next frame.
		/// </summary>
		public static Action m_nextFrame;

		/// <summary>
		/// Moving time on plays a frame: what waits for it runs then.
		/// </summary>
		public static float time {
			get { return m_time; }
			set {
				m_time = value;
				Action frame = m_nextFrame;
				m_nextFrame = null;
				if(frame!=null) {
					frame();
				}
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public enum TimeScope { Today, Week, AllTime }

	public class LocalUser {
		/// <summary>
		/// Signing in to the Game Center stand-in succeeds on the next frame.
		/// </summary>
		public void Authenticate (Action<bool> _callback) {
			Time.m_nextFrame += () => _callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {
	public class GameCenterPlatform {
		static Dictionary<string, List<long>> m_boards = new Dictionary<string, List<long>>();

		public LocalUser localUser = new LocalUser();

		public static void ShowDefaultAchievementCompletionBanner (bool _value) {
			Console.WriteLine("Game Center achievement banner: " + _value);
		}

		public static void ShowLeaderboardUI (string _board, TimeScope _scope) {
			List<long> scores;
			m_boards.TryGetValue(_board, out scores);
			Console.WriteLine("Game Center leaderboard " + _board + " (" + _scope + "): " + string.Join(", ", scores ?? new List<long>()));
		}

		public void ShowLeaderboardUI () {
			foreach(string board in m_boards.Keys) {
				ShowLeaderboardUI(board, TimeScope.AllTime);
			}
		}

		public void ReportScore (long _score, string _board, Action<bool> _callback) {
			if(!m_boards.ContainsKey(_board)) {
				m_boards[_board] = new List<long>();
			}
			m_boards[_board].Add(_score);
			_callback(true);
		}
	}
}
