/*
 * Builds overlay, confirmation and scene-transition setups in code, then checks their states and
 * timing by stepping frames, clicking, pressing keys and waiting. The static helpers each assemble
 * one piece: a camera kept across loads, an overlay manager with a pool of faded backs, animated
 * panels, a yes/no dialog, and a transitioner with two scenes linked by buttons. Tests call the
 * helpers they need and step one frame before acting. Panel and transition animations last 0.3 s,
 * so a 0.5 s wait covers one open or close, and two 0.4 s waits cover a transition's close and
 * then its open.
 */
using UnityEngine;
using Xunit;
using Buttons2D;
using OverlayUI;
using InputControl;
using GameStuff;
using Status = OverlayUI.Overlay.OverlayStatus;

public class OverlayTransitionTests : EngineTest
{
	// The camera, kept across loads, and the button manager.
	internal static Camera Screen2D()
	{
		Camera cam = Stand();
		Object.DontDestroyOnLoad(cam);
		return cam;
	}

	// The manager with its pool of faded backs (each with a click blocker), and the overlay camera
	// that keeps 4 by 3 units either side on screen.
	internal static Camera Overlays()
	{
		Camera cam = Screen2D();
		OverlayManager manager = new GameObject("Overlays").AddComponent<OverlayManager>();
		// The faded back is made as an asset so the pool can spawn copies from it (it becomes
		// poolPrefab below).
		GameObject back = Engine.NewAsset("FadedBack");
		OverlayFadedBack fade = back.AddComponent<OverlayFadedBack>();
		fade.fadedBack = back.AddComponent<SpriteRenderer>();
		// With these values the tests expect an alpha of 0.5 once the back has faded in.
		fade.fadeTime = 0.2f;
		fade.fadeOpacity = 0.5f;
		GameObject block = Engine.NewAsset("Block");
		block.transform.parent = back.transform;
		// A 30 by 30 box is wider than the 8 by 6 area the camera lock keeps on screen, so the
		// blocker covers every button the tests place, such as Toggle at (0, -2).
		block.AddComponent<BoxCollider2D>().size = new Vector2(30f, 30f);
		fade.buttonBlock = block.AddComponent<Button2D>();
		GameObject pool = new GameObject("Pool");
		pool.transform.parent = manager.transform;
		manager.fadedBackPool = pool.AddComponent<ObjectPool>();
		manager.fadedBackPool.poolPrefab = back;
		OverlayCamera overlayCamera = cam.gameObject.AddComponent<OverlayCamera>();
		overlayCamera.useCamera = cam;
		overlayCamera.resolutionLock = new GameObject("Lock").transform;
		overlayCamera.resolutionLock.parent = cam.transform;
		// The lock sits at (4, 3) from the camera, which defines the half-width and half-height
		// kept visible.
		overlayCamera.resolutionLock.localPosition = new Vector3(4f, 3f, 0f);
		return cam;
	}

	// Its animator opens and closes it in 0.3 s; its faded back blocks up to depth 10.
	internal static T Panel<T>(string name, int depth) where T : Overlay
	{
		GameObject obj = new GameObject(name);
		// The z of 1 matters: the centring test expects x and y to move to the camera while z
		// stays 1.
		obj.transform.position = new Vector3(3f, 3f, 1f);
		Animator animator = obj.AddComponent<Animator>();
		// Both directions share the clip "open"; the bool picks forward or backward, and each run
		// takes 0.3 s.
		animator.AddClip("open", true, 0.3f, "OpenedComplete");
		animator.AddClip("open", false, 0.3f, "ClosedComplete");
		T overlay = obj.AddComponent<T>();
		overlay.overlayDepth = depth;
		overlay.fadeBackButtonDepth = 10;
		// Only OverlayAnimated panels get the animator; for other Overlay types, such as
		// OverlayActivator, the cast gives null and the animator is left unused.
		OverlayAnimated animated = overlay as OverlayAnimated;
		if (animated != null)
		{
			animated.animator = animator;
		}
		return overlay;
	}

