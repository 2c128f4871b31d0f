using System.Collections.Generic;
using UnityEngine;
using Buttons2D;
using InputControl;
using Xunit;

public class ButtonInputTests : EngineTest
{
	/// <summary>
	/// An activator that counts each OnActivate and completes only when the test calls Finish, so
	/// it stays running between clicks and holds the input lock meanwhile.
	/// </summary>
	class Held : Activators.Activator
	{
		public int activations;

		protected override void OnActivate(int activationIndex)
		{
			activations++;
		}

		public void Finish()
		{
			Complete();
		}
	}

	/// <summary>
	/// Claims only Escape and counts every key it is offered; take decides whether it consumes the
	/// key or lets it go on to the next controller.
	/// </summary>
	class KeyTaker : InputController
	{
		public bool take = true;
		public int taken;

		public override List<KeyCode> UsedKeyCodes()
		{
			return new List<KeyCode>() { KeyCode.Escape };
		}

		protected override bool OnKeyInputDown(KeyCode key)
		{
			taken++;
			return take;
		}
	}

	/// <summary>
	/// The target is a separate root object that starts inactive, so its becoming active is the
	/// evidence that a click reached the button's Enable response.
	/// </summary>
	static GameObject AddEnable(Button2D button)
	{
		GameObject target = new GameObject(button.name + "Target");
		target.SetActive(false);
		Button2DR_Enable enable = button.gameObject.AddComponent<Button2DR_Enable>();
		enable.target = target;
		enable.on = true;
		return target;
	}

	/// <summary>
	/// One step after the move lets hover state update before the next assertion.
	/// </summary>
	static void MoveTo(float x, float y)
	{
		Point(x, y);
		Engine.Step(frame);
	}

	[Fact]
	public void F1_ButtonHoverPressAndReleaseReachResponses()
	{
		ButtonSprites sprites = new ButtonSprites() { baseSprite = new Sprite(), hoverSprite = new Sprite(), clickedSprite = new Sprite() };
		SpriteRenderer look = null;
		GameObject target = null;
		LoadScene("Test", () =>
		{
			Stand();
			Button2D button = Button("Button", null, 0f, 0f, 0);
			look = button.gameObject.AddComponent<SpriteRenderer>();
			Button2DR_Sprite sprite = button.gameObject.AddComponent<Button2DR_Sprite>();
			sprite.baseRenderer = look;
			sprite.defaultSprites = sprites;
			target = AddEnable(button);
		});
		// The base sprite is expected right after loading, before any pointer input.
		Assert.Same(sprites.baseSprite, look.sprite);
		MoveTo(0f, 0f);
		Assert.Same(sprites.hoverSprite, look.sprite);
		Engine.MouseDown(0);
		Engine.Step(frame);
		Assert.Same(sprites.clickedSprite, look.sprite);
		// Pressing alone shows the clicked sprite but gives no click; the target turns on only at
		// release.
		Assert.False(target.activeSelf);
		Engine.MouseUp(0);
		Engine.Step(frame);
		Assert.True(target.activeSelf);
		Assert.Same(sprites.hoverSprite, look.sprite);
		// (3, 3) lies off the button, so the hover look is dropped.
		MoveTo(3f, 3f);
		Assert.Same(sprites.baseSprite, look.sprite);

		// A press dragged off the button ends where it is released.
		MoveTo(0f, 0f);
		Engine.MouseDown(0);
		Engine.Step(frame);
		MoveTo(3f, 3f);
		// While the press is held, leaving the button keeps the clicked sprite.
		Assert.Same(sprites.clickedSprite, look.sprite);
		Engine.MouseUp(0);
		Engine.Step(frame);
		Assert.Same(sprites.baseSprite, look.sprite);
	}

	[Fact]
	public void F1_TopmostVisibleButtonTakesTheClick()
	{
		GameObject menu = null, lowTarget = null, highTarget = null;
		LoadScene("Test", () =>
		{
			Stand();
			lowTarget = AddEnable(Button("Low", null, 0f, 0f, 1));
			menu = new GameObject("Menu");
			// High is given the larger last argument and sits under Menu, so deactivating Menu
			// later hides it.
			highTarget = AddEnable(Button("High", menu.transform, 0f, 0f, 2));
		});
		ClickAt(0f, 0f);
		Assert.True(highTarget.activeSelf);
		Assert.False(lowTarget.activeSelf);

		// The target is reset so the next click's effect can be told apart; with Menu inactive
		// that click falls through to Low.
		highTarget.SetActive(false);
		menu.SetActive(false);
		ClickAt(0f, 0f);
		Assert.False(highTarget.activeSelf);
		Assert.True(lowTarget.activeSelf);
	}

