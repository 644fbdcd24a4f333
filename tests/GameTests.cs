/*
 * Checks the game components on a 1000 by 800 screen, with the main camera at z -10 looking along
 * z: throwing cans by mouse or by finger, the cube that a can knocks down, objects that destroy
 * themselves after leaving the screen, the tap manager on each platform, the hovering jack,
 * dragging effects, and the viewport and scissor camera rectangles. Body makes gravity-free sphere
 * rigidbodies, and Mouse and Finger set input and then run one frame, so each call is one frame of
 * input.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Scene
{
	Camera camera;

	public GameTests()
	{
		Screen.SetResolution(1000, 800, false);
		camera = MainCamera(new Vector3(0, 0, -10));
	}

	static GameObject Body(string name, Vector3 position, Vector3 velocity)
	{
		GameObject g = Make(name);
		g.transform.position = position;
		g.AddComponent<SphereCollider>();
		Rigidbody rb = g.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.velocity = velocity;
		return g;
	}

	/// <summary>
	/// The prefab is kinematic and parked at y -100, far below the view. Its clones are named
	/// "Can(Clone)", the name that Cans counts.
	/// </summary>
	static GameObject CanPrefab()
	{
		GameObject can = Body("Can", new Vector3(0, -100, 0), Vector3.zero);
		can.GetComponent<Rigidbody>().isKinematic = true;
		return can;
	}

	static int Cans() { return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == "Can(Clone)"); }

	static void Mouse(float x, float y, bool held)
	{
		Engine.SetMouse(new Vector2(x, y), held);
		Engine.Frame();
	}

	static void Finger(TouchPhase phase, float x, float y)
	{
		Engine.SetTouches(new Touch { phase = phase, position = new Vector2(x, y) });
		Engine.Frame();
	}

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		// Positions and velocities are compared within a thousandth of a unit.
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void MouseDragInTheStripMakesACanAndTheReleaseThrowsItIntoTheScene()
	{
		ThrowCanMouse thrower = Make<ThrowCanMouse>("Thrower");
		thrower.CanGO = CanPrefab();
		thrower.Z = 2;
		thrower.touchAreaTexture = Picture(2, 2, Color.white);
		Engine.Frame();
		Assert.Contains(thrower.touchAreaTexture, Engine.GuiTextures);

		// A press inside the bottom strip spawns a kinematic can at the pointer's near-plane
		// point, with z replaced by Z. The can follows the pointer while it is held.
		Mouse(500, 80, true);
		GameObject can = GameObject.Find("Can(Clone)");
		Rigidbody rb = can.GetComponent<Rigidbody>();
		Assert.True(rb.isKinematic);
		Vector3 near = camera.ScreenToWorldPoint(new Vector3(500, 80, camera.nearClipPlane));
		AssertNear(new Vector3(near.x, near.y, 2), can.transform.position);
		Mouse(540, 140, true);
		Vector3 dragged = camera.ScreenToWorldPoint(new Vector3(540, 140, camera.nearClipPlane));
		AssertNear(new Vector3(dragged.x, dragged.y, 2), can.transform.position);

		// On release, the can turns dynamic with gravity and spin. The expected velocity is the 40
		// by 60 pixel drag times 5 plus 500 forward, scaled by fixedDeltaTime.
		Mouse(540, 140, false);
		Assert.False(rb.isKinematic);
		Assert.True(rb.useGravity);
		AssertNear(new Vector3(200, 300, 500) * Time.fixedDeltaTime, rb.velocity);
		Assert.True(rb.angularVelocity.magnitude > 0);
		// Half a second later the can has flown past z 5 and gravity has slowed its climb.
		Engine.Run(0.5f);
		Assert.True(can.transform.position.z > 5);
		Assert.True(rb.velocity.y < 1);
	}

	[Fact]
	public void PressOutsideTheStripMakesNoCanAndLeavingTheStripThrows()
	{
		ThrowCanMouse thrower = Make<ThrowCanMouse>("Thrower");
		thrower.CanGO = CanPrefab();
		Engine.Frame();
		// Pressing at x 100 in the strip, or at y 300 above it, spawns no can.
		Mouse(100, 80, true);
		Mouse(100, 80, false);
		Mouse(500, 300, true);
		Mouse(500, 300, false);
		Assert.Equal(0, Cans());

		// Dragging out of the strip while held throws at once: the 220 pixels upward times 5 give
		// 1100.
		Mouse(500, 80, true);
		Rigidbody rb = GameObject.Find("Can(Clone)").GetComponent<Rigidbody>();
		Mouse(500, 300, true);
		Assert.False(rb.isKinematic);
		AssertNear(new Vector3(0, 1100, 500) * Time.fixedDeltaTime, rb.velocity);
	}

	[Fact]
	public void FingerDragMakesACanAndTheLiftThrowsItWithTheDragForceTwice()
	{
		ThrowCanTouch thrower = Make<ThrowCanTouch>("Thrower");
		thrower.CanGO = CanPrefab();
		thrower.Z = 2;
		Engine.Frame();
		Assert.False(Input.multiTouchEnabled);

		// The finger throw uses the same 40 by 60 drag as the mouse test but expects 10 times the
		// drag sideways and 250 forward.
		Finger(TouchPhase.Began, 500, 80);
		Rigidbody rb = GameObject.Find("Can(Clone)").GetComponent<Rigidbody>();
		Assert.True(rb.isKinematic);
		Finger(TouchPhase.Moved, 540, 140);
		Vector3 dragged = camera.ScreenToWorldPoint(new Vector3(540, 140, camera.nearClipPlane));
		AssertNear(new Vector3(dragged.x, dragged.y, 2), rb.transform.position);
		Finger(TouchPhase.Ended, 540, 140);
		Assert.False(rb.isKinematic);
		AssertNear(new Vector3(400, 600, 250) * Time.fixedDeltaTime, rb.velocity);
	}

	[Fact]
	public void CanEnteringTheCubeKnocksItDownWithItsSoundAndOtherTagsPassThrough()
	{
		GameObject cube = Make("Cube");
		cube.transform.position = new Vector3(0, 0, 5);
		cube.AddComponent<BoxCollider>().isTrigger = true;
		Rigidbody body = cube.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		AudioSource sound = cube.AddComponent<AudioSource>();
		cube.AddComponent<MeshRenderer>();
		CubeScript script = cube.AddComponent<CubeScript>();
		script.color = Color.green;
		script.sfx1 = Clip("Hit", 0.5f);
		Engine.Frame();
		Assert.Equal(Color.green, cube.GetComponent<Renderer>().material.color);

		// An untagged ball passes through the trigger with no errors, and the cube stays
		// kinematic.
		GameObject ball = Body("Ball", new Vector3(0, 0, 2), new Vector3(0, 0, 6));
		Assert.Empty(Errors(() => Engine.Run(1)));
		Assert.True(body.isKinematic && ball);

		// A can tagged Player is destroyed. The cube becomes dynamic and stops colliding, then
		// falls with sound and spin, dropping more than half a unit in the next half second.
		GameObject can = Body("Can", new Vector3(0, 0, 2), new Vector3(0, 0, 6));
		can.tag = "Player";
		Assert.Empty(Errors(() => Engine.Run(0.5f)));
		Assert.False(can);
		Assert.False(body.isKinematic || body.detectCollisions);
		Assert.True(body.useGravity && sound.isPlaying && body.angularVelocity.magnitude > 0);
		float height = cube.transform.position.y;
		Engine.Run(0.5f);
		Assert.True(cube.transform.position.y < height - 0.5f);
	}

	[Fact]
	public void ObjectsThatLeaveTheScreenDestroyThemselvesAtOnceOrAfterTheirDelay()
	{
		// Moving at 20 units a second from the centre, the first object is gone between 0.3 and
		// 0.45 seconds. The delayed object is still there 0.4 seconds later but gone after 0.6. An
		// object that starts off screen stays for two seconds.
		GameObject leaving = Body("Leaving", Vector3.zero, new Vector3(20, 0, 0));
		leaving.AddComponent<AutoDestroyFromScreen>();
		GameObject late = Body("Late", new Vector3(0, 1, 0), new Vector3(20, 0, 0));
		AutoDestroyFromScreen delayed = late.AddComponent<AutoDestroyFromScreen>();
		delayed.destroyInmediate = false;
		GameObject outside = Body("Outside", new Vector3(100, 0, 0), Vector3.zero);
		outside.AddComponent<AutoDestroyFromScreen>();

		while (leaving && Time.time < 1) Engine.Frame();
		Assert.InRange(Time.time, 0.3f, 0.45f);
		Engine.Run(0.4f);
		Assert.True(late);
		Engine.Run(0.2f);
		Assert.False(late);
		Engine.Run(2);
		Assert.True(outside);
	}

	TapManager Taps(out GameObject ball, out Jack_Box_Control jack)
	{
		ball = Body("Ball", new Vector3(-3, 0, 10), Vector3.zero);
		ball.layer = 11;
		GameObject box = Make("Jack");
		box.transform.position = new Vector3(4, 0, 10);
		box.transform.localScale = new Vector3(2, 2, 2);
		box.layer = 13;
		box.AddComponent<BoxCollider>();
		jack = box.AddComponent<Jack_Box_Control>();
		jack.ScaleSmall = true;
		TapManager taps = Make<TapManager>("Taps");
		taps.Tapeffect = Make("TapFX");
		taps.SFXAudioHolder = Make<AudioSource>("SFX");
		taps.BounceSound = Clip("Bounce", 0.3f);
		taps.JIBControl = jack;
		Engine.Frame();
		return taps;
	}

	[Fact]
	public void EditorClickPushesTheBallWithEffectAndSoundAndGrowsTheJack()
	{
		// In the editor, a click on the ball pushes it 1700 forward. The tap effect appears one
		// fixed step behind the ball's new position, where the ball was hit. Clicking the jack
		// grows it back to 2.
		Application.platform = RuntimePlatform.WindowsEditor;
		TapManager taps = Taps(out GameObject ball, out Jack_Box_Control jack);
		AssertNear(new Vector3(0.6f, 0.6f, 0.6f), jack.transform.localScale);

		Vector3 onBall = camera.WorldToScreenPoint(ball.transform.position);
		Mouse(onBall.x, onBall.y, true);
		Mouse(onBall.x, onBall.y, false);
		AssertNear(new Vector3(0, 0, 1700) * Time.fixedDeltaTime, ball.GetComponent<Rigidbody>().velocity);
		AssertNear(ball.transform.position - ball.GetComponent<Rigidbody>().velocity * Time.fixedDeltaTime, GameObject.Find("TapFX(Clone)").transform.position);
		Assert.True(taps.SFXAudioHolder.isPlaying && jack.ScaleSmall);

		Vector3 onJack = camera.WorldToScreenPoint(jack.transform.position);
		Mouse(onJack.x, onJack.y, true);
		Mouse(onJack.x, onJack.y, false);
		Assert.False(jack.ScaleSmall);
		AssertNear(new Vector3(2, 2, 2), jack.transform.localScale);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, true)]
	[InlineData(RuntimePlatform.IPhonePlayer, true)]
	[InlineData(RuntimePlatform.LinuxPlayer, false)]
	public void PhonesTapByTouchWhileOtherPlayersIgnoreTaps(RuntimePlatform platform, bool taps)
	{
		Application.platform = platform;
		Taps(out GameObject ball, out Jack_Box_Control jack);
		// A mouse click on the jack changes nothing on any of these platforms. Touches on the jack
		// and the ball act only on Android and iPhone.
		Vector3 onJack = camera.WorldToScreenPoint(jack.transform.position);
		Mouse(onJack.x, onJack.y, true);
		Mouse(onJack.x, onJack.y, false);
		Assert.True(jack.ScaleSmall);
		Finger(TouchPhase.Began, onJack.x, onJack.y);
		Assert.Equal(taps, !jack.ScaleSmall);

		Vector3 onBall = camera.WorldToScreenPoint(ball.transform.position);
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Ended })
			Finger(phase, onBall.x, onBall.y);
		AssertNear(new Vector3(0, 0, taps ? 1700 : 0) * Time.fixedDeltaTime, ball.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void JackBobsAroundItsHoverHeightAboveTheGround()
	{
		GameObject ground = Make("Ground");
		ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		GameObject jack = Body("Jack", new Vector3(0, 5, 0), Vector3.zero);
		jackindaboxhover hover = jack.AddComponent<jackindaboxhover>();
		hover.hoverDistance = 3;
		hover.hoverForce = 20;

		// Over 600 frames the jack first drops from 5, then swings between about 2 and 5, crossing
		// 3.5 at least four times.
		float[] heights = Enumerable.Range(0, 600).Select(i => { Engine.Frame(); return jack.transform.position.y; }).ToArray();
		Assert.True(heights[0] < 5);
		Assert.InRange(heights.Min(), 1.7f, 2.3f);
		Assert.InRange(heights.Max(), 4.5f, 5.1f);
		Assert.True(heights.Zip(heights.Skip(1), (a, b) => a > 3.5f != b > 3.5f).Count(c => c) >= 4);
	}

	[Fact]
	public void DragCarriesAnEffectWithThePointerUntilReleaseAndLeavesOtherObjects()
	{
		GameObject fx = Body("Sparkles", new Vector3(0, 0, -6.7f), Vector3.zero);
		fx.tag = "FxTemporaire";
		GameObject rock = Body("Rock", new Vector3(2, 0, -6.7f), Vector3.zero);
		PatricleFXDragHandler drag = Make<PatricleFXDragHandler>("Drag");
		drag.Handlers = new[] { Make("Handle1"), Make("Handle2") };
		Engine.Frame();

		// A drag that starts at the screen centre carries the tagged effect, so its screen point
		// follows the pointer to 600, 450 while its z stays -6.7. After release, pointer moves
		// leave it where it was dropped.
		Mouse(500, 400, true);
		Mouse(600, 450, true);
		Vector3 onScreen = camera.WorldToScreenPoint(fx.transform.position);
		Assert.Equal(600, onScreen.x, 2);
		Assert.Equal(450, onScreen.y, 2);
		Assert.Equal(-6.7f, fx.transform.position.z, 4);
		Mouse(600, 450, false);
		Vector3 dropped = fx.transform.position;
		Mouse(700, 300, false);
		AssertNear(dropped, fx.transform.position);

		// The untagged rock is not moved by a drag that starts on it.
		Vector3 onRock = camera.WorldToScreenPoint(rock.transform.position);
		Mouse(onRock.x, onRock.y, true);
		Mouse(onRock.x + 100, onRock.y, true);
		AssertNear(new Vector3(2, 0, -6.7f), rock.transform.position);

		drag.DisableHandlers();
		Assert.All(drag.Handlers, h => Assert.False(h.activeSelf));
		drag.EnableHandlers();
		Assert.True(drag.Handlers.All(h => h.activeSelf));
	}

	[Fact]
	public void ViewportCameraSpansTheCornersScreenPointsAndScalesItsSize()
	{
		camera.orthographic = true;
		Transform topLeft = Make("TopLeft").transform, bottomRight = Make("BottomRight").transform;
		topLeft.position = new Vector3(-2.5f, 2.5f, 0);
		bottomRight.position = new Vector3(2.5f, -2.5f, 0);
		Camera view = Make<Camera>("ViewportCamera");
		UIViewport viewport = view.gameObject.AddComponent<UIViewport>();
		viewport.topLeft = topLeft;
		viewport.bottomRight = bottomRight;
		viewport.fullSize = 2;
		Engine.Frame();
		// The corners map to x from 300 to 700 of 1000 and y from 200 to 600 of 800. The expected
		// size 1 is fullSize 2 times the 0.5 height.
		Rect r = view.rect;
		Assert.Equal(new[] { 0.3f, 0.25f, 0.4f, 0.5f }, new[] { r.x, r.y, r.width, r.height }.Select(v => (float)Math.Round(v, 4)));
		Assert.Equal(1, view.orthographicSize, 4);
	}

	[Fact]
	public void ScissorClampsTheRectIntoTheViewportAndNarrowsTheFullProjection()
	{
		Scissor scissor = camera.gameObject.AddComponent<Scissor>();
		scissor.Cam = camera;
		// The rect starting at -0.2 with width 0.5 is clamped to start at 0 with width 0.3,
		// keeping its right edge at 0.3.
		scissor.scissorRect = new Rect(-0.2f, 0, 0.5f, 1);
		Matrix4x4 full = camera.projectionMatrix;
		Engine.Frame();
		Rect r = camera.rect;
		Assert.Equal(new[] { 0f, 0, 0.3f, 1 }, new[] { r.x, r.y, r.width, r.height }.Select(v => (float)Math.Round(v, 4)));
		Matrix4x4 p = camera.projectionMatrix;
		// With the width at 0.3, m00 grows by 1/0.3 and m02 becomes 1 - 1/0.3. The height stays
		// full, so m11 and the depth terms keep their values.
		Assert.Equal(full.m00 / 0.3f, p.m00, 4);
		Assert.Equal(1 - 1 / 0.3f, p.m02, 4);
		Assert.Equal(full.m11, p.m11, 4);
		Assert.Equal(full.m22, p.m22, 4);
		Assert.Equal(full.m23, p.m23, 4);
	}
}
