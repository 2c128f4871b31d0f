/*
 * Tests object pools, particle spawners, and a card game's dragging, dropping, pooling and action
 * queue. Pool tests make prefab assets with NewAsset, build a scene in LoadScene, and then pull,
 * wait and assert on pool counts. CardScene builds a card asset, a CardBaseGame, a CardManager
 * pool, the player input, two spots at x = -3 and x = 3, and a moves counter, and stores them in
 * fields that the card tests drive through Drag, Tap and ClickAt.
 */
using System.Collections.Generic;
using UnityEngine;
using CardGame;
using GameStuff;
using Xunit;

public class PoolCardTests : EngineTest
{
	public PoolCardTests()
	{
		// CardSpot.spots is static and outlives each test instance, so it is cleared to keep spots
		// from earlier tests out.
		CardSpot.spots.Clear();
	}

	static GameObject PoolAsset(string name, float lifeTime)
	{
		GameObject asset = Engine.NewAsset(name);
		asset.AddComponent<ObjectPoolObj>().lifeTime = lifeTime;
		return asset;
	}

	[Fact]
	public void F10_EnablerStartsSpawnerWhoseParticlesExpireBackIntoPool()
	{
		GameObject spark = Engine.NewAsset("Spark");
		spark.AddComponent<SpriteRenderer>();
		PoolParticle2D particle = spark.AddComponent<PoolParticle2D>();
		particle.lifeTime = 0.4f;
		particle.maxLifeTime = 0.6f;
		particle.constantAcceleration = new Vector2(0f, 10f);
		Sprite sprite = new Sprite();
		particle.possibleSprites.Add(sprite);
		PoolSpawnerEnabler enabler = null;
		PoolSpawner spawner = null;
		LoadScene("Test", delegate
		{
			enabler = new GameObject("Fountain").AddComponent<PoolSpawnerEnabler>();
			GameObject spawnerObj = New("Spawner", enabler.transform, 5f, 0f);
			spawner = spawnerObj.AddComponent<PoolSpawner>();
			spawner.poolPrefab = spark;
			spawner.spawnRate = 10f;
			PoolSpawnerArea_Cube cube = spawnerObj.AddComponent<PoolSpawnerArea_Cube>();
			cube.minRange = new Vector3(-1f, 0f, 0f);
			cube.maxRange = new Vector3(1f, 0f, 0f);
		});
		// Nothing spawns before activation, so the pool is still empty.
		Assert.Equal(0, spawner.poolSize);

		enabler.Activate(1, null);
		Engine.Step(frame);
		Transform first = spawner.GetObject(0).transform;
		Assert.Same(sprite, first.GetComponent<SpriteRenderer>().sprite);
		// The spawner sits at x = 5 and its cube area spans ±1 in x, so spawns fall between 4 and
		// 6.
		Assert.InRange(first.position.x, 4f, 6f);
		Engine.Step(frame);
		Engine.Step(frame);
		Assert.Equal(0.3f, first.position.y, 3);
		Wait(1f);
		// At ten per second, with lives between 0.4 and 0.6 s, the pool levels off at 4 to 7
		// objects.
		Assert.InRange(spawner.poolSize, 4, 7);
		Assert.True(spawner.totalActiveAmount > 0);

		// Activation index 2 stops the spawner; after a second every particle has expired and gone
		// back inactive.
		enabler.Activate(2, null);
		Wait(1f);
		Assert.False(spawner.spawning);
		Assert.Equal(0, spawner.totalActiveAmount);
		for (int i = 0; i < spawner.poolSize; i++)
		{
			Assert.False(spawner.GetObject(i).gameObject.activeSelf);
		}
	}

	[Fact]
	public void F10_SpawnerInSceneSpawnsClonesOfItsPoolObjectAtItsRate()
	{
		// A lifetime of 0 here means coins never return, so all spawned coins stay active.
		GameObject coin = PoolAsset("Coin", 0f);
		PoolSpawner spawner = null;
		LoadScene("Test", delegate
		{
			spawner = new GameObject("Spawner").AddComponent<PoolSpawner>();
			spawner.poolPrefab = coin;
			spawner.spawnRate = 10f;
			spawner.spawning = true;
		});
		Wait(0.9f);
		Assert.Single(Object.FindObjectsOfType<PoolSpawner>());
		// 0.9 s at ten per second gives ten coins.
		Assert.Equal(10, spawner.poolSize);
		Assert.Equal(10, spawner.totalActiveAmount);
		// The clones carry no PoolSpawner of their own, and they are parented under the spawner.
		Assert.Null(spawner.GetObject(0).GetComponent<PoolSpawner>());
		Assert.Same(spawner.transform, spawner.GetObject(0).transform.parent);
	}

