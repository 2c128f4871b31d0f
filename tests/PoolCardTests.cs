using System.Collections.Generic;
using UnityEngine;
using CardGame;
using GameStuff;
using Xunit;

public class PoolCardTests : EngineTest
{
	public PoolCardTests()
	{
		CardSpot.spots.Clear();
	}

	protected static void Scene(System.Action build)
	{
		Engine.AddScene("Test", build);
		Application.LoadLevel("Test");
	}

	protected static GameObject New(string name, float x, float y)
	{
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(x, y, 0f);
		return obj;
	}

	protected static GameObject PoolAsset(string name, float lifeTime)
	{
		GameObject asset = Engine.NewAsset(name);
		asset.AddComponent<ObjectPoolObj>().lifeTime = lifeTime;
		return asset;
	}

	// Camera at the origin, orthographic size 5, on the stand-in's 1024 by 768 screen.
	protected static void Point(float x, float y)
	{
		Engine.mousePosition = new Vector3((x / (5f * 1024f / 768f) + 1f) * 512f, (y / 5f + 1f) * 384f, 0f);
	}

	protected static void Camera()
	{
		New("Camera", 0f, 0f).AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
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
		Scene(delegate
		{
			enabler = New("Fountain", 0f, 0f).AddComponent<PoolSpawnerEnabler>();
			GameObject spawnerObj = New("Spawner", 5f, 0f);
			spawnerObj.transform.parent = enabler.transform;
			spawner = spawnerObj.AddComponent<PoolSpawner>();
			spawner.poolPrefab = spark;
			spawner.spawnRate = 10f;
			PoolSpawnerArea_Cube cube = spawnerObj.AddComponent<PoolSpawnerArea_Cube>();
			cube.minRange = new Vector3(-1f, 0f, 0f);
			cube.maxRange = new Vector3(1f, 0f, 0f);
		});
		Engine.Step(frame);
		Assert.Equal(0, spawner.poolSize);

		enabler.Activate(1, null);
		Engine.Step(frame);
		Transform first = spawner.GetObject(0).transform;
		Assert.Same(sprite, first.GetComponent<SpriteRenderer>().sprite);
		Assert.InRange(first.position.x, 4f, 6f);
		Engine.Step(frame);
		Engine.Step(frame);
		Assert.Equal(0.3f, first.position.y, 3);
		Wait(1f);
		Assert.InRange(spawner.poolSize, 4, 7);
		Assert.True(spawner.totalActiveAmount > 0);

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
		GameObject coin = PoolAsset("Coin", 0f);
		PoolSpawner spawner = null;
		Scene(delegate
		{
			spawner = New("Spawner", 0f, 0f).AddComponent<PoolSpawner>();
			spawner.poolPrefab = coin;
			spawner.spawnRate = 10f;
			spawner.spawning = true;
		});
		Wait(1f);
		Assert.Single(Object.FindObjectsOfType<PoolSpawner>());
		Assert.Equal(10, spawner.poolSize);
		Assert.Equal(10, spawner.totalActiveAmount);
		Assert.Null(spawner.GetObject(0).GetComponent<PoolSpawner>());
		Assert.Same(spawner.transform, spawner.GetObject(0).transform.parent);
	}

	[Fact]
	public void F10_PooledObjectReturnsAfterLifetimeAndIsReused()
	{
		GameObject coin = PoolAsset("Coin", 0.25f);
		ObjectPool pool = null;
		Scene(delegate
		{
			pool = New("Pool", 0f, 0f).AddComponent<ObjectPool>();
			pool.poolPrefab = coin;
			pool.maxPoolSize = 2;
		});
		ObjectPoolObj a = pool.PullPoolObject();
		ObjectPoolObj b = pool.PullPoolObject();
		Assert.Null(pool.PullPoolObject());
		Assert.Equal(2, pool.totalActiveAmount);

		Wait(0.3f);
		Assert.False(a.gameObject.activeSelf);
		Assert.Equal(0, pool.totalActiveAmount);
		Assert.Same(a, pool.PullPoolObject());
		Assert.Equal(2, pool.poolSize);
		a.RemovePoolObject();
		a.RemovePoolObject();
		Assert.Equal(0, pool.totalActiveAmount);
		Object.Destroy(b.gameObject);
		Engine.Step(frame);
		Assert.Equal(1, pool.poolSize);

		// Called on a prefab asset, the pool works on one scene instance.
		ObjectPool poolAsset = Engine.NewAsset("CoinPool").AddComponent<ObjectPool>();
		poolAsset.poolPrefab = coin;
		poolAsset.PullPoolObject();
		poolAsset.PullPoolObject();
		Assert.Equal(2, Object.FindObjectsOfType<ObjectPool>().Length);
		Assert.Equal(2, ((ObjectPool)AutoInstance.GetInstance(poolAsset)).poolSize);
	}

