using UnityEngine;
using Xunit;

/// <summary>
/// Pan and zoom of the town map by touches (IsoGestureController): a drag moves the iso view
/// within the map, a pinch zooms it within its limits.
/// </summary>
public class MapGestureTests : GameTest
{
	static Vector2 Offset {
		get { return gState.world.isoView.GetComponent<tk2dCameraAnchor> ().AnchorOffsetPixels; }
	}

	static float Scale {
		get { return gState.world.isoView.transform.localScale.x; }
	}

	[Fact]
	public void DraggingMovesTheViewWithTheFingerAndStopsAtTheMapEdge ()
	{
		LaunchTown ();
		Do ("wait 2");
		Vector2 before = Offset;
		Do ("drag 500 400 300 300");
		Assert.True (Offset.x < before.x && Offset.y < before.y, "the view did not follow the finger: " + Offset);

		Do ("drag 0 0 100000 100000");
		Vector3 map = gState.world.background.GetComponent<BoxCollider> ().size;
		Assert.Equal ((map.x * Scale - Screen.width) / 2f, Offset.x, 2);
		Assert.Equal ((map.y * Scale - Screen.height) / 2f, Offset.y, 2);
	}

	[Fact]
	public void PinchingZoomsWithinTheLimits ()
	{
		LaunchTown ();
		Do ("wait 2");
		IsoGestureController gestures = gState.world.gestureController;
		float before = Scale;
		Do ("pinch 1.2");
		Assert.True (Scale > before && Scale < gestures.maxScale, "pinching out did not zoom in: " + Scale);

		Do ("pinch 2");
		Assert.Equal (gestures.maxScale, Scale, 4);
		Do ("pinch 0.02");
		Assert.Equal (gestures.minScale, Scale, 4);
	}
}
