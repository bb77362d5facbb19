/*
 * Tests state components attached to StateManager objects under a root that carries IdentityBase.
 * The constructor creates the root, State adds a child named S below it, and Add puts a StateBase
 * component on a state. The tests expect the first state created to be entered at start, and a
 * ChangeState with a target to move on after its delay. While in a state, its components act on
 * entry and undo their effect on exit. Several checks read the root's renderer or body, so state
 * components reach up to the root.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StateMachineTests : EngineTest
{
	Transform root;

	public StateMachineTests() => root = Make<IdentityBase>("Root").transform;

	StateManager State() => Make<StateManager>("S", root);

	static T Add<T>(StateManager s) where T : StateBase => s.gameObject.AddComponent<T>();

	[Fact]
	public void ChangeStateMovesOnAfterDelayAndBackAsComponentsActOnEnterAndExit()
	{
		Renderer body = Make<MeshRenderer>("Body", root);
		GameObject shown = new GameObject("Shown"), fx = new GameObject("Fx");
		shown.SetActive(false);
		ParticleEmitter em = fx.AddComponent<ParticleEmitter>();
		ParticleSystem ps = fx.AddComponent<ParticleSystem>();
		StateManager a = State(), b = State();
		// State a moves to b after 0.5 s. State b's ChangeState has no target, and after 0.2 s it
		// is expected to be back in a.
		ChangeState c = Add<ChangeState>(a);
		c.changeToState = b;
		c.delay = 0.5f;
		Add<ChangeState>(b).delay = 0.2f;
		Add<ActivateOtherGameObjects>(a).gameObjects = new[] { shown };
		Add<ChangeColour>(a).colour = Color.black;
		Add<ParticleControls>(a).particleSystemGO = fx;
		Add<ParticleShurikenControls>(a).particleSystemGO = fx;
		int entered = 0, updates = 0;
		Object sender = null;
		Add<GenericEventState>(a).Activate += () => entered++;
		GenericEventState g = Add<GenericEventState>(b);
		g.sendEveryUpdate = g.sendStaticEvents = true;
		// With local events off, b's +100 handler never runs. With static and every-update events
		// on, b sends a static event each update, carrying its own object.
		g.sendLocalEvents = false;
		g.Activate += () => entered += 100;
		EventHandlers.BasicGameObjectHandler h = o => { updates++; sender = o; };
		GenericEventState.ActivateStaticEvent += h;
		Engine.Run(0.4f);
		// At 0.4 s the run is in state a: the object is shown, the emitter and particle system
		// run, Activate has fired once, and the root's material is black.
		Assert.Equal((true, true, true, 1, 0), (shown.activeSelf, em.emit, ps.isPlaying, entered, updates));
		Assert.Equal(Color.black, body.material.color);
		Engine.Run(0.2f);
		// At 0.6 s the run is in state b, and all of a's effects are undone.
		Assert.Equal((false, false, false, 1, b.gameObject), (shown.activeSelf, em.emit, ps.isPlaying, entered, sender));
		Engine.Run(0.3f);
		// The static event is removed before asserting, because it would otherwise outlive this
		// test.
		GenericEventState.ActivateStaticEvent -= h;
		// At 0.9 s the run is back in a, so Activate has fired twice, and b has sent 10 updates.
		Assert.Equal((true, 2, 10), (shown.activeSelf, entered, updates));
	}

	[Fact]
	public void PlayAnimationPlaysForwardOrReversedAndMovesOnAtItsEnd()
	{
		Animation anim = root.gameObject.AddComponent<Animation>();
		AnimationClip f = new AnimationClip { name = "f", length = 1 }, r = new AnimationClip { name = "r", length = 1 };
		anim.AddClip(f, "f");
		anim.AddClip(r, "r");
		PlayAnimation pf = Add<PlayAnimation>(State()), pr = Add<PlayAnimation>(State());
		pf.animationToPlay = f;
		pf.startPoint = 0.5f;
		// When f ends, the run moves to the reversed state, which is the one expected to play r.
		pf.transitionOnEnd = true;
		pr.animationToPlay = r;
		pr.startPoint = 0.25f;
		pr.reverse = true;
		Engine.Step();
		// The clip starts at 0.5, and one step later its time is 0.52.
		Assert.Equal(0.52f, anim["f"].time, 4);
		Engine.Run(0.6f);
		Assert.Equal(0.69f, anim["r"].time, 4);
	}

	[Fact]
	public void TimedDestroySpawnsOnEntryAndDestroysTheRootLater()
	{
		GameObject held = new GameObject("Prefabs");
		held.SetActive(false);
		TimedDestroy t = Add<TimedDestroy>(State());
		t.time = 0.5f;
		// The effect's template sits under an inactive holder, so FindObjectOfType only finds the
		// spawned copy.
		t.spawnOnDestroy = Make<ParticleSystem>("Bang", held.transform).gameObject;
		t.transform.position = new Vector3(1, 2, 3);
		Engine.Run(0.4f);
		// The spawn happens on entry, at the state's position, long before the 0.5 s destroy.
		Assert.Equal(t.transform.position, Object.FindObjectOfType<ParticleSystem>().transform.position);
		Assert.True(root.gameObject);
		Engine.Run(0.14f);
		// The whole root is gone by 0.54 s, not just the state.
		Assert.False(root.gameObject);
	}

	[Fact]
	public void DebuggerLogsTheRootIdentity()
	{
		StringWriter w = new StringWriter();
		TextWriter o = System.Console.Out;
		System.Console.SetOut(w);
		// Debugger logs at level ALL when it is added, so the level is raised only around that Add
		// and then set back to 1.
		DebugManager.debugLevel = DebugType.ALL;
		Add<Debugger>(State());
		DebugManager.debugLevel = 1;
		System.Console.SetOut(o);
		Assert.Equal("Root identity = Root (IdentityBase)\n", w.ToString());
	}

	[Fact]
	public void ImpulseSetVelocityAndSetPhysicsDriveTheRootBody()
	{
		Rigidbody rb = root.gameObject.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.drag = 5;
		root.rotation = Quaternion.Euler(0, 90, 0);
		rb.velocity = Vector3.right;
		StateManager s = State();
		SetVelocity v = Add<SetVelocity>(s);
		v.newVelocity = new Vector3(0, 2, 4);
		Impulse i = Add<Impulse>(s);
		i.impulseDirection = new Vector3(0, 0, 5);
		i.forceScalar = 2;
		i = Add<Impulse>(s);
		i.impulseDirection = Vector3.forward;
		i.forceScalar = 3;
		i.localForce = false;
		SetPhysics p = Add<SetPhysics>(s);
		p.rotateSpeed = 1;
		// SetPhysics clears the drag: no loss in the step. SetVelocity sets only y and keeps x and z.
		Engine.Step();
		Assert.Equal(new Vector3(3, 2, 3), rb.velocity);
		// SetVelocity leaves its own newVelocity field as it was.
		Assert.Equal(new Vector3(0, 2, 4), v.newVelocity);
		p.Move(new Vector2(0, 1));
		Engine.Step();
		// Moving with (0, 1) and rotateSpeed 1 turns the root back to face world forward, and the
		// expected z rises to 5.
		Assert.Equal(Vector3.forward, root.forward);
		Assert.Equal(new Vector3(3, 2, 5), rb.velocity);
	}
}
