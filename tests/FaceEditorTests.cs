/*
 * Drives the face editor through its step sequence, its value and colour sliders, orbit mode,
 * saving and loading slider values, preset files and the share view. The constructor fills every
 * public GameObject, UISlider and UILabel field of the editor with a new object named after the
 * field, then sets the arrays, multipliers, head mesh, edit and gift camera poses and orbit
 * target, and runs one frame. Step makes a change and runs a frame so Update can apply it.
 * ShownPanels names the slider panels that are active, in the order of Panels.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FaceEditorTests : Scene
{
	static readonly string[] Panels = { "GeneralSliders", "ForHeadSliders", "CheekSliders", "JawSliders", "EyeSliders", "NoseSliders",
		"NoseSliders2", "NoseTrailSliders", "MouthSliders", "MouthSliders2", "LipSliders", "EarSliders", "MimikSliders" };

	/// <summary>
	/// The editor is checked to pass itself to QualatraShowVideoAd on an object named
	/// QualatraVideoAds when stepping back from the last step.
	/// </summary>
	class AdService : MonoBehaviour
	{
		public GameObject askedBy;
		void QualatraShowVideoAd(GameObject editor) { askedBy = editor; }
	}

	FaceGenMorphControl editor;
	Transform camera, target;

	/// <summary>The face editor as its scene holds it: every panel, button, label and slider that its fields name.</summary>
	public FaceEditorTests()
	{
		editor = Make<FaceGenMorphControl>("FaceGen");
		foreach (FieldInfo f in typeof(FaceGenMorphControl).GetFields())
		{
			// A field can match only one of these types, so each public field gets at most one
			// object.
			if (f.FieldType == typeof(GameObject)) f.SetValue(editor, Make(f.Name));
			if (f.FieldType == typeof(UISlider)) f.SetValue(editor, Make<UISlider>(f.Name));
			if (f.FieldType == typeof(UILabel)) f.SetValue(editor, Make<UILabel>(f.Name));
		}
		editor.ValueSlider = Enumerable.Range(0, 40).Select(i => Make<UISlider>("Value" + i)).ToArray();
		// The six colour sliders are the same objects as the named R, G and B sliders, so setting
		// a named slider sets a colour slider.
		editor.ValueColorSlider = new[] { editor.RObjectSlider, editor.GObjectSlider, editor.BObjectSlider, editor.RCameraSlider, editor.GCameraSlider, editor.BCameraSlider };
		// The value array has 40 entries to match the 40 value sliders. Mode holds 16 flags while
		// ModeMaximum is 14.
		editor.CurrentValues = new float[40];
		editor.CurrentColorValues = new float[6];
		editor.Mode = new bool[16];
		editor.ModeMaximum = 14;
		editor.SlidermidValue = 0.5f;
		editor.ValueMultiplicatorPlus = 200;
		editor.ValueMultiplicatorMinus = 100;
		editor.MorphControl = Make<SkinnedMeshRenderer>("Head");
		editor.ObjectToAffect.AddComponent<MeshRenderer>();
		editor.HidedObjects = new[] { Make("Logo"), Make("Hint") };
		editor.EditCamPosition.transform.position = new Vector3(0, 0, -5);
		editor.EditCamPosition.transform.rotation = Quaternion.Euler(10, 20, 0);
		editor.JIBGiftPosition.transform.position = new Vector3(3, 1, -4);
		editor.JIBGiftPosition.transform.rotation = Quaternion.Euler(0, 300, 0);
		camera = editor.CameraObject.transform;
		editor.CameraToAffect = editor.CameraObject.AddComponent<Camera>();
		editor.OrbitScript = editor.CameraObject.AddComponent<AdvancedTouchOrbit>();
		editor.OrbitScript.target = target = Make("HeadCentre").transform;
		Engine.Frame();
	}

	void Step(Action change)
	{
		change();
		Engine.Frame();
	}

	string[] ShownPanels()
	{
		// Fields are read by name, so every entry of Panels must be a public GameObject field of
		// the editor.
		return Panels.Where(p => ((GameObject)typeof(FaceGenMorphControl).GetField(p).GetValue(editor)).activeSelf).ToArray();
	}

	[Fact]
	public void StepsMoveOneAtATimeWithinTheirRangeEachShowingItsOwnPanelAndLabel()
	{
		Assert.Equal("Skin Color", editor.ModeDisplay.text);
		Assert.False(editor.PreviousButton.activeSelf);
		Assert.Empty(ShownPanels());
		// Stepping back from step 0 stays at 0.
		Step(editor.ModeMinus);
		Assert.Equal(0, editor.ModeInteger);

		// SetTo12 shows BackGround, the label the last step shows. With the ad object present, one
		// step back asks it for an ad and shows Stripes, and 13 more steps back reach Skin Color.
		Step(editor.SetTo12);
		Assert.Equal("BackGround", editor.ModeDisplay.text);
		AdService ads = Make<AdService>("QualatraVideoAds");
		Step(editor.ModeMinus);
		Assert.Same(editor.gameObject, ads.askedBy);
		Assert.Equal("Stripes", editor.ModeDisplay.text);
		for (int i = 0; i < 13; i++) Step(editor.ModeMinus);
		Assert.Equal("Skin Color", editor.ModeDisplay.text);

		// Fifteen steps forward from Skin Color show each label with its panels. Lips shows two
		// panels together, and the last step repeats BackGround because the mode stops at 14.
		var steps = new[] { ("Iris Color", ""), ("General Shape", "GeneralSliders"), ("Forhead", "ForHeadSliders"), ("Cheek", "CheekSliders"),
			("Jaw", "JawSliders"), ("Eyes", "EyeSliders"), ("Nose", "NoseSliders"), ("Nose", "NoseSliders2"), ("Nose Tail", "NoseTrailSliders"),
			("Mouth", "MouthSliders"), ("Lips", "MouthSliders2 LipSliders"), ("Ears", "EarSliders"), ("Stripes", ""), ("BackGround", ""), ("BackGround", "") };
		foreach (var (label, panels) in steps)
		{
			Step(editor.ModePlus);
			Assert.Equal(label, editor.ModeDisplay.text);
			Assert.Equal(panels, string.Join(" ", ShownPanels()));
			Assert.True(editor.PreviousButton.activeSelf);
		}
		Assert.Equal(14, editor.ModeInteger);
		// The last step uses the second slider group, and one step back returns to the first
		// group.
		Assert.True(editor.SliderGroupTwoHolder.activeSelf && !editor.SliderGroupOneHolder.activeSelf);
		Step(editor.ModeMinus);
		Assert.True(editor.SliderGroupOneHolder.activeSelf && !editor.SliderGroupTwoHolder.activeSelf);

		Step(editor.ModeMinus);
		Step(editor.ModeMinus);
		Assert.Equal("Lips", editor.ModeDisplay.text);
		// From Lips, jumping to the share view hides every panel within 0.6 seconds.
		Step(editor.JumpToShare);
		Engine.Run(0.6f);
		Assert.Empty(ShownPanels());
	}

	[Fact]
	public void ValueSlidersDriveTheirBlendShapesAndColourSlidersTheHeadAndBackground()
	{
		editor.ValueSlider[1].sliderValue = 0.75f;
		editor.ValueSlider[2].sliderValue = 0.25f;
		editor.ValueSlider[0].sliderValue = 0.4f;
		editor.ValueSlider[8].sliderValue = 0.75f;
		editor.ValueSlider[10].sliderValue = 0.3f;
		editor.ValueSlider[18].sliderValue = 0.6f;
		editor.RObjectSlider.sliderValue = 0.2f;
		editor.GObjectSlider.sliderValue = 0.4f;
		editor.BObjectSlider.sliderValue = 0.6f;
		editor.RCameraSlider.sliderValue = 0.1f;
		Engine.Frame();

		SkinnedMeshRenderer head = editor.MorphControl;
		// Weights are rounded to three decimals to absorb float error. Shapes not listed are left
		// unchecked.
		Assert.Equal(new[] { 50f, 0, 0, 25 }, new[] { 0, 1, 2, 3 }.Select(i => (float)Math.Round(head.GetBlendShapeWeight(i), 3)));
		Assert.Equal(new[] { 50f, 40, 30, 60 }, new[] { 14, 15, 26, 33 }.Select(i => (float)Math.Round(head.GetBlendShapeWeight(i), 3)));
		// The head takes the three object sliders as its colour with alpha 1.
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1), editor.ObjectToAffect.GetComponent<Renderer>().material.color);
		Assert.Equal(new Color(0.1f, 0.7f, 0.7f), editor.CameraToAffect.backgroundColor);

		// In holographic mode, moving the red camera slider leaves the background as it was.
		editor.Holographic = true;
		editor.RCameraSlider.sliderValue = 0.9f;
		Engine.Frame();
		Assert.Equal(new Color(0.1f, 0.7f, 0.7f), editor.CameraToAffect.backgroundColor);
	}

	[Fact]
	public void OrbitModeHandsTheCameraToTheDragAndBackToTheEditPosition()
	{
		// The camera starts at the edit pose's rotation of 10, 20, 0 degrees.
		Assert.Equal(new Vector3(10, 20, 0), camera.eulerAngles);
		Step(editor.EnabelDisableOrbit);
		Assert.True(editor.OrbitModeControls.activeSelf && editor.OrbitScript.enabled);
		Assert.False(editor.NonOrbitControls.activeSelf || editor.HidedObjects.Any(h => h.activeSelf));

		// A 100-pixel drag to the right moves the camera more than one unit. The camera keeps its
		// distance to the head centre and still looks straight at it.
		Vector3 before = camera.position;
		Step(() => Engine.SetMouse(new Vector2(300, 300), true));
		Step(() => Engine.SetMouse(new Vector2(400, 300), true));
		Step(() => Engine.SetMouse(new Vector2(400, 300), false));
		Assert.True(Vector3.Distance(before, camera.position) > 1);
		Assert.Equal(Vector3.Distance(before, target.position), Vector3.Distance(camera.position, target.position), 3);
		Assert.Equal(target.position, camera.position + camera.forward * Vector3.Distance(camera.position, target.position));

		// Leaving orbit mode restores the controls and hidden objects and puts the camera back at
		// the edit pose.
		Step(editor.EnabelDisableOrbit);
		Assert.True(editor.NonOrbitControls.activeSelf && editor.HidedObjects.All(h => h.activeSelf));
		Assert.False(editor.OrbitModeControls.activeSelf || editor.OrbitScript.enabled);
		Assert.Equal(new Vector3(0, 0, -5), camera.position);
		Assert.Equal(new Vector3(10, 20, 0), camera.eulerAngles);

		// With JackInDaBox set, entering orbit mode puts the camera at the gift pose instead.
		editor.JackInDaBox = true;
		Step(editor.EnabelDisableOrbit);
		Assert.Equal(new Vector3(3, 1, -4), camera.position);
		Assert.Equal(new Vector3(0, 300, 0), camera.eulerAngles);
	}

	[Fact]
	public void LoadingPutsBackTheSavedSlidersAndGoesToTheShareView()
	{
		for (int i = 0; i < 40; i++) editor.ValueSlider[i].sliderValue = i / 40f;
		for (int i = 0; i < 6; i++) editor.ValueColorSlider[i].sliderValue = i / 6f;
		Engine.Frame();
		// The values are saved, overwritten with 0.9, and loaded back. Each slider returns to i/40
		// or i/6, and loading goes to mode 15, the share view.
		editor.SaveSliderValues();
		foreach (UISlider s in editor.ValueSlider.Concat(editor.ValueColorSlider)) s.sliderValue = 0.9f;
		Engine.Frame();

		editor.LoadSliderValues();
		Assert.Equal(Enumerable.Range(0, 40).Select(i => i / 40f), editor.ValueSlider.Select(s => s.sliderValue));
		Assert.Equal(Enumerable.Range(0, 6).Select(i => i / 6f), editor.ValueColorSlider.Select(s => s.sliderValue));
		Assert.Equal(15, editor.ModeInteger);
	}

	[Fact]
	public void PresetFilesCountUpAndHoldOneSliderValuePerLine()
	{
		string preset = Application.persistentDataPath + "/TalkingWrapPreset_";
		try
		{
			for (int i = 0; i < 40; i++) editor.ValueSlider[i].sliderValue = i / 40f;
			// Starting from count 3, two saves write files 4 and 5. File 4 holds one line per
			// value slider in slider order, written with float.ToString just as the expected lines
			// are.
			editor.PresetCount = 3;
			editor.SaveValues();
			editor.SaveValues();
			Assert.Equal(editor.ValueSlider.Select(s => s.sliderValue.ToString()), File.ReadAllLines(preset + "4.txt"));
			Assert.True(File.Exists(preset + "5.txt"));
		}
		finally
		{
			// The preset files sit in the persistent data path, so they are deleted even when an
			// assertion fails.
			File.Delete(preset + "4.txt");
			File.Delete(preset + "5.txt");
		}
	}

	[Fact]
	public void ShareViewShowsTheTextsAndShareButtonAloneAndLeavesTheCameraWhereItIs()
	{
		// After two steps forward and the jump, only the texts and the share button remain shown,
		// the mode label is disabled, and saving view is on.
		Step(editor.ModePlus);
		Step(editor.ModePlus);
		Step(editor.JumpToShare);
		Engine.Run(0.6f);
		Assert.Equal(15, editor.ModeInteger);
		Assert.True(editor.TypeText1.activeSelf && editor.TypeText2.activeSelf && editor.ShareButton.activeSelf && editor.SavingView);
		Assert.False(editor.NextButton.activeSelf || editor.PreviousButton.activeSelf || editor.NonOrbitControls.activeSelf);
		Assert.False(editor.SliderGroupOneHolder.activeSelf || editor.SliderGroupTwoHolder.activeSelf || editor.ModeDisplay.enabled);
		Assert.Empty(ShownPanels());

		// In the share view the editor no longer moves the camera: a position set by hand survives
		// the next frame.
		camera.position = new Vector3(7, 7, 7);
		Engine.Frame();
		Assert.Equal(new Vector3(7, 7, 7), camera.position);
	}
}