	[Fact]
	public void F1_LockedButtonGivesNoClick()
	{
		Button2D button = null;
		GameObject target = null;
		LoadScene("Test", () =>
		{
			Stand();
			button = Button("Button", null, 0f, 0f, 0);
			target = AddEnable(button);
		});
		// A locked button ignores a full press and release.
		button.locked = true;
		ClickAt(0f, 0f);
		Assert.False(target.activeSelf);

		button.locked = false;
		MoveTo(0f, 0f);
		Engine.MouseDown(0);
		Engine.Step(frame);
		// Locked between press and release, the release gives no click, even though the lock is
		// lifted again before the assertion.
		button.locked = true;
		Engine.MouseUp(0);
		Engine.Step(frame);
		button.locked = false;
		Assert.False(target.activeSelf);

		ClickAt(0f, 0f);
		Assert.True(target.activeSelf);
	}

	[Fact]
	public void F1_TouchThatPressedTheButtonClicksWhereverLifted()
	{
		GameObject target = null;
		LoadScene("Test", () =>
		{
			Stand();
			target = AddEnable(Button("Button", null, 0f, 0f, 0));
		});
		Application.platform = RuntimePlatform.Android;
		// Touch 1 began off the button, so ending over it gives no click; touch 2 began on it, so
		// ending off it still clicks.
		Tap(1, TouchPhase.Began, 3f, 3f);
		Tap(1, TouchPhase.Moved, 0f, 0f);
		Tap(1, TouchPhase.Ended, 0f, 0f);
		Assert.False(target.activeSelf);

		Tap(2, TouchPhase.Began, 0f, 0f);
		Tap(2, TouchPhase.Moved, 3f, 3f);
		Tap(2, TouchPhase.Ended, 3f, 3f);
		Assert.True(target.activeSelf);
	}

	[Fact]
	public void F1_ActivatorLocksInputUntilItCompletes()
	{
		Held held = null;
		LoadScene("Test", () =>
		{
			Stand();
			Button2D button = Button("Button", null, 0f, 0f, 0);
			held = new GameObject("Held").AddComponent<Held>();
			button.gameObject.AddComponent<Button2DR_Activator>().activateOnClick = new Activators.Activation() { activator = held };
		});
		ClickAt(0f, 0f);
		Assert.Equal(1, held.activations);
		// While Held runs, input stays locked and the second click does not reach it.
		Assert.True(InputControls.locked);
		ClickAt(0f, 0f);
		Assert.Equal(1, held.activations);

		held.Finish();
		Assert.False(InputControls.locked);
		ClickAt(0f, 0f);
		Assert.Equal(2, held.activations);
	}

