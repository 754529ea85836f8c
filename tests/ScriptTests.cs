/*
 * xUnit tests drive each game component the way the engine would. They build GameObjects, send
 * Start, Update, Load or animation messages with SendMessage, and set static Time, Screen and
 * Advertisement values first. They then assert on sprites, rect offsets, parsed config values and
 * callback results.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The tests set static values (Time, Screen, settings), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ActorTests {
	/// <summary>
	/// Distinct instances let Assert.Same tell the three faces apart.
	/// </summary>
	private Sprite m_normal = new Sprite();
	private Sprite m_blink = new Sprite();
	private Sprite m_look = new Sprite();

	private Actor Start() {
		Actor actor = new GameObject().AddComponent<Actor>();
		actor.m_faceRenderer = actor.gameObject.AddComponent<SpriteRenderer>();
		actor.spriteNormal = m_normal;
		actor.spriteBlink = m_blink;
		actor.spriteLook = m_look;
		actor.gameObject.SendMessage("Start");
		return actor;
	}

	/// <summary>
	/// Time.deltaTime is set before Update so that the frame sees this step's duration; the face
	/// shown after that frame is returned.
	/// </summary>
	private Sprite Step(Actor _actor, float _deltaTime) {
		Time.deltaTime = _deltaTime;
		_actor.gameObject.SendMessage("Update");
		return _actor.m_faceRenderer.sprite;
	}

	[Fact]
	public void BlinksAfterThreeToSixSecondsThenIsNormalAgain() {
		Actor actor = Start();
		Assert.Same(m_normal, actor.m_faceRenderer.sprite);
		// Trace: 2.99 s stays normal; a total of 6.00 s brings the blink; 0.24 s later it still
		// blinks; at 0.25 s after the blink the face is normal again.
		Assert.Same(m_normal, Step(actor, 2.99f));
		Assert.Same(m_blink, Step(actor, 3.01f));
		Assert.Same(m_blink, Step(actor, 0.24f));
		Assert.Same(m_normal, Step(actor, 0.01f));
	}

	[Fact]
	public void LookAtPlayerKeepsTheLookBetweenBlinksAndLookAwayEndsIt() {
		Actor actor = Start();
		// LookAtPlayer starts with a blink at once, shows the look 0.25 s later, blinks again
		// after 6 s and returns to the look; LookAway likewise blinks before going back to normal.
		actor.LookAtPlayer();
		Assert.Same(m_blink, actor.m_faceRenderer.sprite);
		Assert.Same(m_look, Step(actor, 0.25f));
		Assert.Same(m_blink, Step(actor, 6f));
		Assert.Same(m_look, Step(actor, 0.25f));
		actor.LookAway();
		Assert.Same(m_blink, actor.m_faceRenderer.sprite);
		Assert.Same(m_normal, Step(actor, 0.25f));
	}

	[Fact]
	public void NullSpriteHidesTheFace() {
		Actor actor = Start();
		// While the null blink sprite is shown the renderer is expected to be disabled, and it is
		// enabled again once a real face returns.
		actor.spriteBlink = null;
		actor.LookAtPlayer();
		Assert.False(actor.m_faceRenderer.enabled);
		Step(actor, 0.25f);
		Assert.True(actor.m_faceRenderer.enabled);
	}
}

public class CanvasLimiterTests {
	private CanvasLimiter Start(int _screenWidth, int _screenHeight) {
		Screen.width = _screenWidth;
		Screen.height = _screenHeight;
		GameObject content = new GameObject();
		RectTransform rect = content.AddComponent<RectTransform>();
		// The content rect stays 2400 by 1080 whatever the screen size, so only the screen ratio
		// varies between tests.
		rect.rect = new Rect { width = 2400, height = 1080 };
		// A parent is needed because the bars are created and found beside the content.
		rect.SetParent(new GameObject().transform);
		CanvasLimiter limiter = content.AddComponent<CanvasLimiter>();
		content.SendMessage("Start");
		return limiter;
	}

	[Fact]
	public void WideScreenGetsBlackBarsBesideTheContent() {
		CanvasLimiter limiter = Start(2400, 1080);
		RectTransform rect = limiter.GetComponent<RectTransform>();
		// At 2400 by 1080 the content is inset 240 on each side, leaving 1920. The left bar spans
		// x from -1200 to -960 and the right from 960 to 1200, both full height from -540 to 540.
		Assert.Equal(240, limiter.GetBlackbarWidth());
		Assert.Equal(new Vector2(240, 0), rect.offsetMin);
		Assert.Equal(new Vector2(-240, 0), rect.offsetMax);
		RectTransform left = (RectTransform)rect.parent.Find("blackbar_left");
		RectTransform right = (RectTransform)rect.parent.Find("blackbar_right");
		Assert.Equal(Color.black, left.GetComponent<Image>().color);
		Assert.Equal(Color.black, right.GetComponent<Image>().color);
		Assert.Equal(new[] { new Vector2(-1200, -540), new Vector2(-960, 540), new Vector2(960, -540), new Vector2(1200, 540) },
			new[] { left.offsetMin, left.offsetMax, right.offsetMin, right.offsetMax });
	}

	[Fact]
	public void NarrowScreenIsLeftAsItIs() {
		// At 1440 by 1080 no bar is needed and none is created.
		CanvasLimiter limiter = Start(1440, 1080);
		Assert.Equal(0, limiter.GetBlackbarWidth());
		Assert.Null(limiter.transform.parent.Find("blackbar_left"));
	}
}

public class BezierNodeTests {
	[Fact]
	public void GivesTheNodeAndHandlePositions() {
		BezierNode node = new GameObject().AddComponent<BezierNode>();
		node.point0 = new GameObject().transform;
		node.point1 = new GameObject().transform;
		node.transform.position = new Vector3(1, 2, 3);
		node.point0.position = new Vector3(0, 2, 3);
		node.point1.position = new Vector3(2, 4, 3);
		Assert.Equal(new Vector3(1, 2, 3), node.GetPosition());
		Assert.Equal(new Vector3(0, 2, 3), node.GetPoint0());
		Assert.Equal(new Vector3(2, 4, 3), node.GetPoint1());
	}
}

public class AnimatedObjectTests {
	[Fact]
	public void EventReachesTheCallbackAndDestroyDestroysTheObject() {
		AnimatedObject animated = new GameObject().AddComponent<AnimatedObject>();
		// A message sent before the callback is set must not throw, and it is not recorded.
		animated.gameObject.SendMessage("OnAnimationComplete", "open");
		List<string> names = new List<string>();
		animated.onAnimationCallback = names.Add;
		animated.gameObject.SendMessage("OnAnimationComplete", "open");
		Assert.Equal(new[] { "open" }, names);
		animated.DestroyAnimatedObject();
		// Unity's bool conversion reports false for a destroyed object.
		Assert.False(animated.gameObject);
	}
}

public class AdvertisingTests {
	private string m_localPath;
	private List<bool> m_results = new List<bool>();

	// A fresh Advertising, loaded as the engine would, over a local and a server config.yaml;
	// null leaves out that file, or the server.
	private Advertising Load(string _local, string _server) {
		// A new temp folder per Load keeps config files from earlier tests out.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		m_localPath = Path.Combine(Application.persistentDataPath, "config.yaml");
		if (_local != null) {
			File.WriteAllText(m_localPath, _local);
		}
		string server = null;
		if (_server != null) {
			server = Directory.CreateTempSubdirectory().FullName;
			File.WriteAllText(Path.Combine(server, "config.yaml"), _server);
		}
		// Passing null clears the variable.
		System.Environment.SetEnvironmentVariable("PROMO_SERVER_DIR", server);
		Advertising ads = new GameObject().AddComponent<Advertising>();
		// Load is sent only after the paths and environment are in place, as the engine would.
		ads.gameObject.SendMessage("Load");
		return ads;
	}

	[Fact]
	public void DefaultsAnswerWithNoConfig() {
		Advertising ads = Load(null, null);
		// With no config, url-start falls back to the googleplay default and the ad level is -1.
		Assert.Equal(ads.GetCrossPromoDefaultValue("url-start-googleplay"), ads.GetCrossPromoURL("url-start"));
		Assert.Equal(-1, ads.GetCrossPromoAdLevel());
		Assert.Equal("front", ads.GetCrossPromoDefaultImage("image-frontscreen").name);
	}

	[Fact]
	public void LocalConfigIsParsed() {
		// Quotes and spaces are stripped from the value, the line without a colon is skipped and
		// the level is read as an int.
		Advertising ads = Load("image-promo: \"promo a.png\"\nno colon\nimage-ad-level: 4\n", null);
		Assert.Equal("promoa.png", ads.GetCrossPromoValue("image-promo"));
		Assert.Equal(4, ads.GetCrossPromoAdLevel());
		Assert.Equal(ads.GetCrossPromoDefaultValue("url-start-googleplay"), ads.GetCrossPromoURL("url-start"));
	}

	[Fact]
	public void DownloadedConfigReplacesTheLocalOneAndIsSaved() {
		// The server value wins, and its text is written over the local file exactly.
		Advertising ads = Load("image-ad-level: 4", "image-ad-level: 7");
		Assert.Equal(7, ads.GetCrossPromoAdLevel());
		Assert.Equal("image-ad-level: 7", File.ReadAllText(m_localPath));
	}

	[Fact]
	public void EmptyDownloadLeavesTheValues() {
		// An empty download keeps the local level of 4.
		Advertising ads = Load("image-ad-level: 4", "");
		Assert.Equal(4, ads.GetCrossPromoAdLevel());
	}

	[Fact]
	public void ShowAdAtTheAdLevelShowsTheCrossPromoScreen() {
		Advertising ads = Load("image-ad-level: 2", null);
		Transform parent = new GameObject().transform;
		ads.ShowAd(2, parent, m_results.Add);
		CrossPromoScreen screen = parent.Find("cross_promo(Clone)").GetComponent<CrossPromoScreen>();
		// Nothing is reported until the screen is closed; Close then reports true and destroys the
		// screen.
		Assert.Empty(m_results);
		screen.Close();
		Assert.Equal(new[] { true }, m_results);
		Assert.False(screen.gameObject);
	}

	[Theory]
	[InlineData(true, ShowResult.Finished, true)]
	[InlineData(true, ShowResult.Skipped, false)]
	[InlineData(true, ShowResult.Failed, false)]
	[InlineData(false, ShowResult.Finished, false)]
	public void VideoAdsReportWhetherTheVideoFinished(bool _ready, ShowResult _result, bool _success) {
		Advertising ads = Load(null, null);
		// These are set after Load because Advertisement.Initialize sets ready to true.
		Advertisement.ready = _ready;
		Advertisement.result = _result;
		// With no config the ad level is -1, so level 1 takes the video path; success needs a
		// ready ad and a Finished result.
		ads.ShowAd(1, null, m_results.Add);
		ads.ShowRewardedAd(m_results.Add);
		Assert.Equal(new[] { _success, _success }, m_results);
	}
}
