using UnityEngine;
using Xunit;

// The stand-in engine's frame loop driving the game's own scripts in this process.
[Collection("engine")]
public class EngineTests
{
	[Fact]
	public void GeneralStartKeepsOneInstance()
	{
		GameObject first = new GameObject("GeneralStart");
		first.AddComponent<GeneralStart>();
		GameObject second = new GameObject("GeneralStart");
		second.AddComponent<GeneralStart>();
		Engine.Frame();
		Assert.True(first);
		Assert.False(second);
		Assert.Same(first.GetComponent<GeneralStart>(), GeneralStart.instance);
	}
}
