/*
 * Shared game values: the four colors that balls and color changers are indexed into, setting and
 * trigger key names, per-app store and share identifiers, and analytics event names.
 */
using UnityEngine;

public class GameConsts {
	/// <summary>
	/// BallController.SetColorIndex reads this array by position, so valid indices run from 0 to 3.
	/// </summary>
	public static Color[] COLORS = {
		new Color(1f, 0.788f, 0.05f, 1f),
		new Color(1f, 0.97f, 0.83f, 1f),
		new Color (0.05f, 0.784f, 0.992f, 1f),
		new Color(1f, 0.118f, 0.376f, 1f)
	};

	public static string BEST_SCORE = "best";

	public static string MUSIC_SETTING = "music";

	/**
	 * interstitial show when game over
	 */ 
	public static string TRIGGER_SHOWAD_ON_GAMEOVER = "show_ad_on_gameover";

	public static string TRIGGER_SHOW_CROSS_PROMOTION = "show_cross_promotion";

	/**
	 * show rate prompt
	 */ 
	public static string TRIGGER_SHOW_RATE_PROMPT = "show_rate";

	/*=== following are different by new apps ===*/
	public static string LEADERBOARD = "LEADERBOARD_ID_PLACEHOLDER";

	public static string APPID = string.Empty;

	public static string UMENG_KEY = "UMENG_APP_KEY_PLACEHOLDER";

    public static string APPSTORE = "TapTap";

	public static string ARTIST_URL = "https://apps.example/developer/1";

	public static string DOWNLOAD_URL = "https://apps.example/app/1";

	/// <summary>
	/// These event names are passed to Umeng.Analytics.Event. Advertisement sends Show_GDT each
	/// time it shows an interstitial.
	/// </summary>
	public class UMengEvents {
		public static string Score = "score";

		public static string Show_Admob = "show_admob";

		public static string Show_GDT = "show_gdt";

        public static string Show_Baidu = "show_baidu";
    }
}
