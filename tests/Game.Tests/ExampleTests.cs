/*
 * Runs the example scripts in the start scene through the Play driver and checks what they change.
 * Each test sends text commands or advances frames, then reads the result back with Play.Get and
 * Play.Find and compares it with fixed or derived values. The constructor reloads the start scene,
 * so every test starts from a fresh copy.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The NGUI example scripts and the object utilities in the start scene.</summary>
	public class ExampleTests
	{
		/// <summary>
		/// xUnit builds a new instance for each Fact, so this reload runs before every test.
		/// </summary>
		public ExampleTests() { Play.Scene(Example.Scenes.StartScene); }

		[Fact]
		public void PopupSelectionColoursTheWidgetAndUnknownNamesLeaveIt()
		{
			Play.Run("set ColorWidget Cyan");
			Assert.Equal(Color.cyan, Play.Get<UIWidget>("ColorWidget").color);
			// Purple is expected to match no known colour, so the widget keeps the cyan from the
			// step above, which makes the order of the two steps matter.
			Play.Run("set ColorWidget Purple");
			Assert.Equal(Color.cyan, Play.Get<UIWidget>("ColorWidget").color);
		}

		[Fact]
		public void SliderBlendsTheSpriteColourAndKeepsItsAlpha()
		{
			Play.Run("set ColorSlider 0.75");
			// A slider value of 0.75 is expected to give the halfway blend of yellow and green,
			// and a value of 1 gives pure green. In both cases alpha is fixed at 0.5 rather than
			// taken from the blended colours.
			Color expected = Color.Lerp(Color.yellow, Color.green, 0.5f);
			expected.a = 0.5f;
			Assert.Equal(expected, Play.Get<UISprite>("SliderSprite").color);
			Play.Run("set ColorSlider 1");
			Assert.Equal(new Color(0, 1, 0, 0.5f), Play.Get<UISprite>("SliderSprite").color);
		}

		[Fact]
		public void ProgressSetsEveryTweenDuration()
		{
			Play.Run("set TutorialProgress 0.5");
			// A progress of 0.5 is expected to set both tweens to 1.25 seconds, compared to three
			// decimals.
			Assert.Equal(1.25f, Play.Get<UITweener>("Tween1").duration, 3);
			Assert.Equal(1.25f, Play.Get<UITweener>("Tween2").duration, 3);
		}

		[Fact]
		public void DragSpinsTheTargetAndMouseAndScreenPositionTiltWindows()
		{
			Play.Run("send SpinControl OnDrag 100,0");
			// A horizontal drag of 100 is expected to turn the target to -50 degrees, which
			// localEulerAngles reports as 360 - 50 = 310.
			Assert.Equal(310f, Play.Find("SpinTarget").transform.localEulerAngles.y, 2);
			Assert.Equal(UICamera.ClickNotification.None, UICamera.currentTouch.clickNotification);

			Play.Run("mouse " + Screen.width + " " + Screen.height / 2, "frames 29");
			Assert.True(Play.Find("PanWindow").transform.localEulerAngles.y > 4.5f);

			Vector3 viewport = Play.Get<Camera>("ExampleUICamera").WorldToViewportPoint(new Vector3(3, 0, 0));
			// The yaw is expected to be the viewport x mapped from 0..1 to -1..1 and scaled by 20,
			// so a viewport x of 0.75 gives 10 degrees. The next line ensures the point is right
			// of centre, so the angle is positive.
			Assert.Equal((viewport.x * 2f - 1f) * 20f, Play.Find("YawWindow").transform.localEulerAngles.y, 2);
			Assert.True(viewport.x > 0.5f);
		}

		[Fact]
		public void ShaderLodFollowsTheQualityLevel()
		{
			QualitySettings.SetQualityLevel(1);
			Play.Frames(1);
			Assert.Equal(200, Shader.globalMaximumLOD);
		}

		[Fact]
		public void ObjectUtilitiesDestroyDetachAndSurviveLoads()
		{
			// At scene start, CrateGroup is already gone and CratePart2 has been moved under
			// Examples.
			Assert.DoesNotContain(Engine.AllObjects(), g => g.name == "CrateGroup");
			Assert.Equal("Examples", Play.Find("CratePart2").transform.parent.name);

			// Debris is expected to exist 15 frames in and to be gone by frame 25.
			Play.Frames(15);
			Assert.NotNull(Play.Find("Debris"));
			Play.Frames(10);
			Assert.DoesNotContain(Engine.AllObjects(), g => g.name == "Debris");

			Application.LoadLevel(Example.Scenes.GameMapScene);
			Play.Frames(1);
			// After the map scene loads, exactly one Keeper has survived and Examples has not.
			Assert.Single(Engine.AllObjects(), g => g.name == "Keeper");
			Assert.DoesNotContain(Engine.AllObjects(), g => g.name == "Examples");
		}

		[Fact]
		public void FirstCollisionRemovesBodyAndCollider()
		{
			Play.Run("send FallingBox OnCollisionEnter Clouds");
			Assert.Null(Play.Get<Rigidbody>("FallingBox"));
			Assert.Null(Play.Get<Collider>("FallingBox"));
		}

		[Fact]
		public void CloudsScrollTexturesCopyAndKeysAndCullingApply()
		{
			Play.Frames(10);
			Assert.Equal(Time.time * 0.02f, Play.Get<Renderer>("Clouds").sharedMaterial.mainTextureOffset.x, 4);
			// The texture database is expected to hold Grass and then Stone, in that order.
			Assert.Equal(new[] { "Grass", "Stone" }, System.Array.ConvertAll(CommonTextureDatabase._textures, t => t.name));

			Assert.False(Screen.fullScreen);
			Play.Run("key F");
			Assert.True(Screen.fullScreen);

			float[] distances = Play.Get<Camera>("CullCamera").layerCullDistances;
			// Layers 25 and 26 cull at 15 and 40. Layer 0 stays at 0, which in Unity means the
			// camera's far plane is used.
			Assert.Equal(new float[] { 15, 40, 0 }, new[] { distances[25], distances[26], distances[0] });
		}

		[Fact]
		public void NameTagTextArrivesBySendMessageAndGizmosAreDrawn()
		{
			Play.Run("send TaggedItem SetNameTagText Axe");
			Assert.Equal("Axe", Play.Get<TextMesh>("NameTag").text);

			Play.Run("send RayMarker OnDrawGizmos");
			Assert.Equal(new[] { "Ray (1.0, 2.0, 3.0) (0.0, 50.0, 0.0) " + Color.green, "Cube (1.0, 2.0, 3.0) (1.0, 1.0, 1.0) " + Color.green }, Gizmos.calls);
			// The recorded calls are cleared here, so the next assertion counts only the call from
			// OnDrawGizmosSelected.
			Gizmos.calls.Clear();
			Play.Run("send RayMarker OnDrawGizmosSelected");
			Assert.Single(Gizmos.calls);
		}
	}
}
