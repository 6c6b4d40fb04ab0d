/*
 * Loads the scene for three frames and checks that its singletons exist without frame exceptions.
 */
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void TheSceneLoadsWithItsSingletons()
	{
		TestHost.Start();
		TestHost.Frames(3);
		Assert.NotNull(Menu.INSTANCE);
		Assert.NotNull(MessageBox.INSTANCE);
		Assert.NotNull(NoticeController.INSTANCE);
		Assert.Empty(PlayerLoop.exceptions);
	}
}
