// The start: plays Unity's part and the game's other scripts, and prints what each job did.
using System.IO;
using UnityEngine;

public static class Program {
	public static void Main(string[] _args) {
		// Both sizes come from the arguments only when there are at least two; with one argument,
		// both fall back to 2400 by 1080.
		Screen.width = _args.Length > 1 ? int.Parse(_args[0]) : 2400;
		Screen.height = _args.Length > 1 ? int.Parse(_args[1]) : 1080;

		Actor actor = new GameObject("actor").AddComponent<Actor>();
		actor.m_faceRenderer = actor.gameObject.AddComponent<SpriteRenderer>();
		actor.spriteNormal = new Sprite { name = "normal" };
		actor.spriteBlink = new Sprite { name = "blink" };
		actor.spriteLook = new Sprite { name = "look" };
		// SendMessage runs Start as the engine would, after the renderer and all three sprites are
		// set.
		actor.gameObject.SendMessage("Start");
		Sprite face = null;
		// Each frame is 0.05 s, so the 401 frames span 20 s; frame 140 is 7.00 s and frame 300 is
		// 15.00 s.
		Time.deltaTime = 0.05f;
		for (int frame = 0; frame <= 400; frame++) {
			if (frame == 140) {
				actor.LookAtPlayer();
			} else if (frame == 300) {
				actor.LookAway();
			}
			// face starts null, so the first frame logs the initial sprite; after that, a line is
			// printed only when the sprite changes.
			if (face != actor.m_faceRenderer.sprite) {
				face = actor.m_faceRenderer.sprite;
				// The check runs before Update, so a change made inside Update at frame n is
				// logged with frame n+1's time, while LookAtPlayer's change at frame 140 is logged
				// as 7.00 s.
				Debug.Log("Actor: " + face.name + " at " + (frame * Time.deltaTime).ToString("0.00") + " s");
			}
			actor.gameObject.SendMessage("Update");
		}

		Transform canvas = new GameObject("canvas").transform;
		RectTransform content = new GameObject("content").AddComponent<RectTransform>();
		// The content rect is the full screen size, so the bar width depends on the screen
		// arguments.
		content.rect = new Rect { width = Screen.width, height = Screen.height };
		content.SetParent(canvas);
		CanvasLimiter limiter = content.gameObject.AddComponent<CanvasLimiter>();
		content.gameObject.SendMessage("Start");
		Debug.Log("CanvasLimiter: bar width " + limiter.GetBlackbarWidth() + ", offsets " + content.offsetMin + " " + content.offsetMax);
		// No bars are created on a narrow screen, so each lookup is checked for null before
		// logging.
		foreach (string bar in new string[] { "blackbar_left", "blackbar_right" }) {
			RectTransform barRect = (RectTransform)canvas.Find(bar);
			if (barRect != null) {
				Debug.Log("CanvasLimiter: " + bar + " offsets " + barRect.offsetMin + " " + barRect.offsetMax);
			}
		}

		BezierNode node = new GameObject("node").AddComponent<BezierNode>();
		node.point0 = new GameObject().transform;
		node.point1 = new GameObject().transform;
		node.transform.position = new Vector3(1, 2, 0);
		node.point0.position = new Vector3(0, 2, 0);
		node.point1.position = new Vector3(2, 3, 0);
		Debug.Log("BezierNode: node " + node.GetPosition() + ", handles " + node.GetPoint0() + " " + node.GetPoint1());

		AnimatedObject door = new GameObject("door").AddComponent<AnimatedObject>();
		// The callback destroys the door from inside its own notification.
		door.onAnimationCallback = delegate(string _animation) {
			Debug.Log("AnimatedObject: callback got " + _animation);
			door.DestroyAnimatedObject();
		};
		door.gameObject.SendMessage("OnAnimationComplete", "door_open");
		// Unity objects convert to false once destroyed, so this prints True when
		// DestroyAnimatedObject took effect.
		Debug.Log("AnimatedObject: door destroyed: " + !door.gameObject);

		NativeReviewRequest.RequestReview();
		Debug.Log("NativeReviewRequest: RequestReview returned");

		// Each run starts as a fresh install.
		File.Delete(Path.Combine(Application.persistentDataPath, "config.yaml"));
		Advertising ads = Advertising.Instance;
		string promo = ads.GetCrossPromoValue("image-promo");
		int adLevel = ads.GetCrossPromoAdLevel();
		Debug.Log("Advertising: url-start " + ads.GetCrossPromoURL("url-start") + ", default " + ads.GetCrossPromoDefaultURL("url-start"));
		Debug.Log("Advertising: image-promo " + promo + " at " + ads.GetCrossPromoImageURL(promo) + ", ad level " + adLevel);
		Debug.Log("Advertising: image-frontscreen default " + ads.GetCrossPromoDefaultValue("image-frontscreen") + ", sprite " + ads.GetCrossPromoDefaultImage("image-frontscreen").name);
		Transform screen = new GameObject("screen").transform;
		ads.ShowAd(adLevel, screen, Report("ShowAd at the ad level"));
		Debug.Log("Advertising: closing the cross-promo screen");
		// Close runs the screen's close callback and then destroys the screen; that callback is
		// what delivers the first ShowAd report.
		screen.Find("cross_promo(Clone)").GetComponent<CrossPromoScreen>().Close();
		// A level other than the ad level takes the video path, which reports at once.
		ads.ShowAd(adLevel + 1, screen, Report("ShowAd at another level"));
		ads.ShowRewardedAd(Report("ShowRewardedAd"));
	}

	/// <summary>
	/// Tags each report with the call that made it, so the three outcomes can be told apart in the
	/// log.
	/// </summary>
	private static OnCallbackSuccess Report(string _call) {
		return delegate(bool _success) {
			Debug.Log("Advertising: " + _call + " reported " + _success);
		};
	}
}