	// The Confirmation, kept across loads, with its dialog: message, yes and no, Escape for no.
	internal static ConfirmationUI Dialog()
	{
		OverlayAnimated dialog = Panel<OverlayAnimated>("Dialog", 5);
		ConfirmationUI ui = dialog.gameObject.AddComponent<ConfirmationUI>();
		dialog.gameObject.AddComponent<ConfirmationInput>();
		ui.messageSprite = new GameObject("Message").AddComponent<SpriteRenderer>();
		ui.messageSprite.transform.parent = dialog.transform;
		for (int i = 0; i < 2; i++)
		{
			// i = 0 gives "yes" at (-1, -1) and i = 1 gives "no" at (1, -1); depth 20 is above the
			// faded back's depth of 10, unlike the Toggle button at depth 0, which F7 shows is
			// blocked.
			Button2DR_Confirm answer = Button(i == 0 ? "yes" : "no", dialog.transform, i * 2f - 1f, -1f, 20).gameObject.AddComponent<Button2DR_Confirm>();
			// The enum values 0 and 1 are paired with yes and no in that order, which the
			// confirmation test confirms by clicking "yes".
			answer.action = (Button2DR_Confirm.ConfirmAction)i;
			answer.confirmUI = ui;
		}
		Confirmation confirmation = new GameObject("Confirmation").AddComponent<Confirmation>();
		confirmation.confirmationOverlay = dialog;
		dialog.transform.parent = confirmation.transform;
		return ui;
	}

	internal static SceneTransitioner Transitioner()
	{
		GameObject obj = new GameObject("Transition");
		Animator animator = obj.AddComponent<Animator>();
		// One 0.3 s clip closes forward and opens backward, so F8's first 0.4 s wait ends after
		// the close and the second after the open.
		animator.AddClip("Close", true, 0.3f, "CloseAnimationComplete");
		animator.AddClip("Close", false, 0.3f, "OpenAnimationComplete");
		SceneTransitioner transition = obj.AddComponent<SceneTransitioner>();
		transition.transitionAnimator = animator;
		// Play loads "Level" by name and Back loads index 0; F8 expects Back to arrive at "Menu",
		// so Menu is index 0.
		Engine.AddScene("Menu", () => SceneButton("Play", SceneLoadType.byName, "Level", 0));
		Engine.AddScene("Level", () => SceneButton("Back", SceneLoadType.byIndex, null, 0));
		return transition;
	}

	/// <summary>
	/// Builds a parentless scene button at the origin with depth 0; sceneName is null when loading
	/// by index.
	/// </summary>
	static void SceneButton(string name, SceneLoadType type, string sceneName, int index)
	{
		Button2DR_Scene scene = Button(name, null, 0f, 0f, 0).gameObject.AddComponent<Button2DR_Scene>();
		scene.type = type;
		scene.loadSceneName = sceneName;
		scene.loadSceneIndex = index;
	}

	[Fact]
	public void F7_OverlayOpensAndClosesThroughManager()
	{
		Overlays();
		OverlayAnimated menu = Panel<OverlayAnimated>("Menu", 0);
		menu.gameObject.AddComponent<OverlayInput>();
		Button2DR_Overlay toggle = Button("Toggle", null, 0f, -2f, 0).gameObject.AddComponent<Button2DR_Overlay>();
		toggle.action = Button2DR_Overlay.OverlayAction.toggle;
		toggle.overlay = menu;
		// After one frame the panel is inactive; it starts hidden until opened.
		Engine.Step(frame);
		Assert.False(menu.gameObject.activeSelf);

		Click("Toggle");
		Assert.Equal(Status.opening, menu.status);
		// Input stays locked while the open animation plays.
		Assert.True(InputControls.locked);
		Wait(0.5f);
		OverlayFadedBack back = Object.FindObjectOfType<OverlayFadedBack>();
		Assert.Equal(Status.opened, menu.status);
		Assert.False(InputControls.locked);
		Assert.Equal(0.5f, back.fadedBack.color.a, 3);
		// The faded back takes the click meant for the button under it.
		Click("Toggle");
		Assert.Equal(Status.opened, menu.status);

		// Escape closes the menu through the OverlayInput added above, since Toggle is blocked.
		Program.Key(KeyCode.Escape);
		Wait(0.5f);
		Assert.Equal(Status.closed, menu.status);
		// After closing, the back's sprite is off and its blocker inactive, so clicks reach Toggle
		// again.
		Assert.False(back.fadedBack.enabled);
		Assert.False(back.buttonBlock.gameObject.activeSelf);

		// Closed before its back began to fade in: the back still hides and lets clicks through.
		menu.Open();
		menu.Close();
		Wait(0.5f);
		// The click reaching Toggle and reopening the menu proves the blocker was released.
		Click("Toggle");
		Assert.Equal(Status.opening, menu.status);
	}

