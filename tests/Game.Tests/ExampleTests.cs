using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The NGUI example scripts and the object utilities in the start scene.</summary>
	public class ExampleTests
	{
		[Fact]
		public void PopupSelectionColoursTheWidget()
		{
			Play.Scene(Example.Scenes.StartScene);
			Play.Run("set ColorWidget Cyan");
			Assert.Equal(Color.cyan, Play.Get<UIWidget>("ColorWidget").color);
			Play.Run("set ColorWidget Purple");
			Assert.Equal(Color.cyan, Play.Get<UIWidget>("ColorWidget").color);
		}
	}
}
