/*
 * Tests that build each component on its own object under an inactive Scene root and switch the
 * root on with Go, so every script wakes together. They then drive time with Engine.Step and
 * Engine.Run, fake input through Input, and check results by positions, counts and event tallies.
 * Prefabs sit under a second root that stays inactive, which keeps them out of
 * FindGameObjectsWithTag and stops their scripts from running.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class ComponentTests : EngineTest
{
	/// <summary>
	/// Receives the messages the level generator sends to its tidy receiver. It records each cell
	/// passed to ModifyMap and counts FinishModifyMap calls.
	/// </summary>
	public class Tidy : MonoBehaviour
	{
		public List<Vector3> cells = new List<Vector3>();
		public int done;
		void ModifyMap(Vector3 p) { cells.Add(p); }
		void FinishModifyMap() { done++; }
	}

	readonly Transform r, pf;
	public ComponentTests()
	{
		r = new GameObject("Scene").transform;
		pf = new GameObject("Prefabs").transform;
		// Inactive roots keep objects added under them asleep until Go. The Prefabs root is never
		// switched on, so its objects never count as active.
		r.gameObject.SetActive(false);
		pf.gameObject.SetActive(false);
	}
	T Add<T>(string n = "T") where T : Component { var g = new GameObject(n); g.transform.parent = r; return g.AddComponent<T>(); }
	GameObject Prefab(string tag) { var g = new GameObject(tag) { tag = tag }; g.transform.parent = pf; return g; }
	void Go() { r.gameObject.SetActive(true); }
	/// <summary>
	/// Passes when a lies within 0.01 of e either way.
	/// </summary>
	static void Near(float e, float a) { Assert.InRange(a, e - 0.01f, e + 0.01f); }

	[Fact]
	public void KeyStartUpAndGenericEventsFire()
	{
		int k = 0, s = 0, l = 0; Object st = null;
		var key = Add<KeyEventCode>(); key.myKey = KeyCode.Space; key.KeyEvent += () => k++;
		var up = Add<StartUpEvent>(); up.delay = 0.5f; up.StartEvent += () => s++;
		var ge = Add<GenericEvent>(); ge.Activate += () => l++;
		EventHandlers.BasicGameObjectHandler h = o => st = o;
		GenericEvent.ActivateStaticEvent += h;
		Go();
		// Return is not the watched key, and 0.4 s is short of the 0.5 s start-up delay, so
		// neither count moves.
		Input.Press(KeyCode.Return); Engine.Run(0.4f);
		Assert.Equal((0, 0), (k, s));
		// 0.4 s plus 0.2 s makes 0.6 s, past the 0.5 s delay, so both counters reach 1.
		Input.Press(KeyCode.Space); Engine.Run(0.2f);
		Assert.Equal((1, 1), (k, s));
		Time.timeScale = 2;
		Input.Press(KeyCode.Space); Engine.Step();
		Assert.Equal(2, k);
		ge.FireActivateEvents();
		// By default only the local event fires: l becomes 1 and the static handler is not called.
		Assert.Null(st);
		ge.sendLocalEvents = false; ge.sendStaticEvents = true; ge.FireActivateEvents();
		// The handler is removed before the asserts, so a failing assert cannot leave it attached
		// to the static event for later tests.
		GenericEvent.ActivateStaticEvent -= h;
		// l stays 1 because local events were off for the second fire.
		Assert.Equal(1, l); Assert.Same(ge.gameObject, st);
	}

	[Fact]
	public void MessageButtonAndAxisEventsFire()
	{
		int n = 0; var got = new List<int>();
		var m = Add<MouseEvents>(); var g = m.gameObject;
		m.OnMouseDownEvent += () => n++; m.OnMouseUpEvent += () => n += 10; m.OnMouseDragEvent += () => n += 100;
		g.AddComponent<NGUIEvents>().OnClickedEvent += () => n += 1000;
		Add<InputEventDispatcher>().ButtonPressedEvent += i => got.Add(i);
		Add<InputTestHack>();
		var j = Add<AnalogueJoystick>(); j.horizontalAxisName = "H"; j.verticalAxisName = "V";
		Go();
		g.SendMessage("OnMouseDown"); g.SendMessage("OnMouseUp"); g.SendMessage("OnMouseDrag"); g.SendMessage("OnClick");
		// Each handler adds a different power of ten, so 1111 shows that down, up, drag and click
		// each ran exactly once.
		Assert.Equal(1111, n);
		Input.SetAxis("H", 0.5f); Input.SetAxis("V", -1); Input.PressButton("Fire1");
		Engine.Step(); Engine.Step();
		// Fire1 is reported as button 0, and only once across the two steps.
		Assert.Equal(new[] { 0 }, got);
		// The joystick reads H into x and V into y.
		Assert.Equal(new Vector3(0.5f, -1, 0), j.position);
	}

	[Fact]
	public void SweeperSpinnerAndRotatorMoveAndReverse()
	{
		var sw = Add<Obstacle_Sweeper>(); sw.XOffset = 1; sw.MovementDelayInSeconds = 2; sw.SweeperSpeed = 2;
		var sp = Add<spintowin>(); sp.MoveSpeed = new Vector3(0.1f, 0, 0); sp.SpinSpeed = Vector3.right; sp.delay = 0.5f; sp.ReverseOnDelay = true;
		var ro = Add<RotateByDegrees>(); ro.rotationObject = ro.gameObject; ro.DegreesToRotate = 90;
		Go(); ro.RotateCommand(); Engine.Run(0.5f);
		// x reaches 2.5 after 0.5 s, which is 0.1 for each 0.02 s. The rotator is halfway through
		// its 90 degrees.
		Near(2.5f, sp.transform.position.x);
		Near(45, ro.transform.eulerAngles.z);
		Engine.Run(0.5f);
		Assert.Equal(Vector3.right, sw.transform.localPosition);
		// After the 0.5 s delay the spinner reversed and returned to x = 0. The sweeper has
		// reached +XOffset.
		Near(0, sp.transform.position.x); Near(0, sp.transform.forward.y);
		Engine.Run(2.5f);
		// At 3.5 s the sweeper sits at -XOffset and the rotation has finished at 90.
		Assert.Equal(-Vector3.right, sw.transform.localPosition);
		Near(90, ro.transform.eulerAngles.z);
	}

	[Fact]
	public void ShakeReturnsAndFaderFadesToClear()
	{
		Random.InitState(1);
		Vector3 o = new Vector3(1, 2, 3);
		var sh = Add<ObjectShake>(); sh.duration = 0.5f; sh.magnitude = 1; sh.targetObject = sh.gameObject; sh.transform.position = o;
		var f = Add<ScreenFader>(); f.screenImage = f.gameObject.AddComponent<Image>(); f.fadeSpeed = 5;
		Go(); sh.ShakeObject(); f.FadeToClear(); Engine.Step();
		Vector3 p = sh.transform.position;
		// The shake moves the object but leaves z at its start value.
		Assert.True(p != o && p.z == 3);
		Engine.Run(1);
		// Once the 0.5 s shake ends, the object is back exactly where it started.
		Assert.Equal(o, sh.transform.position);
		Assert.True(f.screenImage.color.a < 0.01f);
	}

	[Fact]
	public void FollowersTrackTheirTargets()
	{
		Transform t = new GameObject("Target").transform;
		t.position = new Vector3(1, 2, 3); t.rotation = Quaternion.Euler(0, 90, 0);
		var c = Add<CameraFollow>(); c.target = t; c.offset = new Vector3(0, 5, -10); c.tag = "MainCamera";
		c.gameObject.AddComponent<Camera>();
		var vig = c.gameObject.AddComponent<VignetteAndChromaticAberration>();
		Add<WeirdCameraStuff>();
		var e = Add<Vector3Follow>(); e.Target = t.gameObject; e.ExactFollow = true; e.Offset = Vector3.up;
		var v = Add<Vector3Follow>(); v.Target = t.gameObject; v.TransformSpeed = 0.1f; v.FollowRotation = true;
		var l = Add<LineRendererMount>(); var lr = l.gameObject.AddComponent<LineRenderer>(); l.StartPoint = t; l.EndPoint = e.transform;
		Go(); Engine.Step();
		// The offset is added unrotated to the target at (1, 2, 3), giving (1, 7, -7). Looking
		// back at the target gives a forward of (1,2,3) - (1,7,-7) = (0, -5, 10).
		Assert.Equal(new Vector3(1, 7, -7), c.transform.position);
		Assert.Equal(new Vector3(0, -5, 10).normalized, c.transform.forward);
		Assert.Same(t, e.transform.parent);
		// v starts at the origin and moves 0.1 along the direction to the target in one step.
		Assert.Equal(new Vector3(1, 2, 3).normalized * 0.1f, v.transform.position);
		Assert.Equal(t.forward, v.transform.forward);
		t.position = new Vector3(4, 0, 0); Engine.Step();
		// The exact follower is parented to the target and keeps the Offset of up: (4, 0, 0) + (0,
		// 1, 0).
		Assert.Equal(new Vector3(4, 1, 0), e.transform.position);
		Assert.Equal(t.position, lr.GetPosition(0)); Assert.Equal(e.transform.position, lr.GetPosition(1));
		Engine.Run(150);
		Near(49.96f, vig.chromaticAberration);
	}

	[Fact]
	public void LimitedSpawnerCapsByTagAndPoolerReusesOrGrows()
	{
		var e = Prefab("Enemy");
		var s = Add<LimitedSpawner>(); s.objectToSpawn = e; s.TagToSearch = "Enemy"; s.ObjectCap = 2; s.copySpawnerTransform = true;
		s.transform.position = Vector3.right;
		var o = Add<ObjectPooler>(); o.PooledObjectPrefabs.Add(e);
		Go();
		// Each switch-on is a spawn attempt. Three attempts yield only two enemies because the cap
		// counts active objects tagged Enemy. The prefab is inactive, so it is not counted.
		for (int i = 0; i < 3; i++) { s.gameObject.SetActive(false); s.gameObject.SetActive(true); }
		var all = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(2, all.Length);
		// copySpawnerTransform places the clone at the spawner's position, (1, 0, 0).
		Assert.Equal(Vector3.right, all[1].transform.position);
		GameObject a = o.GetPooledObject();
		Assert.False(a.activeSelf); Assert.Equal("Enemy(Clone)", a.name);
		a.SetActive(true);
		// After the one pooled object is switched on, the pool has nothing to hand out while
		// WillGrow is off.
		Assert.Null(o.GetPooledObject());
		o.WillGrow = true;
		GameObject b = o.GetPooledObject();
		Assert.True(b.activeSelf && b != a);
	}

	[Fact]
	public void RandomGridPlacesEachPiece()
	{
		var g = Add<RandomLevelGenerator>(); g.thingsToSpawn = new[] { Prefab("Block") }; g.parent = g.transform;
		g.numberOfPiecesScalar = new Vector3(3, 2, 0); g.minimumSpacedAmount = new Vector3(2, 3, 0);
		g.startPosition = new Vector3(1, 0, 5); g.minimumScale = Vector3.one;
		Go(); Engine.Step();
		var b = GameObject.FindGameObjectsWithTag("Block");
		// Three by two pieces make six, so a zero z count still gives one layer.
		Assert.Equal(6, b.Length);
		// The last piece is two x spacings and one y spacing from the start: (1 + 2·2, 0 + 3, 5) =
		// (5, 3, 5).
		Assert.Equal(new Vector3(5, 3, 5), b[5].transform.position);
		Assert.Equal(Vector3.one, b[5].transform.localScale);
		Assert.Equal(("Generated Level", 6), (g.transform.GetChild(0).name, g.transform.GetChild(0).childCount));
	}

	[Fact]
	public void PerlinThresholdTidyMessagesAndRegeneration()
	{
		var g = Add<RandomLevelGenerator>(); g.thingsToSpawn = new[] { Prefab("Block") }; g.parent = g.transform;
		g.usePerlinNoise = true; g.numberOfPiecesScalar = new Vector3(2, 2, 1); g.minimumSpacedAmount = Vector3.one;
		// The wide threshold lets every one of the 2·2·1 cells spawn.
		g.spawnPerlinThreshold.min = -9; g.spawnPerlinThreshold.max = 9;
		var t = Add<Tidy>();
		Go(); Engine.Step();
		Assert.Equal(4, g.transform.GetChild(0).childCount);
		g.supportTidyTileMapper = true; g.tidyTileHelperMessageReceiver = t.gameObject;
		g.GenerateLevel();
		Assert.Equal(4, t.cells.Count); Assert.Contains(new Vector3(1, 1, 0), t.cells);
		g.spawnPerlinThreshold.min = 9; g.GenerateLevel(); Engine.Step();
		// With min raised to 9, no cell passes, so no new ModifyMap arrives. FinishModifyMap is
		// still sent a second time.
		Assert.Equal((4, 2), (t.cells.Count, t.done));
		// Regenerating leaves a single generated child rather than adding another.
		Assert.Equal(1, g.transform.childCount);
	}
}