	/// <summary>
	/// Both panels use depth 0, so opening the second while the first is open forces the first to
	/// close before the second opens.
	/// </summary>
	[Fact]
	public void FullDepthQueuesNextOverlayKeepsItsFadeAndLockedOneRefuses()
	{
		Overlays();
		OverlayAnimated first = Panel<OverlayAnimated>("First", 0);
		OverlayAnimated second = Panel<OverlayAnimated>("Second", 0);
		Engine.Step(frame);
		first.Open();
		Wait(0.5f);
		second.Open();
		Assert.Equal(Status.closing, first.status);
		// The second panel stays closed, waiting in a queue, until the first has finished closing.
		Assert.Equal(Status.closed, second.status);
		Wait(0.2f);
		// Partway through the switch the back is still at full 0.5 alpha; it does not fade out
		// between the two panels.
		Assert.Equal(0.5f, Object.FindObjectOfType<OverlayFadedBack>().fadedBack.color.a, 3);
		Wait(0.5f);
		Assert.Equal(Status.closed, first.status);
		Assert.Equal(Status.opened, second.status);
		// Both panels share a single faded back rather than each pulling its own.
		Assert.Single(Object.FindObjectsOfType<OverlayFadedBack>());

		// A locked open panel refuses Close, so the first panel cannot take its place.
		second.locked = true;
		first.Open();
		second.Close();
		Wait(0.5f);
		Assert.Equal(Status.closed, first.status);
		Assert.Equal(Status.opened, second.status);
	}

	[Fact]
	public void OverlayCentresOnItsAnchorOrOnTheCameraWithoutOne()
	{
		Camera cam = Overlays();
		// The camera at (2, 1) makes the expected positions differ from the panel's starting (3,
		// 3).
		cam.transform.position = new Vector3(2f, 1f, -10f);
		GameObject top = new GameObject("Top");
		top.transform.parent = cam.transform;
		top.AddComponent<AutoRes_Anchor>().alignTo = Alignment.top;
		OverlayAnimated banner = Panel<OverlayAnimated>("Banner", 0);
		banner.alignment = Alignment.top;
		OverlayAnimated free = Panel<OverlayAnimated>("Free", 1);
		free.alignment = Alignment.left;
		Engine.Step(frame);
		banner.Open();
		free.Open();
		Assert.Same(top.transform, banner.transform.parent);
		// The top anchor sits at the camera's y of 1 plus the lock's half-height of 3, giving y =
		// 4.
		Assert.Equal(4f, banner.transform.position.y, 3);
		Assert.Same(cam.transform, free.transform.parent);
		// No left anchor exists, so the panel falls back to the camera: it is parented there and
		// moved to the camera's (2, 1).
		Assert.Equal(new Vector2(2f, 1f), (Vector2)free.transform.position);
		Assert.Equal(1f, free.transform.position.z);
	}

	[Fact]
	public void OverlayActivatorFinishesThroughItsActivations()
	{
		Overlays();
		OverlayAnimated inner = Panel<OverlayAnimated>("Inner", 1);
		OverlayActivator panel = Panel<OverlayActivator>("Panel", 0);
		Act_Overlay show = panel.gameObject.AddComponent<Act_Overlay>();
		Act_Overlay hide = panel.gameObject.AddComponent<Act_Overlay>();
		show.overlay = inner;
		hide.overlay = inner;
		// The open activation uses index 1 and the close activation the default; the asserts show
		// the first opens inner and the second closes it.
		panel.openActivation.activator = show;
		panel.openActivation.activationIndex = 1;
		panel.closeActivation.activator = hide;
		Engine.Step(frame);
		panel.Open();
		Assert.Equal(Status.opening, panel.status);
		Wait(0.5f);
		// The panel reports opened only once its activation has finished opening inner.
		Assert.Equal(Status.opened, inner.status);
		Assert.Equal(Status.opened, panel.status);

		panel.Close();
		// Input stays locked until the close activation has finished.
		Assert.True(InputControls.locked);
		Wait(0.5f);
		Assert.Equal(Status.closed, inner.status);
		Assert.Equal(Status.closed, panel.status);
		Assert.False(InputControls.locked);
	}

	[Fact]
	public void PauseOverlayHoldsTheUnpauseUntilItHasClosed()
	{
		Overlays();
		OverlayAnimated pause = Panel<OverlayAnimated>("Pause", 0);
		BaseGame game = new GameObject("Game").AddComponent<BaseGame>();
		game.gameObject.AddComponent<BaseGameR_Overlay>().pauseOverlay = pause;
		Engine.Step(frame);
		game.StartGame();
		game.PauseGame();
		Wait(0.5f);
		Assert.Equal(Status.opened, pause.status);
		game.UnpauseGame();
		// Unpausing while the pause overlay is still open keeps the game paused until the close
		// animation ends.
		Assert.True(game.selfPaused);
		Wait(0.5f);
		Assert.Equal(Status.closed, pause.status);
		Assert.False(game.selfPaused);
	}

