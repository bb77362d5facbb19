using UnityEngine;
using Xunit;

public class ToolBoxTests : EngineTest
{
	[Fact]
	public void SnapToGridRoundsEachAxis()
	{
		Assert.Equal(new Vector3(2, 1, -3), ToolBox.SnapToGrid(new Vector3(2.2f, 0.95f, -2.6f), Vector3.one));
	}
}