	[Fact]
	public void F1_SliderFollowsDragAndMovesScrollArea()
	{
		Button2DR_Slider slider = null;
		Transform area = null;
		LoadScene("Test", () =>
		{
			Camera cam = Stand();
			Button2D button = Button("Slider", null, 0f, 0f, 0);
			// A 4 by 1 collider covers the track from A at x -2 to B at x 2.
			button.GetComponent<BoxCollider2D>().size = new Vector2(4f, 1f);
			slider = button.gameObject.AddComponent<Button2DR_Slider>();
			slider.parentCam = cam;
			slider.pointA = new GameObject("A").transform;
			slider.pointA.position = new Vector3(-2f, 0f, 0f);
			slider.pointB = new GameObject("B").transform;
			slider.pointB.position = new Vector3(2f, 0f, 0f);
			slider.sliderHandle = new GameObject("Handle").transform;
			ScrollArea scroll = new GameObject("Scroll").AddComponent<ScrollArea>();
			scroll.slider = slider;
			scroll.pointA = new GameObject("AreaA").transform;
			scroll.pointB = new GameObject("AreaB").transform;
			scroll.pointB.position = new Vector3(0f, 8f, 0f);
			scroll.scrollArea = area = new GameObject("Area").transform;
		});
		MoveTo(0f, 0f);
		Engine.MouseDown(0);
		Engine.Step(frame);
		// The expected values fit a percentage of (1 - (-2)) / 4 = 0.75 along A to B, the handle
		// at x 1, and the area moved by -(0.75 × 8) = -6, set against AreaA to AreaB 8 units
		// apart; the pointer's y of 0.3 plays no part.
		MoveTo(1f, 0.3f);
		Assert.Equal(0.75f, slider.sliderPercentage, 3);
		Assert.Equal(1f, slider.sliderHandle.position.x, 3);
		Assert.Equal(-6f, area.position.y, 3);

		// Dragged past its end and released off the slider, it stays there.
		MoveTo(3f, 0f);
		// Past B the percentage is held at 1.
		Assert.Equal(1f, slider.sliderPercentage, 3);
		Engine.MouseUp(0);
		Engine.Step(frame);
		// After release, pointer moves no longer change it.
		MoveTo(-1f, 0f);
		Assert.Equal(1f, slider.sliderPercentage, 3);
	}

	[Fact]
	public void F2_NewestControllerTakesTheKey()
	{
		KeyTaker older = new GameObject("Older").AddComponent<KeyTaker>();
		KeyTaker newer = new GameObject("Newer").AddComponent<KeyTaker>();
		Engine.Step(frame);
		Engine.KeyDown(KeyCode.Escape);
		Engine.Step(frame);
		// The newer controller is asked first and takes the key, so the older one is never offered
		// it.
		Assert.Equal(1, newer.taken);
		Assert.Equal(0, older.taken);
	}

	[Fact]
	public void F2_KeyPassesOnUntilTakenAndLockStopsIt()
	{
		KeyTaker older = new GameObject("Older").AddComponent<KeyTaker>();
		KeyTaker newer = new GameObject("Newer").AddComponent<KeyTaker>();
		// newer declines, so Escape goes on to older as well.
		newer.take = false;
		Engine.Step(frame);
		Engine.KeyDown(KeyCode.Escape);
		Engine.Step(frame);
		Assert.Equal(1, newer.taken);
		Assert.Equal(1, older.taken);

		// Shown again, the older one comes to the front.
		newer.take = true;
		older.gameObject.SetActive(false);
		older.gameObject.SetActive(true);
		Engine.KeyDown(KeyCode.Escape);
		Engine.Step(frame);
		Assert.Equal(1, newer.taken);
		// newer's count stays 1 because older, now first, took the key.
		Assert.Equal(2, older.taken);

		// With input locked, no controller is offered the key.
		InputControls.LockInput();
		Engine.KeyDown(KeyCode.Escape);
		Engine.Step(frame);
		Assert.Equal(2, older.taken);
	}

	[Fact]
	public void F2_TouchesAreTrackedUntilLifted()
	{
		// The list is taken once and read live afterwards, so the assertions need InputControls to
		// update this same list object.
		List<EasyTouch> touches = InputControls.touch.touches;
		int ended = 0;
		Engine.Step(frame);
		Engine.SetTouches(new Touch() { fingerId = 1, phase = TouchPhase.Began }, new Touch() { fingerId = 2, phase = TouchPhase.Began });
		Engine.Step(frame);
		Assert.Equal(2, touches.Count);
		touches[0].onEnd += () => ended++;
		touches[1].onEnd += () => ended++;

		Engine.SetTouches(new Touch() { fingerId = 2, phase = TouchPhase.Moved, position = new Vector2(5f, 6f) });
		Engine.Step(frame);
		// Finger 1 is missing from this frame's touches, so its entry is dropped and its onEnd
		// runs; finger 2's entry carries the new position.
		Assert.Single(touches);
		Assert.Equal(new Vector2(5f, 6f), touches[0].touch.position);
		Assert.Equal(1, ended);

		Engine.SetTouches(new Touch() { fingerId = 2, phase = TouchPhase.Ended });
		Engine.Step(frame);
		Engine.Step(frame);
		// After two more steps the Ended touch is gone and each onEnd has run once.
		Assert.Empty(touches);
		Assert.Equal(2, ended);
	}
}
