/*
 * Exercises the camera features against the scripted engine: the photo booth that previews,
 * pauses, switches, streams and reloads; the capture manager that hides the UI and puts the photo
 * on the face; the render camera that writes a PNG; the webcam window; the stream-only components
 * that pick a device by connect type; and the webcam test component. xUnit builds a new instance
 * for each test, so the constructor gives every test a 200 by 400 screen with a front camera (red
 * left, green right) and a blue back camera. Tests then build objects with the static helpers,
 * advance the engine by frames or seconds, and check pixels, GUI draws, activity flags or private
 * fields read by name. Device pictures are shared textures, so filling one changes what every
 * camera on that device delivers from its next frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CameraTests : Scene
{
	static readonly Color Red = new Color(1, 0, 0), Green = new Color(0, 1, 0), Blue = new Color(0, 0, 1), Yellow = new Color(1, 1, 0);

	/// <summary>
	/// With 64 pixels per row, the column of pixel index i is i % 64. For i = 100 that is 36, which
	/// is not below 32, so the pixel takes the right colour.
	/// </summary>
	static Texture2D Halves(Color left, Color right)
	{
		Texture2D t = Picture(64, 48, left);
		t.SetPixels(t.GetPixels().Select((c, i) => i % 64 < 32 ? left : right).ToArray());
		return t;
	}

	/// <summary>
	/// GUI rows count down from the top and ReadPixels rows count up from the bottom. On the
	/// 400-high screen, guiY 200 therefore reads screen row 199.
	/// </summary>
	static Color ScreenPixel(int guiX, int guiY)
	{
		Texture2D t = new Texture2D(1, 1);
		t.ReadPixels(new Rect(guiX, Screen.height - 1 - guiY, 1, 1), 0, 0);
		return t.GetPixels()[0];
	}

	/// <summary>
	/// The cast requires the component under test to have put a Texture2D on the material; any
	/// other texture type makes the cast throw.
	/// </summary>
	static Color[] Shown(GameObject g) { return ((Texture2D)g.GetComponent<Renderer>().material.mainTexture).GetPixels(); }

	/// <summary>
	/// The MeshRenderer gives components that set material.mainTexture a renderer to write to, and
	/// gives Shown one to read from.
	/// </summary>
	static GameObject Shows(string name)
	{
		return Make<MeshRenderer>(name).gameObject;
	}

	/// <summary>A phone-shaped screen with a front camera (red left, green right) and a blue back camera.</summary>
	public CameraTests()
	{
		Screen.SetResolution(200, 400, false);
		WebCamTexture.devices = new[] { new WebCamDevice("Front", true, Halves(Red, Green)), new WebCamDevice("Back", false, Picture(64, 48, Blue)) };
	}

	/// <summary>
	/// Every booth gets a NetworkView, its own target object, a fully transparent 4 by 4 placing
	/// mask, and the level name that ReloadLevel is later checked to load.
	/// </summary>
	static NGUI_PhotoBooth Booth(string name)
	{
		NGUI_PhotoBooth booth = Make<NGUI_PhotoBooth>(name);
		booth.gameObject.AddComponent<NetworkView>();
		booth.targetObject = Make(name + "Target");
		booth.PlacingMask = Picture(4, 4, new Color(0, 0, 0, 0));
		booth.scenetoload = "Title";
		return booth;
	}

	/// <summary>
	/// The extra Front2 and Back2 devices are listed after the first two. Red (front) or blue
	/// (back) in the preview therefore shows that the booth takes the first device of the wanted
	/// kind, not the last.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BoothOpensTheFrontCameraOrOnAndroidTheBackOneAndPreviewsItMirroredUnderTheMask(bool android)
	{
		if (android) Application.platform = RuntimePlatform.Android;
		WebCamTexture.devices = WebCamTexture.devices.Concat(new[] { new WebCamDevice("Front2", true, Picture(8, 8, Yellow)), new WebCamDevice("Back2", false, Picture(8, 8, Green)) }).ToArray();
		NGUI_PhotoBooth booth = Booth("Booth");
		Engine.Run(0.5f);
		Assert.Empty(Engine.GuiTextures);
		// Nothing is drawn in the first half second. By 1.2 seconds the requested size is 256
		// square, and the preview is drawn first with the mask over it.
		Engine.Run(0.7f);
		Assert.Equal(256, booth.requestedWidth);
		Assert.Equal(256, booth.requestedHeight);
		Texture2D preview = Field<Texture2D>(booth, "w_FrameHolder");
		Assert.Equal(android ? Blue : Red, preview.GetPixels()[0]);
		Assert.Equal(new Texture[] { preview, booth.PlacingMask }, Engine.GuiTextures);
		// The frame holder keeps the camera's orientation, since its first pixel is the red left
		// half. The screen shows green at the left and red at the right, so the mirror is applied
		// only where the preview is drawn.
		if (!android)
		{
			Assert.Equal(Green, ScreenPixel(10, 200));
			Assert.Equal(Red, ScreenPixel(190, 200));
		}
	}

	[Fact]
	public void BoothPausesResumesSwitchesDisconnectsAndReloads()
	{
		NGUI_PhotoBooth booth = Booth("Booth");
		Engine.Run(1.2f);
		Texture2D front = WebCamTexture.devices[0].picture;
		// While paused, the yellow fill never reaches the frame holder. After resuming, the
		// webcam's Play records the current frame and delivers nothing until a later frame, so two
		// frames pass before yellow is seen.
		booth.PauseWebCam();
		Engine.Frame();
		Fill(front, Yellow);
		Engine.Frame();
		Assert.Equal(Red, Field<Texture2D>(booth, "w_FrameHolder").GetPixels()[0]);
		booth.DisablePauseWebCam();
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(Yellow, Field<Texture2D>(booth, "w_FrameHolder").GetPixels()[0]);

		// Switching cameras draws nothing for half a second and then shows blue. Going back to the
		// front camera shows the yellow the front picture still holds.
		booth.StartBackFaceCam();
		Engine.Run(0.5f);
		Assert.Empty(Engine.GuiTextures);
		Engine.Run(0.6f);
		Assert.Equal(Blue, Field<Texture2D>(booth, "w_FrameHolder").GetPixels()[0]);
		booth.StartFrontFaceCam();
		Engine.Run(1.1f);
		Assert.Equal(Yellow, Field<Texture2D>(booth, "w_FrameHolder").GetPixels()[0]);

		// Disconnecting clears every GUI texture, both from a playing camera and from a paused
		// one.
		booth.DisconnectCam();
		Engine.Frame();
		Assert.Empty(Engine.GuiTextures);
		booth.StartFrontFaceCam();
		Engine.Run(1.1f);
		booth.PauseWebCam();
		Engine.Frame();
		booth.DisconnectCam();
		Engine.Frame();
		Assert.Empty(Engine.GuiTextures);
		booth.StartFrontFaceCam();
		Engine.Run(1.1f);
		// The webcam texture is read before the reload so its state can be checked after the booth
		// object is gone.
		WebCamTexture camera = Field<WebCamTexture>(booth, "webcamTexture");
		booth.ReloadLevel();
		Assert.Empty(Errors(() => Engine.Frame()));
		Assert.False(camera.isPlaying);
		Assert.Null(GameObject.Find("Booth"));
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void BoothStartsNothingWhenTheCameraIsRefused()
	{
		// With camera access refused, no texture is drawn and no webcam texture is ever created.
		Engine.RefusedAuthorization = UserAuthorization.WebCam;
		NGUI_PhotoBooth booth = Booth("Booth");
		Engine.Run(2);
		Assert.Empty(Engine.GuiTextures);
		Assert.Null(Field<WebCamTexture>(booth, "webcamTexture"));
	}

	[Fact]
	public void BoothStreamsPngFramesToTheOtherPeerUntilStopped()
	{
		NGUI_PhotoBooth sender = Booth("Sender"), receiver = Booth("Receiver");
		// streamUpdateNum is set before the first frame. The receiver plays its own back camera
		// before the stream starts, so the received frames must replace the receiver's own blue.
		sender.streamUpdateNum = 2;
		Engine.Run(1.2f);
		receiver.StartBackFaceCam();
		Engine.Run(1.1f);
		sender.StreamCam();
		// StreamCam sets the receiver's incoming flag at once, before any frame runs.
		Assert.True(Field<bool>(receiver, "incoming_stream"));
		Engine.Run(0.6f);
		Texture2D front = WebCamTexture.devices[0].picture;
		// The received texture matches the front picture pixel for pixel, so the PNG round trip
		// loses nothing on these flat colours.
		Assert.Equal(front.GetPixels(), Field<Texture2D>(receiver, "stream_receiver").GetPixels());

		Fill(front, Yellow);
		Engine.Run(0.55f);
		Assert.Equal(Yellow, Field<Texture2D>(receiver, "stream_receiver").GetPixels()[0]);
		// StopStream clears the receiver's flag at once, and the green filled afterwards never
		// arrives: the receiver keeps the last yellow frame.
		sender.StopStream();
		Assert.False(Field<bool>(receiver, "incoming_stream"));
		Fill(front, Green);
		Engine.Run(1);
		Assert.Equal(Yellow, Field<Texture2D>(receiver, "stream_receiver").GetPixels()[0]);
	}

	static ScreenCaptureManager Capture(NGUI_PhotoBooth booth, bool usePhoto)
	{
		// The face object has a renderer so the face texture can be read back, and the grabber's
		// FaceRenderer is that same renderer.
		ScreenCaptureManager capture = booth.gameObject.AddComponent<ScreenCaptureManager>();
		capture.ObjectsToHide = new[] { Make("Menu"), Make("Logo") };
		capture.FaceObject = Shows("Face");
		capture.CameraButtons = Make("CameraButtons");
		capture.FaceGenButtons = Make("FaceGenButtons");
		capture.FaceGenSliderHolder = Make("FaceGenSliders");
		capture.GetPixel = Make<ApplyTexture>("Grabber");
		capture.GetPixel.FaceRenderer = capture.FaceObject.GetComponent<Renderer>();
		capture.useCapturePhoto = usePhoto;
		return capture;
	}

	[Fact]
	public void CaptureHidesTheUiPutsThePictureUnderTheMaskOnTheFaceAndOpensTheEditor()
	{
		Fill(WebCamTexture.devices[0].picture, Red);
		NGUI_PhotoBooth booth = Booth("Booth");
		ScreenCaptureManager capture = Capture(booth, true);
		Engine.Run(1.2f);
		// Before any capture, only the camera buttons are active; the face and its sliders start
		// hidden.
		Assert.True(capture.CameraButtons.activeSelf);
		Assert.False(capture.FaceObject.activeSelf || capture.FaceGenSliderHolder.activeSelf);

		capture.CapturePixels();
		Assert.All(capture.ObjectsToHide, o => Assert.False(o.activeSelf));
		// After about a second, the face shows a 200 by 200 picture, as wide as the 200-pixel
		// screen, with red at its centre (row 100, column 100). The hidden UI is still hidden at
		// that point.
		Engine.Run(1.05f);
		Texture2D face = (Texture2D)capture.FaceObject.GetComponent<Renderer>().material.mainTexture;
		Assert.Equal(200, face.width);
		Assert.Equal(200, face.height);
		Assert.Equal(Red, face.GetPixels()[100 * 200 + 100]);
		Assert.All(capture.ObjectsToHide, o => Assert.False(o.activeSelf));

		// One more second brings the UI back, opens the editor, hides the camera buttons and marks
		// the booth as captured.
		Engine.Run(1);
		Assert.All(capture.ObjectsToHide, o => Assert.True(o.activeSelf));
		Assert.True(capture.FaceObject.activeSelf && capture.FaceGenSliderHolder.activeSelf && capture.FaceGenButtons.activeSelf && booth.hasCaptured);
		Assert.False(capture.CameraButtons.activeSelf);
	}

	[Fact]
	public void WithoutAPhotoTheEditorOpensAtOnceAndAScreenCaptureHidesTheUiForTwoSeconds()
	{
		// With useCapturePhoto off, a single frame is enough to open the editor.
		ScreenCaptureManager capture = Capture(Booth("Booth"), false);
		Engine.Frame();
		Assert.True(capture.FaceObject.activeSelf && capture.FaceGenSliderHolder.activeSelf && capture.FaceGenButtons.activeSelf);
		Assert.False(capture.CameraButtons.activeSelf);

		// CaptureScreen keeps the UI hidden at 1.9 seconds and has restored it by 2.1 seconds.
		capture.CaptureScreen();
		Engine.Run(1.9f);
		Assert.All(capture.ObjectsToHide, o => Assert.False(o.activeSelf));
		Engine.Run(0.2f);
		Assert.All(capture.ObjectsToHide, o => Assert.True(o.activeSelf));
	}

	[Fact]
	public void RenderWritesThePngOfTheCamerasViewAndRestoresTheUi()
	{
		// Screenshots go under a fresh temporary data path, which the finally block deletes even
		// when an assertion fails.
		Application.dataPath = Directory.CreateTempSubdirectory().FullName;
		Camera camera = Make<Camera>("ShotCamera");
		camera.backgroundColor = Blue;
		RenderCamera render = Make<RenderCamera>("Render");
		render.cam = camera;
		render.FacePlace = Make("FacePlace");
		render.ToHide = new[] { Make("Buttons") };
		render.TargetObject = Shows("Head");
		Engine.Frame();
		try
		{
			render.RenderCamToTex();
			Texture2D png = new Texture2D(1, 1);
			png.LoadImage(File.ReadAllBytes(Application.dataPath + "/screenshots/1.png"));
			// On the 200 by 400 screen the file is 190 by 390 and entirely the camera's blue
			// background. FacePlace ends hidden and the hidden buttons are shown again.
			Assert.Equal(190, png.width);
			Assert.Equal(390, png.height);
			Assert.All(png.GetPixels(), c => Assert.Equal(Blue, c));
			Assert.False(render.FacePlace.activeSelf);
			Assert.True(render.ToHide[0].activeSelf);

			// With Develop set, rendering leaves FacePlace active.
			render.Develop = true;
			render.FacePlace.SetActive(true);
			render.RenderCamToTex();
			Assert.True(render.FacePlace.activeSelf);

			render.cam = Make<Camera>("DefaultCamera");
			render.RenderCamToTex();
			png.LoadImage(File.ReadAllBytes(Application.dataPath + "/screenshots/1.png"));
			Color sky = render.cam.backgroundColor;
			// The default camera's background is compared with alpha 1 and a tolerance of 0.01 per
			// channel. PNG stores 8-bit channels, whose 1/255 step falls within that tolerance.
			Assert.All(png.GetPixels(), c => Assert.Equal(new[] { sky.r, sky.g, sky.b, 1 }, new[] { c.r, c.g, c.b, c.a }, (x, y) => Math.Abs(x - y) < 0.01f));
		}
		finally
		{
			Directory.Delete(Application.dataPath, true);
		}
	}

	static WebcamManager Window(string name, GameObject target)
	{
		WebcamManager window = Make<WebcamManager>(name);
		window.gameObject.AddComponent<NetworkView>();
		window.targetObject = target;
		return window;
	}

	void Press(string caption)
	{
		// Each press is followed by two frames. The checks after it read GuiDrawn and pixels as
		// they stand after the second frame, which also lets a camera started by the press deliver
		// its first frame.
		Engine.PressButton(caption);
		Engine.Frame();
		Engine.Frame();
	}

	[Fact]
	public void WebcamWindowListsConnectsShowsPausesAndDisconnects()
	{
		GameObject target = Shows("Screen");
		Window("Webcams", target);
		Engine.Frame();
		// The window lists its labels, then the device count, then one button per device in device
		// order.
		Assert.Equal(new[] { "My Webcam", "Your webcam:", "Webcams connected: 2", "Front", "Back" }, Engine.GuiDrawn);

		Press("Back");
		Assert.All(Shown(target), c => Assert.Equal(Blue, c));
		Assert.Contains("Pause", Engine.GuiDrawn);
		Press("Pause");
		Assert.Contains("Play", Engine.GuiDrawn);
		Press("Play");
		Assert.Contains("Stream Webcam", Engine.GuiDrawn);
		Press("Disconnect");
		Assert.Contains("Webcams connected: 2", Engine.GuiDrawn);

		Press("Front");
		Press("Pause");
		// Removing every device while the front camera is paused must log no error, and the window
		// then shows its no-webcam message.
		string errors = Errors(() => { WebCamTexture.devices = new WebCamDevice[0]; Engine.Frame(); Engine.Frame(); });
		Assert.Contains("No webcam detected. \nPlease connect a webcam.", Engine.GuiDrawn);
		Assert.Empty(errors);
	}

	[Fact]
	public void WebcamWindowStreamsToTheOtherPeerWhoseStopStopsTheSender()
	{
		WebcamManager receiver = Window("Receiver", null);
		// The receiver's own window is off and its target is null, so the only Texture2D drawn is
		// the incoming stream.
		receiver.GUI_ON = false;
		Window("Sender", Shows("Screen"));
		Engine.Frame();
		Press("Front");
		Press("Stream Webcam");
		Engine.Run(1.5f);
		Assert.Contains("Incoming Stream", Engine.GuiDrawn);
		Texture2D incoming = Engine.GuiTextures.OfType<Texture2D>().Single();
		Assert.Equal(WebCamTexture.devices[0].picture.GetPixels(), incoming.GetPixels());

		// Stop Stream removes the incoming stream and brings the sender's Stream Webcam button
		// back.
		Press("Stop Stream");
		Assert.DoesNotContain("Incoming Stream", Engine.GuiDrawn);
		Assert.Contains("Stream Webcam", Engine.GuiDrawn);

		Press("Stream Webcam");
		// Disconnecting while streaming also ends the incoming stream within 1.5 seconds.
		Press("Disconnect");
		Engine.Run(1.5f);
		Assert.DoesNotContain("Incoming Stream", Engine.GuiDrawn);
	}

	[Theory]
	[InlineData(ConnectType.PC, "Cam3", 2)]
	[InlineData(ConnectType.PC, null, 0)]
	[InlineData(ConnectType.FrontFacing, "Cam3", 1)]
	[InlineData(ConnectType.BackFacing, "Cam3", 0)]
	public void WebcamWindowConnectsOnStartByConnectType(ConnectType type, string name, int device)
	{
		// Cam2 is the only front device; Cam1 and Cam3 face back. PC takes the named Cam3 or,
		// unnamed, the first device. FrontFacing takes Cam2 despite the name, and BackFacing takes
		// the first back device, Cam1, not the named Cam3.
		WebCamTexture.devices = new[] { new WebCamDevice("Cam1", false, Picture(8, 8, Green)), new WebCamDevice("Cam2", true, Picture(8, 8, Red)),
			new WebCamDevice("Cam3", false, Picture(8, 8, Blue)) };
		GameObject target = Shows("Screen");
		WebcamManager window = Window("Webcams", target);
		window.CONNECT_WEBCAM_ON_START = true;
		window._ct = type;
		if (name != null) window.selectedWebcamName = name;
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(WebCamTexture.devices[device].picture.GetPixels(), Shown(target));
	}

	[Fact]
	public void EachMarkedObjectShowsItsOwnCameraAndOneWithoutItsKindIsLeftOut()
	{
		// Both devices face front and no device faces back. The PC object picks Usb by name, the
		// front object takes the first front device and records its name, and the back object gets
		// no texture.
		WebCamTexture.devices = new[] { new WebCamDevice("Front", true, Picture(8, 8, Red)), new WebCamDevice("Usb", true, Picture(4, 4, Blue)) };
		WebcamTextureStreamOnly pc = Shows("PcScreen").AddComponent<WebcamTextureStreamOnly>();
		pc.selectedWebcamName = "Usb";
		WebcamTextureStreamOnly front = Shows("FrontScreen").AddComponent<WebcamTextureStreamOnly>();
		front._ct = ConnectType.FrontFacing;
		WebcamTextureStreamOnly back = Shows("BackScreen").AddComponent<WebcamTextureStreamOnly>();
		back._ct = ConnectType.BackFacing;
		Make<WebcamTextureStreamOnlyManager>("Manager");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(WebCamTexture.devices[1].picture.GetPixels(), Shown(pc.gameObject));
		Assert.Equal(WebCamTexture.devices[0].picture.GetPixels(), Shown(front.gameObject));
		Assert.Equal("Front", front.selectedWebcamName);
		Assert.Null(back.GetComponent<Renderer>().material.mainTexture);
	}

	[Fact]
	public void WebcamTestPlaysTheFirstCameraAndClickTakesItsFrame()
	{
		// After one frame, the renderer plays the first device. Pressing Click copies that
		// camera's current frame into heightmap.
		WebcamTest test = Shows("Test").AddComponent<WebcamTest>();
		Engine.Frame();
		WebCamTexture playing = (WebCamTexture)test.GetComponent<Renderer>().material.mainTexture;
		Assert.True(playing.isPlaying);
		Assert.Equal("Front", playing.deviceName);
		Press("Click");
		Assert.Equal(WebCamTexture.devices[0].picture.GetPixels(), test.heightmap.GetPixels());
	}
}