	[Fact]
	public void F10_PooledObjectReturnsAfterLifetimeAndIsReused()
	{
		GameObject coin = PoolAsset("Coin", 0.25f);
		ObjectPool pool = null;
		LoadScene("Test", delegate
		{
			pool = new GameObject("Pool").AddComponent<ObjectPool>();
			pool.poolPrefab = coin;
			pool.maxPoolSize = 2;
		});
		ObjectPoolObj a = pool.PullPoolObject();
		ObjectPoolObj b = pool.PullPoolObject();
		// With maxPoolSize 2, a third pull gives null.
		Assert.Null(pool.PullPoolObject());
		Assert.Equal(2, pool.totalActiveAmount);

		Wait(0.3f);
		// After 0.3 s, past the 0.25 s lifetime, both objects have gone back inactive.
		Assert.False(a.gameObject.activeSelf);
		Assert.Equal(0, pool.totalActiveAmount);
		Assert.Same(a, pool.PullPoolObject());
		Assert.Equal(2, pool.poolSize);
		a.RemovePoolObject();
		// A second remove does not push the active count below zero.
		a.RemovePoolObject();
		Assert.Equal(0, pool.totalActiveAmount);
		Object.Destroy(b.gameObject);
		Engine.Step(frame);
		// Destroying a pooled object shrinks the pool once a frame has passed.
		Assert.Equal(1, pool.poolSize);

		// Called on a prefab asset, the pool works on one scene instance.
		ObjectPool poolAsset = Engine.NewAsset("CoinPool").AddComponent<ObjectPool>();
		poolAsset.poolPrefab = coin;
		poolAsset.PullPoolObject();
		poolAsset.PullPoolObject();
		// Pulling from the asset makes one scene pool, so two ObjectPools exist and the scene one
		// holds both pulls.
		Assert.Equal(2, Object.FindObjectsOfType<ObjectPool>().Length);
		Assert.Equal(2, ((ObjectPool)AutoInstance.GetInstance(poolAsset)).poolSize);
	}

	CardManager cards;
	CardPlayerInput input;
	CardSpot spotA;
	CardSpot spotB;
	SpriteText movesText;

	void CardScene()
	{
		GameObject card = Engine.NewAsset("Card");
		card.AddComponent<BoxCollider2D>();
		card.AddComponent<SpriteRenderer>();
		card.AddComponent<CardInstance>();
		LoadScene("Test", delegate
		{
			Stand();
			GameObject game = new GameObject("CardGame");
			game.AddComponent<CardBaseGame>();
			game.AddComponent<BaseGameResponse>();
			cards = new GameObject("Cards").AddComponent<CardManager>();
			cards.poolPrefab = card.GetComponent<CardInstance>();
			// The pool starts with two cards; a later test shows a third request grows it.
			cards.poolSize = 2;
			input = new GameObject("Input").AddComponent<CardPlayerInput>();
			input.draggingSpeed = 100f;
			spotA = Spot("SpotA", -3f);
			spotB = Spot("SpotB", 3f);
			movesText = Text(null);
			movesText.gameObject.AddComponent<CardMovesUI>().movesText = movesText;
		});
		Engine.Step(frame);
	}

	static CardSpot Spot(string name, float x)
	{
		GameObject spot = New(name, null, x, 0f);
		spot.AddComponent<BoxCollider2D>();
		return spot.AddComponent<CardSpot>();
	}

	/// <summary>
	/// Each step (press, move, release) gets its own frame, so the input sees each phase
	/// separately.
	/// </summary>
	static void Drag(float fromX, float fromY, float toX, float toY)
	{
		Point(fromX, fromY);
		Engine.MouseDown(0);
		Engine.Step(frame);
		Point(toX, toY);
		Engine.Step(frame);
		Engine.MouseUp(0);
		Engine.Step(frame);
	}

	[Fact]
	public void F11_DraggedStackDropsOnSpotAndCountsMove()
	{
		CardScene();
		CardInstance c0 = cards.GetNewCard();
		CardInstance c1 = cards.GetNewCard();
		spotA.DropCardStack(new List<CardInstance> { c0, c1 }, true);
		Assert.Equal("0", movesText.text);

		// The bottom card's uncovered edge picks up the whole stack.
		Drag(-3f, 0.4f, 3f, 0f);
		Assert.Same(spotB, c0.spot);
		Assert.Same(spotB, c1.spot);
		// The second card sits 0.3 below the first and 0.01 nearer in z.
		Assert.Equal(new Vector3(3f, -0.3f, -0.01f), c1.transform.position);
		Assert.Equal(1, CardBaseGame.baseCardGame.moves);
		Assert.Equal("1", movesText.text);
	}

