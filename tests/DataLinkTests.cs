using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Buttons2D;
using DataLinks;
using GooglePlayGames;

public class DataLinkTests : EngineTest
{
	// The host's DataLink: hub, modules, AutoInit after 1 s, platform modules on Web, Android, iOS.
	class Links : SceneBuilder
	{
		public static void Hub()
		{
			BuildDataLink();
		}
	}

	/// <summary>
	/// Returns the response rather than the button, so callers set its fields directly.
	/// </summary>
	static T ButtonWith<T>(string name) where T : Button2DResponse
	{
		return Button(name, null, 0f, 0f, 0).gameObject.AddComponent<T>();
	}

	[Fact]
	public void F9_AutoInitLinksServicesAndButtonsReachThem()
	{
		OverlayTransitionTests.Screen2D();
		Links.Hub();
		DataLinkLB board = new GameObject("Board").AddComponent<DataLinkLB>();
		board.web_ID = "best";
		ButtonWith<Button2DR_Leaderboard>("Scores");
		Engine.Step(frame);
		// No attempt is made on the first frame; it comes only after a second has passed.
		Assert.Equal(0, DataLink.initAttempts);
		Wait(1f);
		Assert.Equal(1, DataLink.initAttempts);

		Click("Scores");
		Assert.Contains("page=highscores&utm_source=", Engine.openedURLs[0]);
		board.SubmitScore(250);
		Assert.Contains("?length=3&score=250&", Engine.openedURLs[1]);
		// Both the leaderboard click and the submission are logged as design events, the second
		// with the score 250 as its value.
		Assert.Equal(new[] { "URL:Highscore", "Leaderboard:Board:Submit" }, GA.API.Design.events.Select(e => e.eventName));
		Assert.Equal(250f, GA.API.Design.events[1].eventValue);
	}

	[Fact]
	public void InitializeSetsUpOnceAndInitAndPlayLoadsAfterIt()
	{
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		OverlayTransitionTests.Screen2D();
		OverlayTransitionTests.Transitioner();
		LoadScene("Title", () =>
		{
			Links.Hub();
			ButtonWith<Button2DR_InitAndPlay>("Start").loadSceneName = "Level";
		});
		int done = 0;
		DataLink.Initialize(() => done++);
		Assert.Equal(1, done);
		Assert.Single(Engine.externalCalls);

		Click("Start");
		// The InitAndPlay click counts another attempt but makes no second external call.
		Assert.Equal(2, DataLink.initAttempts);
		Assert.Single(Engine.externalCalls);
		Wait(0.5f);
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void WebPageAnswerSwitchesToInSiteLinksAndPageScore()
	{
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Links.Hub();
		DataLink.url.gameID = 12;
		DataLink.Initialize(null);
		// On the web player Initialize asks the page to answer through SendMessage to the Web
		// object; the test gives that answer itself with "true".
		Assert.Contains("SendMessage('Web', 'SetDorvitec'", Engine.externalCalls[0]);
		GameObject.Find("Web").SendMessage("SetDorvitec", "true");

		DataLink.url.OpenURL(DataLinkURL.URLType.Highscore);
		Assert.Equal("http://www.playsite.example/redirect.html?gameid=12&page=highscores", Engine.openedURLs.Single());
		DataLink.url.SubmitScoreURL(1234567890);
		// The external call's arguments, split on ", ", are the game ID, a 32-character session
		// and the score.
		string[] call = Engine.externalCalls[1].Split(", ");
		Assert.Equal(new[] { "gcom(12", "1234567890)" }, new[] { call[0], call[2] });
		// The score's digits sit at fixed places in the 32 characters of the session.
		Assert.Equal(32, call[1].Length);
		Assert.Equal("1234567890", new string(new[] { 23, 2, 18, 16, 28, 26, 5, 20, 11, 10 }.Select(i => call[1][i]).ToArray()));
	}

	[Fact]
	public void AdActivatorGoesOnAfterAFailedAdAndRetriesEndInFail()
	{
		Links.Hub();
		GameObject obj = new GameObject("Ads");
		Act_DataLinkAds ads = obj.AddComponent<Act_DataLinkAds>();
		ads.activateAfterAd.activator = obj.AddComponent<Act_DataLinkAdsPrep>();
		int done = 0;
		// The first Activate finds an ad and the second runs with fill off; both still call back.
		ads.Activate(0, act => done++);
		AdNetwork.fill = false;
		ads.Activate(0, act => done++);
		Assert.Equal(2, done);
		// Each Activate makes a Show call and then a Cache call.
		Assert.Equal(new[] { "Show", "Cache", "Show", "Cache" }, AdNetwork.calls);

		int shown = 0;
		int failed = 0;
		DataLink.ads.ShowFullscreen(() => shown++, () => failed++, 3);
		// With fill off and 3 tries, only the failure callback runs, once, and the network gets
		// three more calls, going from 4 to 7.
		Assert.Equal(new[] { 0, 1, 7 }, new[] { shown, failed, AdNetwork.calls.Count });
	}

	[Fact]
	public void InternetChangeReachesButtonsSubscribersAndScores()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		Links.Hub();
		Button2D button = ButtonWith<Button2DR_URL>("More").responseButton;
		List<bool> seen = new List<bool>();
		DataLink.SubscribeToInternetConnection(seen.Add);
		DataLink.Initialize(null);
		DataLinkLB board = new GameObject("Board").AddComponent<DataLinkLB>();
		board.iOS_ID = "ios";
		int done = 0;
		Engine.Step(frame);
		// While the connection is up, the URL button stays unlocked.
		Assert.False(button.locked);

		Application.internetReachability = NetworkReachability.NotReachable;
		Engine.Step(frame);
		Assert.True(button.locked);
		// The subscriber saw true before the change and false after it.
		Assert.Equal(new[] { true, false }, seen);
		board.SubmitScore(10, () => done++);

		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Engine.Step(frame);
		Assert.False(button.locked);
		board.SubmitScore(20, () => done++);
		UnityEngine.SocialPlatforms.Local gameCenter = (UnityEngine.SocialPlatforms.Local)Social.Active;
		// Nothing is reported while the local user is not authenticated.
		Assert.Empty(gameCenter.reportedScores);
		gameCenter.authenticated = true;
		board.SubmitScore(30, () => done++);
		// All three submissions call back whatever their outcome; only the authenticated one is
		// kept, under the iOS ID.
		Assert.Equal(3, done);
		Assert.Equal(new[] { new KeyValuePair<string, long>("ios", 30) }, gameCenter.reportedScores);
	}

