using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine: the stand-in is static.
public abstract class EngineTest
{
	protected EngineTest()
	{
		Engine.Reset();
	}

	// Adds a component to a new object, as the editor would place it in a scene.
	protected static T Make<T>(string name = "Test", Transform parent = null) where T : Component
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		return g.AddComponent<T>();
	}
}
