/*
 * Handles UI button clicks by the clicked GameObject's name, and every click plays the button
 * sound. Depending on the name it toggles music, opens rating, more games or the leaderboard
 * through NativeBridge, or captures a screenshot and shares it with a localized score message.
 */
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ButtonScript : MonoBehaviour {
    public void ButtonClicked()
	{
		SoundManager.instance.PlayEffect (SoundManager.SoundType.BUTTON);
		switch (gameObject.name) {
			case "SoundButton":
			Debug.Log ("SounButton");
				// Music is always set to the opposite of the current musicEnabled value.
				if (SoundManager.instance.musicEnabled) {
					SoundManager.instance.EnableMusic (false);
				} else {
					SoundManager.instance.EnableMusic (true);
				}
				break;
			case "RateButton":
                NativeBridge.instance.RateApp(GameConsts.APPID);

			break;
			case "MoreButton":
                NativeBridge.instance.MoreGames(GameConsts.ARTIST_URL);
			break;
			case "RankButton":
				NativeBridge.instance.ShowLeaderboard(GameConsts.LEADERBOARD);
				break;
			case "ShareButton":
		        // iOS download image , can be tested iOS device only
				string screenshotPath = "Screenshot.png";
				ScreenCapture.CaptureScreenshot(screenshotPath);

				// The format string is localized first, then filled with the current score as {0}
				// and the download link as {1}.
				string content = string.Format(Lang.instance.q("Wow! I got {0} points in Swap Color! Really Challenging game. Play with me:{1}"), 
				                               GameManager.instance.score, GameConsts.DOWNLOAD_URL);
				StartCoroutine (ShareAfterCapture (screenshotPath, content));
				break;
			default:
				// Any unlisted button name only logs; the sound has already played.
				Debug.Log ("unexpected button " + gameObject.name);
				break;
		}
	}

	// The capture is written only at the end of the frame, so the share waits for the next one.
	IEnumerator ShareAfterCapture(string screenshotPath, string content)
	{
		yield return null;
		NativeBridge.instance.ShareImageAndText (screenshotPath, content);
	}
}
