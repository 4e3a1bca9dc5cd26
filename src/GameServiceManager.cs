/*
 * Wraps Unity's Social API for sign-in, achievement unlocks and score posting, reached through the
 * singleton instance. Achievement and leaderboard ids are sent as the enum member names.
 */
using UnityEngine;

/// <summary>
/// Sign-in, achievements and leaderboards through the platform's game service (Social).
/// </summary>
public class GameServiceManager : SingletonBase<GameServiceManager> {

	public bool is_signed_in {
		get {
			return Social.localUser.authenticated;
		}
	}

	/**
	 * サインインして、成功したら callback を呼ぶ
	 */
	public void LogOn (System.Action callback) {
		Social.localUser.Authenticate ((bool success) => {
			// A failed sign-in runs no callback and reports nothing.
			if (success && callback != null) {
				callback ();
			}
		});
	}

	public void ShowAchievements () {
		Social.ShowAchievementsUI ();
	}

	public void ShowLeaderBoards () {
		Social.ShowLeaderboardUI ();
	}

	// 実績の解除
	public void Complete (AchievmentEnum achievement) {
		// Progress 100.0 reports the achievement as fully unlocked; the result is ignored.
		Social.ReportProgress (achievement.ToString (), 100.0, (bool success) => {});
	}

	// リーダーボードへスコア送信
	public void SendScore (LeaderBoardEnum board, int score) {
		Social.ReportScore (score, board.ToString (), (bool success) => {});
	}
}