	// Asks for the confirmation before the Confirmation's own Awake.
	class Asker : MonoBehaviour
	{
		void Awake()
		{
			Assert.NotNull(Confirmation.confirm);
		}
	}

	[Fact]
	public void ConfirmationAnswersByButtonsAndEscape()
	{
		ConfirmationUI ui = null;
		// The Asker is created before Overlays and Dialog, so its Awake runs before the dialog
		// exists in the scene.
		LoadScene("Dialog", () => { new GameObject("Asker").AddComponent<Asker>(); Overlays(); ui = Dialog(); });
		int yes = 0;
		int no = 0;
		Sprite message = new Sprite();
		Confirmation.OpenConfirmation(message, () => yes++, () => no++, true, false);
		Wait(0.5f);
		// The message sprite passed in is shown on the dialog.
		Assert.Same(message, ui.messageSprite.sprite);
		Click("yes");
		Assert.Equal(1, yes);
		// Answering yes runs the callback without closing the dialog.
		Assert.Equal(Status.opened, ui.confirmOverlay.status);

		Program.Key(KeyCode.Escape);
		// Escape, handled by ConfirmationInput, runs the no callback at once; closing takes
		// another wait.
		Assert.Equal(1, no);
		Wait(0.5f);
		Assert.Equal(Status.closed, ui.confirmOverlay.status);
	}

	[Fact]
	public void F8_TransitionClosesLoadsAndOpens()
	{
		Screen2D();
		Transitioner();
		Application.LoadLevel("Menu");
		Engine.Step(frame);
		Click("Play");
		// The click starts the close animation and locks input.
		Assert.True(InputControls.locked);
		Wait(0.4f);
		Assert.Equal("Level", Application.loadedLevelName);
		// The level has loaded, but input stays locked while the open half plays.
		Assert.True(InputControls.locked);
		Wait(0.4f);
		Assert.False(InputControls.locked);

		Click("Back");
		// 0.8 s covers the 0.3 s close and the 0.3 s open together.
		Wait(0.8f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(InputControls.locked);
	}

	[Fact]
	public void AdsResponseShowsAnAdOnlyAfterMinimumGameTime()
	{
		SceneTransitioner transition = Transitioner();
		GameObject link = new GameObject("DataLink");
		link.AddComponent<DataLinks.DataLink>();
		link.AddComponent<DataLinks.DataLinkAds>();
		// The data link and the game are kept across loads, so they survive the move to Level.
		Object.DontDestroyOnLoad(link);
		TransitionR_Ads ads = transition.gameObject.AddComponent<TransitionR_Ads>();
		// With StartGame about one frame before the first transition, that transition comes before
		// one second of game time and shows no ad; after another 0.8 s and 0.5 s the second comes
		// at about 1.3 s, which is past the minimum.
		ads.minimumGameTime = 1f;
		transition.responses.Add(transition.gameObject.AddComponent<TransitionR_Feedback>());
		transition.responses.Add(ads);
		GameObject game = new GameObject("Game");
		BaseGame baseGame = game.AddComponent<BaseGame>();
		game.AddComponent<BaseGameResponse>();
		Object.DontDestroyOnLoad(game);
		Engine.Step(frame);
		baseGame.StartGame();

		transition.StartTransition("Level");
		Wait(0.8f);
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.Empty(AdNetwork.calls);

		Wait(0.5f);
		transition.StartTransition(0);
		Wait(0.8f);
		Assert.Equal("Menu", Application.loadedLevelName);
		// The ad is cached first and then shown.
		Assert.Equal(new[] { "Cache", "Show" }, AdNetwork.calls);
	}

	[Fact]
	public void ActTransitionCompletesOnceClosedWhileSecondRequestIsIgnored()
	{
		Transitioner();
		Activators.Activation activation = new Activators.Activation();
		activation.activator = new GameObject("Act").AddComponent<Act_Transition>();
		Engine.Step(frame);
		int done = 0;
		// The activation starts a transition, and its callback counts when that transition's close
		// ends.
		activation.Activate(act => done++);
		// A second request during the running transition is ignored, so Level never loads from it.
		SceneTransitioner.transition.StartTransition("Level");
		Wait(0.5f);
		Assert.Equal(1, done);
		Assert.True(InputControls.locked);
		Assert.NotEqual("Level", Application.loadedLevelName);

		// The level is loaded directly here, after which the open half still runs and unlocks
		// input.
		Application.LoadLevel("Level");
		Wait(0.4f);
		Assert.False(InputControls.locked);
	}
}