	protected CardManager cards;
	protected CardPlayerInput input;
	protected CardSpot spotA;
	protected CardSpot spotB;
	protected SpriteText movesText;

	protected void CardScene()
	{
		GameObject card = Engine.NewAsset("Card");
		card.AddComponent<BoxCollider2D>();
		card.AddComponent<SpriteRenderer>();
		card.AddComponent<CardInstance>();
		Scene(delegate
		{
			Camera();
			GameObject game = New("CardGame", 0f, 0f);
			game.AddComponent<CardBaseGame>();
			game.AddComponent<BaseGameResponse>();
			cards = New("Cards", 0f, 0f).AddComponent<CardManager>();
			cards.poolPrefab = card.GetComponent<CardInstance>();
			cards.poolSize = 2;
			input = New("Input", 0f, 0f).AddComponent<CardPlayerInput>();
			input.draggingSpeed = 100f;
			spotA = Spot("SpotA", -3f);
			spotB = Spot("SpotB", 3f);
			GameObject moves = New("Moves", 0f, 4f);
			movesText = moves.AddComponent<SpriteText>();
			movesText.charRenderer = moves.AddComponent<SpriteRenderer>();
			movesText.areaWidth = 100f;
			movesText.lineCount = 1;
			SpriteTextData.LineData digits = new SpriteTextData.LineData();
			digits.textLine = "0123456789";
			digits.textSprites = new Sprite[10];
			for (int i = 0; i < 10; i++)
			{
				digits.textSprites[i] = new Sprite(new Rect(0f, 0f, 1f, 1f));
			}
			movesText.spriteTextData = moves.AddComponent<SpriteTextData>();
			movesText.spriteTextData.lineDatas = new SpriteTextData.LineData[] { digits };
			moves.AddComponent<CardMovesUI>().movesText = movesText;
		});
		Engine.Step(frame);
	}

	protected static CardSpot Spot(string name, float x)
	{
		GameObject spot = New(name, x, 0f);
		spot.AddComponent<BoxCollider2D>();
		return spot.AddComponent<CardSpot>();
	}

	protected static void Drag(float fromX, float fromY, float toX, float toY)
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
		Assert.Equal(new Vector3(3f, -0.3f, -0.01f), c1.transform.position);
		Assert.Equal(1, CardBaseGame.baseCardGame.moves);
		Assert.Equal("1", movesText.text);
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

		Drag(-3f, -0.7f, 0f, 3f);
		Assert.Same(spotA, c1.spot);
		Assert.Equal(home, c1.transform.position);
		Assert.Equal(Quaternion.identity, c1.transform.rotation);
		Drag(-3f, -0.7f, -3f, 0.2f);
		Assert.Same(spotA, c1.spot);
		Assert.Equal(home, c1.transform.position);
		Assert.Equal(0, CardBaseGame.baseCardGame.moves);

		// A card under the pointer takes the drop for its spot.
		Drag(-3f, -0.7f, 3f, 0.2f);
		Assert.Same(spotB, c1.spot);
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
		Assert.Equal(3, cards.currentPoolSize);
		spotA.DropCardStack(new List<CardInstance> { c0, c1 }, true);
		c0.gameObject.SetActive(false);
		Assert.Null(c0.spot);
		Assert.Equal(0, c1.stackIndex);
		Assert.Equal(new Vector3(-3f, 0f, 0f), c1.transform.position);
		Assert.Same(c0, cards.GetNewCard());
		Assert.Equal(3, cards.currentPoolSize);
		c0.gameObject.SetActive(false);
		c2.gameObject.SetActive(false);

		List<string> done = new List<string>();
		CardManager.AddActionToQueue(new CardAction(0.25f, delegate { done.Add("a"); }));
		CardManager.AddActionToQueue(new CardAction(0.1f, delegate { done.Add("b"); }));
		CardManager.SetQueueCallback(delegate { done.Add("done"); });
		Point(-3f, 0f);
		Engine.MouseDown(0);
		Engine.Step(frame);
		Engine.MouseUp(0);
		Engine.Step(frame);
		Assert.False(input.draggingCards);
		Assert.Empty(done);
		Engine.Step(frame);
		Assert.Equal(new[] { "a" }, done);
		Engine.Step(frame);
		Wait(0.5f);
		Assert.Equal(new[] { "a", "b", "done" }, done);
		Engine.MouseDown(0);
		Engine.Step(frame);
		Assert.True(input.draggingCards);
	}
}
