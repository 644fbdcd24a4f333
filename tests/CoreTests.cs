/*
 * Checks small components after a frame of running: About's joined version string and its patch
 * floor, the ad control's saved status, per-character kerning, hue picker messaging, flickering
 * light timing, and two components that scale planes to the screen across resolutions and
 * platforms.
 */
using UnityEngine;
using Xunit;

public class CoreTests : Scene
{
	/// <summary>
	/// Receives SendMessage and BroadcastMessage calls by method name, which Unity also delivers to
	/// private methods. Hue starts at -1 so a receiver that was never reached stays visible.
	/// </summary>
	class HueReceiver : MonoBehaviour
	{
		public float hue = -1;
		public Vector3 dragPoint;
		void SetHue(float h) { hue = h; }
		void SetDragPoint(Vector3 point) { dragPoint = point; }
	}

	[Fact]
	public void AboutJoinsTheCleanedVersionsAndKeepsThePatchAt131OrAbove()
	{
		About about = Make<About>("About");
		Engine.Frame();
		Assert.Equal("vakc=131&vaam=1021and7160GoogleADv313&vaac=20161216Unity306&vaym=171019&vaap=UnityServices"
			+ "&vakcva=121&vawa=20160105&vagps=1021", about.alltogether);
		// patchVersion returns verQualatra when it is at least 131 and 131 otherwise: 140 gives
		// 140, and 100 gives 131.
		about.verQualatra = 140;
		Assert.Equal(140, about.patchVersion());
		about.verQualatra = 100;
		Assert.Equal(131, about.patchVersion());
	}

	[Fact]
	public void VideoAdControlMarksTheStatusActive()
	{
		Make<VIDEOADCOntrol>("Ads");
		Engine.Frame();
		Assert.Equal("Active", PlayerPrefs.GetString("Status"));
	}

	[Fact]
	public void KerningKeepsTheFirstCharacterAndItsValue()
	{
		PerCharacterKerning fromString = new PerCharacterKerning("AV", 2.5f);
		Assert.Equal('A', fromString.GetChar());
		Assert.Equal(2.5f, fromString.GetKerningValue());
		Assert.Equal('T', new PerCharacterKerning('T', -1).GetChar());
	}

	[Fact]
	public void HuePickerSendsTheDragPointAndBroadcastsTheHueToThePicker()
	{
		GameObject picker = Make("ColorPicker");
		HueReceiver pickerReceiver = picker.AddComponent<HueReceiver>();
		GameObject control = Make("HueControl", picker.transform);
		control.AddComponent<ColorHuePicker>();
		HueReceiver own = control.AddComponent<HueReceiver>();
		HueReceiver sibling = Make("Saturation", picker.transform).AddComponent<HueReceiver>();
		Engine.Frame();

		// SetColor with hue 0.25 sets the control's own drag point to (0.25, 0, 0).
		control.SendMessage("SetColor", new HSBColor { h = 0.25f });
		Assert.Equal(new Vector3(0.25f, 0, 0), own.dragPoint);

		// A drag at x 0.6 reaches both the parent picker and the sibling Saturation object as hue
		// 0.6.
		control.SendMessage("OnDrag", new Vector3(0.6f, 0.1f, 0));
		Assert.Equal(0.6f, pickerReceiver.hue);
		Assert.Equal(0.6f, sibling.hue);
	}

	[Fact]
	public void FlickeringLightJumpsHidesTheBeamForOneFrameAndWaitsAgain()
	{
		Light light = Make<Light>("Light");
		light.intensity = 5;
		MeshRenderer plane = Make<MeshRenderer>("Beam");
		plane.sharedMaterial = new Material();
		FlickeringLigth flicker = Make<FlickeringLigth>("Flicker");
		flicker.LightToAffect = light;
		flicker.PlaneRenderer = plane;
		flicker.IntervalTime = 0.05f;
		flicker.MinimumValue = 1;
		flicker.MaximumValue = 2;

		// Two frames in, the beam is still on and the light still has its starting intensity 5.
		Engine.Frame();
		Engine.Frame();
		Assert.True(plane.enabled);
		Assert.Equal(5, light.intensity);
		while (plane.enabled) Engine.Frame();

		// With a 0.05 second interval, the first flicker falls between 0.05 and 0.09 seconds. It
		// sets the intensity within 1 to 2 and a new TimeCount within 0.2 to 0.7, and the beam is
		// back on by the next frame.
		Assert.InRange(Time.time, 0.05f, 0.09f);
		Assert.InRange(light.intensity, 1, 2);
		Assert.InRange(flicker.TimeCount, 0.2f, 0.7f);
		Engine.Frame();
		Assert.True(plane.enabled);
	}

	[Theory]
	[InlineData(500, 1000, 2)]
	[InlineData(1000, 500, 8)]
	public void ScaleToFitKeepsXAndScalesZByWidthOverHeight(int width, int height, float z)
	{
		// x and y keep their values while z becomes 4 times width over height: 500/1000 gives 2,
		// and 1000/500 gives 8.
		Screen.SetResolution(width, height, false);
		GameObject plane = Make("Plane");
		plane.transform.localScale = new Vector3(2, 3, 4);
		plane.AddComponent<ScaleToFit>();
		Engine.Frame();
		Assert.Equal(new Vector3(2, 3, z), plane.transform.localScale);
	}

	[Theory]
	[InlineData(false, false, 0.5f, -1, 1)]
	[InlineData(false, true, 0.25f, 1, 0.5f)]
	[InlineData(true, false, 50, -0.01f, 50)]
	[InlineData(true, true, 0.25f, 1, 0.5f)]
	public void PlaneScalesToTheOrthoViewInEachBranch(bool android, bool placePlane, float x, float y, float z)
	{
		// On a 1000 by 2000 screen the ortho size ends at 5 in every case. Placing the plane gives
		// the same scale on both platforms, while the two unplaced branches differ.
		Screen.SetResolution(1000, 2000, false);
		if (android) Application.platform = RuntimePlatform.Android;
		Camera ortho = Make<Camera>("Ortho");
		ScalePlaneToOrtho plane = Make<ScalePlaneToOrtho>("Plane");
		plane.OrthoCam = ortho;
		plane.PlacePlane = placePlane;
		Engine.Frame();
		Assert.Equal(5, ortho.orthographicSize);
		Assert.Equal(new Vector3(x, y, z), plane.transform.localScale);
	}
}