	[Fact]
	public void F11_TouchDragsStackOntoSpotOnMobile()
	{
		CardScene();
		CardInstance c0 = cards.GetNewCard();
		CardInstance c1 = cards.GetNewCard();
		spotA.DropCardStack(new List<CardInstance> { c0, c1 }, true);
		// On Android the input reads touches instead of the mouse.
		Application.platform = RuntimePlatform.Android;

		Tap(1, TouchPhase.Began, -3f, 0.4f);
		Assert.True(input.draggingCards);
		Tap(1, TouchPhase.Moved, 3f, 0f);
		Tap(1, TouchPhase.Ended, 3f, 0f);
		Assert.Same(spotB, c0.spot);
		Assert.Same(spotB, c1.spot);
		Assert.Equal(1, CardBaseGame.baseCardGame.moves);
	}

	[Fact]
	public void F11_StackDroppedNowhereOrOnItsOwnSpotGoesBackUncounted()
	{
		CardScene();
		CardInstance c0 = cards.GetNewCard();
		CardInstance c1 = cards.GetNewCard();
		CardInstance c2 = cards.GetNewCard();
		spotA.DropCardStack(new List<CardInstance> { c0, c1 }, true);
		spotB.DropCardStack(new List<CardInstance> { c2 }, true);
		Vector3 home = c1.transform.position;

		// Pressing at y = -0.7 picks c1 alone; dropping at (0, 3) hits no spot, so it goes back
		// home unrotated.
		Drag(-3f, -0.7f, 0f, 3f);
		Assert.Same(spotA, c1.spot);
		Assert.Equal(home, c1.transform.position);
		Assert.Equal(Quaternion.identity, c1.transform.rotation);
		// Dropping on its own spot also goes back and adds no move.
		Drag(-3f, -0.7f, -3f, 0.2f);
		Assert.Same(spotA, c1.spot);
		Assert.Equal(home, c1.transform.position);
		Assert.Equal(0, CardBaseGame.baseCardGame.moves);

		// A card under the pointer takes the drop for its spot.
		Drag(-3f, -0.7f, 3f, 0.2f);
		Assert.Same(spotB, c1.spot);
		// Dropped onto c2, the card stacks on spotB at index 1.
		Assert.Equal(1, c1.stackIndex);
		Assert.Equal(1, CardBaseGame.baseCardGame.moves);
	}

	[Fact]
	public void F11_PoolReusesFreedCardsAndQueueHoldsInputUntilDone()
	{
		CardScene();
		CardInstance c0 = cards.GetNewCard();
		CardInstance c1 = cards.GetNewCard();
		CardInstance c2 = cards.GetNewCard();
		// A third request grows the pool past its size of 2.
		Assert.Equal(3, cards.currentPoolSize);
		spotA.DropCardStack(new List<CardInstance> { c0, c1 }, true);
		// Deactivating a card takes it off its spot, and the card above drops to index 0 at the
		// spot's (-3, 0, 0).
		c0.gameObject.SetActive(false);
		Assert.Null(c0.spot);
		Assert.Equal(0, c1.stackIndex);
		Assert.Equal(new Vector3(-3f, 0f, 0f), c1.transform.position);
		// The freed card is reused rather than a new one made.
		Assert.Same(c0, cards.GetNewCard());
		Assert.Equal(3, cards.currentPoolSize);
		c0.gameObject.SetActive(false);
		c2.gameObject.SetActive(false);

		List<string> done = new List<string>();
		CardManager.AddActionToQueue(new CardAction(0.25f, delegate { done.Add("a"); }));
		CardManager.AddActionToQueue(new CardAction(0.1f, delegate { done.Add("b"); }));
		CardManager.SetQueueCallback(delegate
		{
			done.Add("done");
			CardManager.AddActionToQueue(new CardAction(0.1f, delegate { done.Add("c"); }));
			CardManager.SetQueueCallback(delegate { done.Add("done again"); });
		});
		ClickAt(-3f, 0f);
		// While queued actions run, a click on a card starts no drag.
		Assert.False(input.draggingCards);
		Assert.Empty(done);
		Engine.Step(frame);
		// The first action runs on the next frame.
		Assert.Equal(new[] { "a" }, done);
		Engine.Step(frame);
		Wait(0.5f);
		// The durations add up to 0.45 s, within the time waited, so the callback and the action
		// it queues also finish.
		Assert.Equal(new[] { "a", "b", "done", "c", "done again" }, done);
		Engine.MouseDown(0);
		Engine.Step(frame);
		// Once the queue is empty, pressing on the remaining card starts a drag.
		Assert.True(input.draggingCards);
	}
}