	[Fact]
	public void AndroidLeaderboardsNeedSignInAndMoreGamesGoesToStore()
	{
		Application.platform = RuntimePlatform.Android;
		Links.Hub();
		DataLink.Initialize(null);
		DataLinkLB board = new GameObject("Board").AddComponent<DataLinkLB>();
		board.android_ID = "droid";
		PlayGamesPlatform games = PlayGamesPlatform.Instance;
		// shownLeaderboards is cleared before this test counts shows.
		games.shownLeaderboards.Clear();
		int done = 0;
		board.SubmitScore(5, () => done++);
		board.Show();
		games.signedIn = true;
		board.SubmitScore(7, () => done++);
		board.Show();
		Assert.Equal(2, done);
		Assert.Equal(new[] { new KeyValuePair<string, long>("droid", 7) }, games.reportedScores);
		// Before sign-in the submit only calls back and Show shows nothing; after it, both reach
		// Play Games with the Android ID.
		Assert.Equal(new[] { "droid" }, games.shownLeaderboards);

		DataLink.url.OpenURL(DataLinkURL.URLType.MoreGames);
		// On Android, More Games opens a store search for the publisher.
		Assert.Equal("market://search?q=pub:Sample+Publisher", Engine.openedURLs.Single());
	}

	[Fact]
	public void DeleteSaveAsksThenDeletesAndReloadsScene()
	{
		OverlayTransitionTests.Overlays();
		OverlayTransitionTests.Dialog();
		OverlayTransitionTests.Transitioner();
		LoadScene("Options", () => ButtonWith<Button2DR_DeleteSaveGame>("Delete"));
		// Saving first creates the GameLevels file in saveFolder.
		DataPersist.DataPersistence.GetDataFile<GameLevels.LevelPersistence>().Save();
		string file = Path.Combine(saveFolder, "GameLevels");
		Assert.True(File.Exists(file));
		GameObject delete = GameObject.Find("Delete");

		Click("Delete");
		Wait(0.5f);
		// The click only opens the dialog, and the file stays until "yes" is clicked.
		Assert.True(File.Exists(file));
		Click("yes");
		Assert.False(File.Exists(file));
		Wait(1f);
		Assert.Equal("Options", Application.loadedLevelName);
		// After the reload the old Delete object compares equal to null, while a new one is found.
		Assert.True(delete == null);
		Assert.NotNull(GameObject.Find("Delete"));
	}

	[Fact]
	public void InstallTrackingMeasuresSessionWhenTimerRunsOut()
	{
		// The call list is static, so it is cleared to hold only this test's calls.
		MATSDK.MATBinding.calls.Clear();
		new GameObject("CoreDebug").AddComponent<CoreDebug>();
		InstallTracking tracking = new GameObject("Tracking").AddComponent<InstallTracking>();
		tracking.packageName = "com.example.game";
		tracking.conversionKey = "key";
		tracking.advertiserId = "adv";
		tracking.timer = 0.5f;
		Wait(0.3f);
		Assert.Empty(MATSDK.MATBinding.calls);
		Wait(0.5f);
		// At 0.3 s the 0.5 s timer has not run out; by 0.8 s it has, and the binding gets the
		// init, package, user ID and session calls in that order.
		Assert.Equal(new[] { "Init(adv, key)", "SetPackageName(com.example.game)", "SetUserId(" + SystemInfo.deviceUniqueIdentifier + ")", "MeasureSession()" }, MATSDK.MATBinding.calls);
	}
}
