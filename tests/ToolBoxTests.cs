/*
 * Tests the static helpers (grid snapping, searching children and parents, pixel and screen
 * conversion, debug levels, touch events) and the spawning components AudioPlayer, Spawner,
 * PlatformController and ObjectPooler. Prefab places a template under an inactive holder, so
 * FindObjectsOfType skips it and counts only spawned copies. Off creates a component on an
 * inactive object, so its lists and flags are filled before its start-up code runs.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static TouchControllerEvents;

public class ToolBoxTests : EngineTest
{
	static T Prefab<T>() where T : Component
	{
		GameObject h = new GameObject("Prefabs");
		h.SetActive(false);
		return Make<T>("P", h.transform);
	}

	static T Off<T>() where T : Component
	{
		GameObject g = new GameObject("O");
		g.SetActive(false);
		return g.AddComponent<T>();
	}

	[Fact]
	public void SnapToGridRoundsEachAxis()
	{
		Assert.Equal(new Vector3(2, 1, -3), ToolBox.SnapToGrid(new Vector3(2.2f, 0.45f, -2.6f), Vector3.one));
	}

	[Fact]
	public void FindsChildrenByNameAndComponentsInParents()
	{
		Transform root = Make<IdentityBase>("Root").transform, mid = new GameObject("Mid").transform, leaf = new GameObject("Leaf").transform;
		mid.parent = root;
		leaf.parent = mid;
		// Mid is inactive, yet Leaf is still found below it, so the search includes inactive
		// children.
		mid.gameObject.SetActive(false);
		Assert.Equal(leaf.gameObject, ToolBox.GetChildRecursively("Leaf", root));
		Assert.Null(ToolBox.GetChildRecursively("None", root));
		Assert.Equal(root.GetComponent<IdentityBase>(), ToolBox.GetComponentInParents<IdentityBase>(leaf));
		// Walking up from Leaf finds IdentityBase on Root and returns null when no ancestor has
		// the component.
		Assert.Null(ToolBox.GetComponentInParents<Rigidbody>(leaf));
	}

	[Fact]
	public void GUIHelperConvertsPixelsAndScreenFractions()
	{
		Rect px = new Rect(640, 180, 320, 720), s = new Rect(0.5f, 0.25f, 0.25f, 1);
		// The numbers fit a 1280 × 720 screen: 640 / 1280 = 0.5 and 180 / 720 = 0.25.
		Assert.Equal(s, GUIHelper.PixelsToScreen(px));
		Assert.Equal(px, GUIHelper.ScreenToPixels(s));
	}

	[Fact]
	public void DebugManagerShowsLevelAllOnlyAtLevelAll()
	{
		StringWriter w = new StringWriter();
		TextWriter o = System.Console.Out;
		System.Console.SetOut(w);
		DebugManager.Log("a", null, 1);
		DebugManager.Log("b", null, DebugType.ALL);
		DebugManager.debugLevel = DebugType.ALL;
		DebugManager.LogWarning("c", null, DebugType.ALL);
		DebugManager.debugLevel = 1;
		System.Console.SetOut(o);
		// At level 1, "a" prints and the ALL-level "b" does not. "c" prints because the level was
		// ALL when it was logged.
		Assert.Equal("a\nc\n", w.ToString());
	}

	[Fact]
	public void TouchEventsReachTheirOwnSubscribers()
	{
		string got = "";
		// Each handler records a letter, and the began handler also records the finger id, 7.
		EventHandlers.TouchHandlerSingle b = t => got += "b" + t.fingerId, m = t => got += "m", s = t => got += "s", e = t => got += "e";
		OnTouchControllerBegan += b;
		OnTouchControllerMoved += m;
		OnTouchControllerStationary += s;
		OnTouchControllerEnded += e;
		InvokeTouchControllerBegan(new TouchContainer { fingerId = 7 });
		InvokeTouchControllerMoving(new TouchContainer());
		InvokeTouchControllerStationary(new TouchContainer());
		InvokeTouchControllerEnded(new TouchContainer());
		// The events are static, so every handler is removed before the assert.
		OnTouchControllerBegan -= b;
		OnTouchControllerMoved -= m;
		OnTouchControllerStationary -= s;
		OnTouchControllerEnded -= e;
		Assert.Equal("b7mse", got);
	}

	[Fact]
	public void AudioPlayerTakesNextTrackInOrderOrAtRandom()
	{
		AudioPlayer p = Off<AudioPlayer>();
		AudioSource src = p.mySource = p.gameObject.AddComponent<AudioSource>();
		for (int i = 0; i < 3; i++) p.myAudioList.Add(new AudioClip { name = "" + i });
		p.orderFromList = true;
		p.gameObject.SetActive(true);
		string Next(int n)
		{
			string s = "";
			for (; n > 0; n--) { p.GetNextTrack(); p.PlayAudio(); s += src.clip.name; }
			return s;
		}
		// With the clips named 0, 1 and 2 and order on, GetNextTrack advances before each play and
		// wraps: 1, 2, 0, 1.
		Assert.Equal("1201", Next(4));
		p.randomFromList = true;
		Random.InitState(3);
		string want = "";
		for (int i = 0; i < 8; i++) want += Random.Range(0, 3);
		Random.InitState(3);
		// Reseeding with 3 replays the same sequence, so the random picks are expected to match
		// Random.Range(0, 3), one draw per track.
		Assert.Equal(want, Next(8));
	}

	[Fact]
	public void SpawnerPlacesAnActiveCopyAtTheSpawnPoint()
	{
		Spawner s = Make<Spawner>();
		s.SpawnLocation = new GameObject("Point").transform;
		s.SpawnLocation.position = new Vector3(1, 2, 3);
		s.ObjectToSpawn = Prefab<IdentityBase>().gameObject;
		s.Spawn();
		// The copy is found at the spawn point while the template stays hidden under its holder.
		Assert.Equal(s.SpawnLocation.position, Object.FindObjectOfType<IdentityBase>().transform.position);
	}

	[Fact]
	public void PlatformControllerNeverPicksTwoUnavoidablesInARow()
	{
		Random.InitState(1);
		PlatformController pc = Off<PlatformController>();
		pc.SpawnLocation = pc.transform;
		pc.DefaultSafePlatform = new GameObject("Safe");
		pc.UnavoidableObstacles = new[] { Prefab<IdentityBase>().gameObject };
		pc.initialPlatformsToSpawn = 300;
		// With no safe or avoidable list nothing clears the last-unavoidable mark.
		pc.gameObject.SetActive(true);
		// Over 300 picks, only one unavoidable obstacle is spawned.
		Assert.Single(Object.FindObjectsOfType<IdentityBase>());
	}

	[Fact]
	public void ObjectPoolerHandsOutAGrownObjectAgain()
	{
		Random.InitState(1);
		ObjectPooler p = Off<ObjectPooler>();
		p.PooledObjectPrefabs.Add(Prefab<IdentityBase>().gameObject);
		p.WillGrow = true;
		p.gameObject.SetActive(true);
		// The first object handed out is made active, so the next request has to grow the pool.
		p.GetPooledObject().SetActive(true);
		GameObject grown = p.GetPooledObject();
		grown.SetActive(false);
		// Once inactive, the grown object is handed out again on every later request.
		for (int i = 0; i < 5; i++) Assert.Equal(grown, p.GetPooledObject());
	}
}
