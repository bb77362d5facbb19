/*
 * Tests single physics-driven components that are set up by hand and advanced with Engine.Step,
 * which runs one fixed step, or Engine.Run(seconds). Body makes a box-collided Rigidbody whose
 * name and tag match and whose gravity is off, so only the component under test changes its
 * velocity. Box makes a plain or trigger box collider, optionally under a parent. Near compares
 * vectors to within 1e-3 and prints both vectors when they differ. Several expected counts rely on
 * Run(0.04) being two fixed steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PhysicsTests : EngineTest
{
	static Rigidbody Body(string tag, Vector3 p)
	{
		Rigidbody b = Make<Rigidbody>(tag);
		// Gravity is off so the velocities checked later come only from the component under test.
		b.tag = tag; b.useGravity = false; b.transform.position = p;
		b.gameObject.AddComponent<BoxCollider>();
		return b;
	}
	static BoxCollider Box(Vector3 p, Vector3 s, bool trigger, Transform parent = null)
	{
		GameObject g = new GameObject("Box");
		g.transform.parent = parent; g.transform.position = p;
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.size = s; c.isTrigger = trigger;
		return c;
	}
	static void Near(Vector3 a, Vector3 b) { Assert.True((a - b).magnitude < 1e-3f, a + " vs " + b); }

	[Fact]
	public void JumperImpulsesShowInVelocity()
	{
		Rigidbody b = Body("J", Vector3.zero);
		Jumper j = b.gameObject.AddComponent<Jumper>();
		// Jump, then Thrust, each followed by a step, is expected to give 5 up and 5 forward, so
		// both impulses take their size from height.
		j.height = 5;
		j.Jump(); Engine.Step();
		j.Thrust(); Engine.Step();
		Near(new Vector3(0, 5, 5), b.velocity);
	}

	[Fact]
	public void CharacterMovesInCameraSpaceAndFacesVelocity()
	{
		Camera cam = Make<Camera>("Cam");
		cam.tag = "MainCamera";
		// A camera yawed 90° has its forward along +x and its right along -z. With both axes at 1,
		// the character should move along (1, 0, -1): x grows, z shrinks by the same amount, and
		// the height stays at 1.
		cam.transform.eulerAngles = new Vector3(0, 90, 0);
		// The floor slab's top face is at y = 0, and it is wide enough that the character never
		// runs off it during the one second.
		Box(new Vector3(0, -0.5f, 0), new Vector3(50, 1, 50), false);
		Rigidbody b = Make<Rigidbody>("C");
		b.transform.position = Vector3.up;
		b.gameObject.AddComponent<CapsuleCollider>();
		b.gameObject.AddComponent<CharacterExampleController>();
		Input.SetAxis("Horizontal", 1); Input.SetAxis("Vertical", 1);
		Engine.Run(1);
		Vector3 p = b.transform.position;
		Assert.True(p.x > 0.5f && p.z < -0.5f);
		Near(new Vector3(p.x, 1, -p.x), p);
		Near(new Vector3(1, 0, -1).normalized, b.transform.forward);
	}

	[Fact]
	public void CameraTrackingLeadsByVelocity()
	{
		Rigidbody b = Body("T", Vector3.zero);
		b.velocity = new Vector3(10, 0, 0);
		CameraTracking t = Make<CameraTracking>("Cam");
		t.trackedObject = b.gameObject; t.offset = new Vector3(0, 2, -5); t.followSpeed = 0.5f;
		Engine.Step();
		// With followSpeed 0.5 the camera goes half-way to its goal. The expected (1, 1, -2.5)
		// fits a goal of (2, 2, -5), which is the offset plus 2 along x from the velocity. The
		// expected forward points from that new position to (10, 0, 0).
		Near(new Vector3(1, 1, -2.5f), t.transform.position);
		Near(new Vector3(9, -1, 2.5f).normalized, t.transform.forward);
	}

	[Fact]
	public void FallingEventFiresEachFrameOnlyBelowThreshold()
	{
		Rigidbody b = Body("F", Vector3.zero);
		FallingEvent f = b.gameObject.AddComponent<FallingEvent>();
		f.body = b; f.speedThreshold = 1;
		int n = 0;
		f.OnFallingEvent += () => n++;
		// A downward speed of 0.9 is under the threshold of 1, so nothing fires. A speed of 1.1
		// fires once per step, twice in 0.04 s. Upward motion never fires.
		b.velocity = new Vector3(0, -0.9f, 0); Engine.Step();
		Assert.Equal(0, n);
		b.velocity = new Vector3(0, -1.1f, 0); Engine.Run(0.04f);
		Assert.Equal(2, n);
		b.velocity = new Vector3(0, 2, 0); Engine.Step();
		Assert.Equal(2, n);
	}

	[Fact]
	public void BodyFallingThroughTriggerEntersStaysExits()
	{
		BoxCollider t = Box(Vector3.zero, new Vector3(3, 1, 1), true);
		// A static solid inside the trigger makes no pair.
		Box(Vector3.right, Vector3.one / 2, false);
		int enter = 0, stay = 0, exit = 0;
		t.gameObject.AddComponent<TriggerEnterEvent>().OnTriggerEnterEvent += () => enter++;
		t.gameObject.AddComponent<TriggerStayEvent>().OnTriggerStayEvent += () => stay++;
		t.gameObject.AddComponent<TriggerExitEvent>().OnTriggerExitEvent += () => exit++;
		// Both boxes are one unit tall and the body falls through at 10 per second. The trigger
		// should report one enter, a stay on each of the 9 later overlapping steps, and one exit.
		Body("B", new Vector3(0, 1.25f, 0)).velocity = new Vector3(0, -10, 0);
		Engine.Run(1);
		Assert.Equal((1, 9, 1), (enter, stay, exit));
	}

	[Fact]
	public void ObjectDestroyerHonoursTagLists()
	{
		// The 9-wide trigger overlaps all three bodies, which sit at x = -2, 0 and 2.
		BoxCollider t = Box(Vector3.zero, new Vector3(9, 1, 1), true);
		ObjectDestroyer d = t.gameObject.AddComponent<ObjectDestroyer>();
		// With tags required, a body is destroyed only if its tag is in DestroyThese and not in
		// IgnoreThese. Player is in both lists and survives, Untagged is in neither and survives,
		// Enemy is destroyed, and the event fires once.
		d.requireTagToDestroy = true;
		d.IgnoreThese.Add("Player");
		d.DestroyThese.AddRange(new[] { "Player", "Enemy" });
		int n = 0;
		d.DestroyEvent += () => n++;
		Rigidbody p = Body("Player", Vector3.zero), e = Body("Enemy", Vector3.right * 2), u = Body("Untagged", Vector3.right * -2);
		Engine.Step();
		Assert.True(p && u && !e && n == 1);
		// Once tags are not required, moving the trigger away and back makes both remaining bodies
		// enter again. Player is destroyed despite IgnoreThese, bringing the event count to 3.
		d.requireTagToDestroy = false;
		t.transform.position = Vector3.up * 5; Engine.Step();
		t.transform.position = Vector3.zero; Engine.Step();
		Assert.True(!p && !u && n == 3);
	}

	[Fact]
	public void StepTriggerKeepsItsDelayOnceTriggeredAndIgnoresUntaggedBodies()
	{
		PlayerPrefs.DeleteAll();
		// The keeper starts inactive so its scoreboard and difficulty fields are set before its
		// start-up code runs.
		GameObject g = new GameObject("ScoreKeeper");
		g.SetActive(false);
		ScoreKeeper k = g.AddComponent<ScoreKeeper>();
		k.InGameScoreboard = new GameObject("In"); k.PostGameScoreboard = new GameObject("Post");
		k.ScoreboardDisplay = Make<Text>("Score");
		k.InitialDifficulty = 0.5f; k.DifficultyIncrease = 0.1f;
		g.SetActive(true);
		StepTrigger a = Block(Vector3.zero), b = Block(Vector3.forward * 5);
		Engine.Run(0.1f);
		// The Player-tagged body sits on block a and the untagged body sits on block b.
		Body("Player", Vector3.zero); Body("Untagged", b.transform.position);
		Engine.Step();
		k.IncreaseDifficulty();
		// After IncreaseDifficulty, block a keeps the 0.5 it had when the player triggered it,
		// while block b, which the untagged body did not trigger, takes the new 0.4.
		Assert.Equal((0.5f, 0.4f), (a.delay, b.delay));
	}
	static StepTrigger Block(Vector3 p)
	{
		StepTrigger s = Box(p, new Vector3(1, 0.2f, 1), true).gameObject.AddComponent<StepTrigger>();
		s.RequireTag = true; s.ObjectTag = "Player";
		return s;
	}

	[Fact]
	public void StepHitboxParentsThePlayerToThePlatformNotToAnUntaggedTrigger()
	{
		GameObject w = new GameObject("World"), p = new GameObject("Player");
		// The platform box has its top face at y = 0 and is tagged Platform. The player's thin
		// hitbox sits at y = 0, touching that face.
		BoxCollider box = Box(Vector3.down / 4, new Vector3(1, 0.5f, 1), false);
		box.tag = "Platform";
		// An untagged trigger around the player must not become its parent.
		Box(Vector3.zero, Vector3.one * 3, true);
		p.transform.parent = w.transform; p.transform.position = Vector3.up / 2;
		p.AddComponent<Rigidbody>();
		p.AddComponent<BoxCollider>().size = new Vector3(0.9f, 1, 0.9f);
		BoxCollider h = Box(Vector3.zero, new Vector3(0.7f, 0.06f, 0.7f), true, p.transform);
		PlayerStepParenting s = h.gameObject.AddComponent<PlayerStepParenting>();
		s.MyOriginalRoot = w; s.MyObject = p;
		// The parenting happens through ConnectEvent, which this test subscribes to
		// ConnectToParentObject itself.
		s.ConnectEvent += s.ConnectToParentObject;
		Engine.Run(0.2f);
		Assert.Equal(box.transform, p.transform.parent);
	}
}
