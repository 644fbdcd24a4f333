/*
 * Runs a step-by-step face editor. Every frame, Update copies the UI sliders into CurrentValues
 * and CurrentColorValues, tints ObjectToAffect and the camera background from the RGB sliders, and
 * turns each shape slider into weights on MorphControl's blend shapes. It then shows only the
 * slider panel, label and buttons for the current step. ModeInteger is the step index. ModePlus,
 * ModeMinus, SetTo12 and SaveJump change it, and Update mirrors it into the Mode flag array that
 * the panel branches read. Step 15, reached through JumpToShare, is a share view that hides all
 * editing UI and frees the camera from the edit pose. Values persist either as two PlayerPrefsX
 * float arrays or as numbered text files in the persistent data folder.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// All behaviour is driven from Start, once, and Update, every frame. The public methods only
/// change ModeInteger, OrbitMode or the slider values, and the next Update applies the change to
/// the scene.
/// </summary>
public class FaceGenMorphControl : MonoBehaviour {
	
/// <summary>
/// Shape sliders, read by index in Update: indices 0 through 39 are used, so the array needs at
/// least 40 entries. Sliders 0, 10 and 18 drive a single blend shape at value*100. Every other
/// slider is centred on SlidermidValue and drives one of a pair of shapes.
/// </summary>
public UISlider[] ValueSlider;
/// <summary>
/// Colour sliders that are not shape sliders. Update copies them into CurrentColorValues in array
/// order, and LoadSliderValues writes stored values back to them by position.
/// </summary>
public UISlider[] ValueColorSlider;
public GameObject[] ValueSliderObject;
public bool MinusValue;
/// <summary>
/// Scales how far a slider sits below SlidermidValue into the weight of the "minus" shape of its
/// pair. For example, mid 0.5, multiplier 200 and slider 0.2 give 0.3*200 = 60.
/// </summary>
public int ValueMultiplicatorMinus;
/// <summary>
/// Scales the distance above SlidermidValue into the weight of the "plus" shape. For example, mid
/// 0.5, multiplier 200 and slider 0.75 give 0.25*200 = 50.
/// </summary>
public int ValueMultiplicatorPlus;
/// <summary>
/// Target of every SetBlendShapeWeight call in Update. The blend-shape indices are fixed numbers in
/// that method, so the mesh's shape order must match them.
/// </summary>
public SkinnedMeshRenderer MorphControl;

/// <summary>
/// Neutral slider position. Above it the first shape of a pair is weighted, and below it the
/// second. For most sliders an exact match leaves both weights as they were last set.
/// </summary>
public float SlidermidValue;
public GameObject NextButton;
public GameObject PreviousButton;
public UIButtonMessage NextStepButtonFunction;
public UIButtonMessage PreviousStepButtonFunction;

/// <summary>
/// Flipped by EnabelDisableOrbit and EnableOrbit. While true, Update hides the editing UI and hands
/// the camera to OrbitScript or to the JIB pose.
/// </summary>
public bool OrbitMode;
public bool Editable;
public GameObject FaceGenMorphSliders;

/// <summary>
/// Current step and index into Mode. Button stepping keeps it between 0 and ModeMaximum. SetTo12
/// sets it to 14 and SaveJump to 15, so Mode must have at least 16 entries.
/// </summary>
public int ModeInteger;
/// <summary>
/// Upper bound for ModePlus and for the neighbour clamp in Update. Mode must also have an entry at
/// this index.
/// </summary>
public int ModeMaximum;
public UISlider[] MorphSlider;
public GameObject[] MorphSliderObject;
public GameObject GeneralSliders;
public GameObject ForHeadSliders;
public GameObject CheekSliders;
public GameObject JawSliders;
public GameObject EyeSliders;
public GameObject NoseSliders;
public GameObject NoseSliders2;
public GameObject NoseTrailSliders;
public GameObject MouthSliders;
public GameObject MouthSliders2;
public GameObject LipSliders;
public GameObject EarSliders;
public GameObject MimikSliders;




/// <summary>
/// Shows the title of the current step. Steps 0 to 14 enable it, and the share step clears and
/// disables it.
/// </summary>
public UILabel ModeDisplay;
/// <summary>
/// Enabled in orbit mode and in the share step unless JackInDaBox is set. The edit-view branch of
/// Update disables it so it cannot move the camera away from EditCamPosition.
/// </summary>
public AdvancedTouchOrbit OrbitScript;
public GameObject CameraObject;



/// <summary>
/// Shown in the edit view and hidden in orbit mode, both set every frame by Update.
/// </summary>
public GameObject[] HidedObjects;

/// <summary>
/// Pose the camera is snapped to every frame while not orbiting and not in the share view.
/// </summary>
public GameObject EditCamPosition;
/// <summary>
/// Fixed camera pose used instead of OrbitScript when JackInDaBox is true, both in orbit mode and
/// in the share step.
/// </summary>
public GameObject JIBGiftPosition;
public GameObject JIBViewPosition;

public GameObject OrbitModeControls;
public GameObject NonOrbitControls;




/// <summary>
/// Preset files are named Filepath + Filename + "_" + number + FileEnding. DeleteFile and
/// ShowFileInfo check the same name without the "_number" part.
/// </summary>
private string Filename = "TalkingWrapPreset";
private string FileEnding = ".txt";

/// <summary>
/// One flag per step. Update raises the flag at ModeInteger and lowers its two neighbours. Each
/// true flag runs its own panel branch at the end of Update.
/// </summary>
public bool[] Mode;
public List<float> SliderValues;
/// <summary>
/// Set only in Start, so the file methods need Start to have run first.
/// </summary>
private string Filepath;

public Transform[] Handlers;
public Transform[] HandlerChild;

/// <summary>
/// Number of the last preset file written by SaveValues. It starts from its inspector value each
/// session.
/// </summary>
public int PresetCount;
public int PresetToGet;
public bool Develop;
public TextAsset[] Preset;
public int current;
public GameObject ShareButton;


	/// <summary>
	/// Puts the editor into its first step with default slider values. Nothing stored is loaded
	/// here: LoadSliderValues must be called separately to restore a saved face.
	/// </summary>
	void Start(){
		// persistentDataPath has no trailing separator, so one is appended before file names are
		// concatenated.
		Filepath = Application.persistentDataPath + "/";
		// Update copies these into the material colour, so the object starts as (0.5, 0.5, 0.5)
		// grey and the background as (0.7, 0.7, 0.7).
		RObjectSlider.sliderValue = 0.5f;
		GObjectSlider.sliderValue = 0.5f;
		BObjectSlider.sliderValue = 0.5f;
		
		RCameraSlider.sliderValue = 0.7f;
		GCameraSlider.sliderValue = 0.7f;
		BCameraSlider.sliderValue = 0.7f;
		
		// Step 0 is the skin colour step. Update would raise Mode[0] anyway, but clearing the rest
		// here prevents panel branches of other steps from running on the first frame.
		ModeInteger = 0;
		Mode[0] = true;
		Mode[1] = false;
		Mode[2] = false;
		Mode[3] = false;
		Mode[4] = false;
		Mode[5] = false;
		Mode[6] = false;
		Mode[7] = false;
		Mode[8] = false;
		Mode[9] = false;
		Mode[10] = false;
		Mode[11] = false;
		Mode[12] = false;
		Mode[13] = false;
		Mode[14] = false;
		
		
		foreach(GameObject hide in HidedObjects){
			hide.SetActive(true);
		}
		
		OrbitModeControls.SetActive(false);
		NonOrbitControls.SetActive(true);

		// Every panel starts hidden. On the first frame Update re-enables whichever panel belongs
		// to the current step.
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		MouthSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		PreviousButton.SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		MimikSliders.SetActive(false);
		
		
		SliderGroupOneHolder.SetActive(false);
		SliderGroupTwoHolder.SetActive(false);
		
		// Puts every shape slider at 0.5. When SlidermidValue is 0.5, Update then drives none of
		// the paired shapes.
		foreach(UISlider value in ValueSlider){
			value.sliderValue = 0.5f;
		}

		OrbitMode = false;
		
		Editable = false;
		
		// These three sliders drive a single shape at value*100, so 0 rather than 0.5 is their
		// neutral position.
		ValueSlider[0].sliderValue = 0.0f;
		ValueSlider[10].sliderValue = 0.0f;
		ValueSlider[18].sliderValue = 0.0f;
		
		// Stripes stay hidden until steps 13 to 15 turn them on.
		Stripes.SetActive(false);
		
		
	
	}
	

	
	/// <summary>
	/// Only flips the flag. Update switches controls, camera and hidden objects on the next frame.
	/// </summary>
	public void EnabelDisableOrbit(){
		OrbitMode = !OrbitMode;
	}

	
	
	/// <summary>
	/// Advances one step. Update then clears the old flag, because it is the ModeInteger-1
	/// neighbour. For example, going from 3 to 4 makes Update set Mode[5] and Mode[3] false and
	/// Mode[4] true.
	/// </summary>
	public void ModePlus(){
		
		// Steps only while below ModeMaximum, so repeated presses stop at the last step. Every
		// successful step asks the object named QualatraVideoAds, if present, to show an ad,
		// passing this object. Without it the completion callback is called directly with false.
		if(ModeInteger < ModeMaximum){
			ModeInteger ++;
				if(GameObject.Find("QualatraVideoAds")){
					GameObject.Find("QualatraVideoAds").SendMessage ("QualatraShowVideoAd", gameObject);	
				}
				else{
					QualatraVideoAdFinished(false);
				}

			
		}
		
	}
	
	/// <summary>
	/// The body is empty. The step change has already happened in ModePlus or ModeMinus whether or
	/// not an ad is shown.
	/// </summary>
	private void QualatraVideoAdFinished(bool v){
	}
	
	/// <summary>
	/// Goes back one step but not below 0. Update then lowers Mode[ModeInteger+1], which is the
	/// step just left. The ad request follows the same path as in ModePlus.
	/// </summary>
	public void ModeMinus(){
		
		if(ModeInteger > 0){
			ModeInteger --;
			if(GameObject.Find("QualatraVideoAds")){
				GameObject.Find("QualatraVideoAds").SendMessage ("QualatraShowVideoAd", gameObject);	
			}
			else{
				QualatraVideoAdFinished(false);
			}
		}
	}
	
	/// <summary>
	/// Flips OrbitMode exactly like EnabelDisableOrbit. It toggles rather than only enabling.
	/// </summary>
	public void EnableOrbit(){
		
		OrbitMode = !OrbitMode;
	}
	
	 /// <summary>
	 /// Stores the arrays that Update refreshed from the sliders on the last frame, under the keys
	 /// "FaceSave" and "ColorSliderSave", which LoadSliderValues reads back.
	 /// </summary>
	 public void SaveSliderValues () {
	 	PlayerPrefsX.SetFloatArray("FaceSave", CurrentValues);
	 	PlayerPrefsX.SetFloatArray("ColorSliderSave", CurrentColorValues);
	 }
	 
	 /// <summary>
	 /// Replaces both mirror arrays with the stored ones and pushes each value back onto the slider
	 /// at the same position, then jumps to the share view. A stored array must not be longer than
	 /// its slider array. The next Update writes one entry per slider into the loaded array, so it
	 /// must also be at least that long.
	 /// </summary>
	 public void LoadSliderValues () {
	 	// The counters are incremented before use, so starting at -1 makes the first slider index
	 	// 0.
	 	i = -1;
	 	c = -1;
		CurrentValues = PlayerPrefsX.GetFloatArray("FaceSave");
		CurrentColorValues =  PlayerPrefsX.GetFloatArray("ColorSliderSave");
		
		foreach(float show in CurrentValues){
			i++;
			ValueSlider[i].sliderValue = CurrentValues[i];
		}
		
		foreach(float colorshow in CurrentColorValues){
			c++;
			ValueColorSlider[c].sliderValue = CurrentColorValues[c];
		}
		
		// Starts SaveJump so a loaded face is shown directly in the share view.
		JumpToShare();
	 }
	 
	     /// <summary>
	     /// Checks before deleting so a missing file only prints a message. The path has no
	     /// "_number" suffix, so numbered preset files are not affected.
	     /// </summary>
	     private void DeleteFile()
     {
         //Check if the file exists
         if (System.IO.File.Exists(Filepath + Filename + FileEnding))
         {
             //The file exists, now delete it
             System.IO.File.Delete(Filepath + Filename + FileEnding);
             //Inform the user that the file was deleted
             print("File deleted!");
         }
         else
         {
             //Inform the user that the file does not exist
             print("File does not exist or error deleting file!");
         }
     }

     /// <summary>
     /// The existence check is on the unnumbered file. When it passes, details are printed for
     /// every file with the same ending in the folder, not only that file.
     /// </summary>
     private void ShowFileInfo()
     {
         //Check if the file exists
         if (System.IO.File.Exists(Filepath + Filename + FileEnding))
         {
             print("File exists!");
             // Lists the persistent data folder itself, using the path stored in Filepath.
             System.IO.DirectoryInfo myFile = new System.IO.DirectoryInfo(Filepath);
             //Display some info about the files
             foreach (System.IO.FileInfo fileInfo in myFile.GetFiles("*" + FileEnding))
             {
                 print(fileInfo.Name);
                 print(fileInfo.FullName);
                 print(fileInfo.Length + " Bytes");
                 print(fileInfo.CreationTime);
                 print(fileInfo.Attributes);
                 print(fileInfo.LastAccessTime);
             }
         }
         else
         {
             //The file does not exist
             print("File does not exist!");
         }
     }
     
     /// <summary>
     /// Writes one slider value per line in ValueSlider order, so a preset file has exactly as many
     /// lines as there are shape sliders. Colour slider values are not written.
     /// </summary>
     public void SaveValues()
     {
     	
     	// The count goes up before the name is built, so the first file written ends in _1. The
     	// counter is not persisted here, so numbers whose file exists from an earlier session are
     	// skipped.
     	PresetCount ++;
     	// For example, with PresetCount 0 and files _1 and _2 present, the count goes to 1, then
     	// 2, then 3, and _3 is written.
     	while (System.IO.File.Exists(Filepath + Filename + "_" + PresetCount + FileEnding)) { PresetCount ++; }
     	
     	
              // The loop above guarantees this path did not exist, so the writer creates a new
              // file rather than overwriting one.
              System.IO.StreamWriter sw =
                 new System.IO.StreamWriter(Filepath + Filename + "_" + PresetCount + FileEnding);

			foreach ( UISlider value in ValueSlider){
				sw.WriteLine(value.sliderValue);
			 }
             //Close the file
             sw.Flush();
             // The file is flushed and closed before the existence check, so the check sees the
             // finished file.
             sw.Close();

             //Check if the file exists
             if (System.IO.File.Exists(Filepath + Filename + "_" + PresetCount + FileEnding))
             {
                 //The file exists, inform the user that it exists
                 print("File written!");
             }
             else
             {
                 //The file does not exist
                 print("Error writing file");
             }
     }

	
	/// <summary>
	/// Jumps to step 14, the background step. Update then raises Mode[14] and lowers Mode[13] and
	/// Mode[15], and other flags keep the values they had.
	/// </summary>
	public void SetTo12(){
		
		ModeInteger = 14;
	}
	
	/// <summary>
	/// Runs SaveJump as a coroutine so its half-second wait does not block the frame.
	/// </summary>
	public void JumpToShare(){
		StartCoroutine (SaveJump ());
	}
	
	/// <summary>
	/// Moves to the share step. Setting ModeInteger to 15 at once makes each Update during the wait
	/// raise Mode[15]. The flags are cleared before and after the 0.5 second wait, and the label is
	/// hidden both times.
	/// </summary>
	public IEnumerator SaveJump(){
		
			// Update clamps the neighbour indices to ModeMaximum, but it still indexes Mode[15]
			// directly from this value.
			ModeInteger = 15;
		
		
		Mode[0] = false;
		Mode[1] = false;
		Mode[2] = false;
		Mode[3] = false;
		Mode[4] = false;
		Mode[5] = false;
		Mode[6] = false;
		Mode[7] = false;
		Mode[8] = false;
		Mode[9] = false;
		Mode[10] = false;
		Mode[11] = false;
		Mode[12] = false;
		Mode[13] = false;
		Mode[14] = false;
		
		ModeDisplay.text = null;
		ModeDisplay.enabled = false;
		
		// Waits half a second of scaled time before the second clear and the final Mode[15] set.
		yield return new WaitForSeconds(0.5f);
		
		Mode[0] = false;
		Mode[1] = false;
		Mode[2] = false;
		Mode[3] = false;
		Mode[4] = false;
		Mode[5] = false;
		Mode[6] = false;
		Mode[7] = false;
		Mode[8] = false;
		Mode[9] = false;
		Mode[10] = false;
		Mode[11] = false;
		Mode[12] = false;
		Mode[14] = false;
		Mode[15] = true;
		
		ModeDisplay.text = null;
		ModeDisplay.enabled = false;
		

	}
	
	

//Color Values
public UISlider RObjectSlider;
/// <summary>
/// Red, green and blue sliders. The object ones tint ObjectToAffect and the camera ones set the
/// background; Start sets their defaults.
/// </summary>
public UISlider GObjectSlider;
public UISlider BObjectSlider;
public UISlider RCameraSlider;
public UISlider GCameraSlider;
public UISlider BCameraSlider;

/// <summary>
/// Copies of the object RGB sliders, refreshed at the start of every Update before the colour is
/// applied.
/// </summary>
public float rObject;
public float gObject;
public float bObject;

/// <summary>
/// Copies of the camera RGB sliders. They are only applied to the camera when Holographic is false.
/// </summary>
public float rCamera;
public float gCamera;
public float bCamera;

//editor values
public FaceGenMorphControl MorphHandler;

/// <summary>
/// Update reads Renderer.material, which gives this renderer its own material instance, and sets
/// its "_Color" every frame.
/// </summary>
public GameObject ObjectToAffect;
public Camera CameraToAffect;


//JIB
public bool JackInDaBox;
/// <summary>
/// When true, Update leaves the camera background and the Stripes object untouched.
/// </summary>
public bool Holographic;


/// <summary>
/// Shown only in the share step, which also enables both labels.
/// </summary>
public GameObject TypeText1;
public UILabel TypeTextLabel1;

public GameObject TypeText2;
public UILabel TypeTextLabel2;

/// <summary>
/// Shown in steps 13, 14 and 15 unless Holographic is set, and hidden in every other step.
/// </summary>
public GameObject Stripes;

/// <summary>
/// Slider panel used only in step 13. SliderGroupTwoHolder below is used only in step 14. Orbit
/// mode and the other steps hide both.
/// </summary>
public GameObject SliderGroupOneHolder;
public GameObject SliderGroupTwoHolder;

public int currentMode;
/// <summary>
/// Raised by the share step every frame. While it is true and orbit mode is off, Update stops
/// snapping the camera to EditCamPosition, so the share view keeps the pose set by OrbitScript or
/// JIBGiftPosition.
/// </summary>
public bool SavingView;

/// <summary>
/// Mirror of the slider values, written every frame by Update. These are what SaveSliderValues
/// stores and what LoadSliderValues replaces.
/// </summary>
public float[] CurrentValues;
public float[] CurrentColorValues;

	/// <summary>
	/// Counters used only by LoadSliderValues. Update declares locals with the same names, which
	/// hide these fields inside that method.
	/// </summary>
	private int i; 
	private  int c;
	// Update is called once per frame
	void Update () {

		// Only the two neighbours of the current step are lowered. At ModeInteger 4, Mode[5] and
		// Mode[3] become false and Mode[4] true. At step 0 the lower neighbour clamps to 0 and is
		// set true again on the next line.
		Mode[Mathf.Clamp(ModeInteger+1, 0, ModeMaximum)]= false;
		Mode[Mathf.Clamp(ModeInteger-1, 0, ModeMaximum)]= false;
		Mode[ModeInteger] = true;
		
		// The colour sliders are read before anything else so the tint and background reflect this
		// frame's slider positions.
		rObject = RObjectSlider.sliderValue;
		gObject = GObjectSlider.sliderValue;
		bObject = BObjectSlider.sliderValue;
		
		rCamera = RCameraSlider.sliderValue;
		gCamera = GCameraSlider.sliderValue;
		bCamera = BCameraSlider.sliderValue;
		
		ObjectToAffect.GetComponent<Renderer>().material.SetColor ("_Color", new Color(rObject, gObject, bObject, 1.0f));
		// The background is left unchanged in holographic mode.
		if(!Holographic){
			CameraToAffect.backgroundColor = new Color(rCamera, gCamera, bCamera);
		}
		
		// Fills CurrentValues by slider position, so it needs at least as many entries as
		// ValueSlider. CurrentColorValues is filled the same way from ValueColorSlider.
		int i =0;
		foreach(UISlider value in ValueSlider){
			CurrentValues[i ++] = value.sliderValue;
		}
		
		int c =0;
		foreach(UISlider colorvalue in ValueColorSlider){
			CurrentColorValues[c ++] = colorvalue.sliderValue;
		}
		
		// In orbit mode the label is cleared, editing objects and both slider-group panels are
		// hidden, and the orbit controls replace the edit controls.
		if(OrbitMode==true){

			ModeDisplay.text = string.Empty;

			
           // With JackInDaBox the camera is placed at the JIB pose every frame instead of enabling
           // the orbit script.
           if(!JackInDaBox) {
            	OrbitScript.enabled = true;
            }
			else{
			 CameraObject.transform.position = JIBGiftPosition.transform.position;
			 CameraObject.transform.eulerAngles = JIBGiftPosition.transform.eulerAngles;
			}
			
			foreach(GameObject hide in HidedObjects){
			hide.SetActive(false);
		    }
		    
		    SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);
      
		        OrbitModeControls.SetActive(true);
		        NonOrbitControls.SetActive(false);
		        // Lowering SavingView here means that after leaving orbit mode, the edit branch
		        // snaps the camera back to EditCamPosition. This holds unless the share step
		        // raises it again later in the same Update.
		        SavingView = false;

		}
		
		
		else{
			// Edit view: orbit controls are hidden and editing objects shown every frame.
			OrbitModeControls.SetActive(false);
			
			foreach(GameObject hide in HidedObjects){
			hide.SetActive(true);
		    }
		    
		    // Outside the share view the camera is pinned to EditCamPosition every frame, and the
		    // orbit script is disabled so it cannot fight that pose.
		    if(!SavingView){
		  
		        NonOrbitControls.SetActive(true);
	            OrbitScript.enabled = false;
	                CameraObject.transform.position = EditCamPosition.transform.position;
	        	
	        CameraObject.transform.rotation = Quaternion.Euler (EditCamPosition.transform.eulerAngles.x, EditCamPosition.transform.eulerAngles.y,EditCamPosition.transform.eulerAngles.z);
		    }
		    }
	
		//Locking Slider
		
		if(ValueSlider[0].sliderValue == 0.0f){
			
			MorphControl.SetBlendShapeWeight(15, 0);
			
		}
		
		// Slider 1 exactly at the midpoint matches neither branch below, so this zeroes both of
		// its shapes. Without it they would keep last frame's weights. Slider 2 gets the same
		// treatment just after.
		if(ValueSlider[1].sliderValue == SlidermidValue){
			
			MorphControl.SetBlendShapeWeight(0, 0);
			MorphControl.SetBlendShapeWeight(1, 0);		
		}
		
		if(ValueSlider[2].sliderValue == SlidermidValue){
			
			
			MorphControl.SetBlendShapeWeight(2, 0);
			MorphControl.SetBlendShapeWeight(3, 0);		
		}
		
		
		
		
		//JawRows
		
		//Jaw Setback
		
		MorphControl.SetBlendShapeWeight(15, ValueSlider[0].sliderValue * 100);
		
		
		// Paired-slider rule used for sliders 1 to 39 except 10 and 18. Above the midpoint, the
		// first shape gets (value - mid) * ValueMultiplicatorPlus and its partner is zeroed. Below
		// it, the partner gets |value - mid| * ValueMultiplicatorMinus and the first shape is
		// zeroed. For example, mid 0.5, Minus 200 and value 0.2 put 60 on shape 1 and 0 on shape
		// 0.
		if(ValueSlider[1].sliderValue > SlidermidValue){
			MinusValue = false;

			MorphControl.SetBlendShapeWeight(0, (ValueSlider[1].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(1, 0);			

		}
		if(ValueSlider[1].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(1,Mathf.Abs (ValueSlider[1].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(0, 0);	

		}
		
		
		//Jaw Width
		if(ValueSlider[2].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(2, (ValueSlider[2].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(3, 0);			

		}
		if(ValueSlider[2].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(3,Mathf.Abs (ValueSlider[2].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(2, 0);	

		}
		
		//Jaw Skew
		if(ValueSlider[3].sliderValue > SlidermidValue){

            MorphControl.SetBlendShapeWeight(4, (ValueSlider[3].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(5, 0);

		}
		if(ValueSlider[3].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(5,Mathf.Abs (ValueSlider[3].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(4, 0);
		}
		
		//Jaw pull back
		if(ValueSlider[4].sliderValue > SlidermidValue){
			MinusValue = false;
			
			MorphControl.SetBlendShapeWeight(6, (ValueSlider[4].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(7, 0);	
			
		}
		if(ValueSlider[4].sliderValue < SlidermidValue){
	
			MorphControl.SetBlendShapeWeight(7,Mathf.Abs (ValueSlider[4].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(6, 0);	
		
		}
		
		
		//Jaw Prognath
		if(ValueSlider[5].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(8, (ValueSlider[5].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(9, 0);			

		}
		if(ValueSlider[5].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(9,Mathf.Abs (ValueSlider[5].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(8, 0);	

		}
		
		//Jaw Retral
		if(ValueSlider[6].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(10, (ValueSlider[6].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(11, 0);			

		}
		if(ValueSlider[6].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(11,Mathf.Abs (ValueSlider[6].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(10, 0);	

		}
		
		//Jaw width add Evil shape
		if(ValueSlider[7].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(12, (ValueSlider[7].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(13, 0);			

		}
		if(ValueSlider[7].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(13,Mathf.Abs (ValueSlider[7].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(12, 0);	

		}
		
		
		//Cheekbone size
		
		if(ValueSlider[8].sliderValue > SlidermidValue){
			MinusValue = false;
			
			MorphControl.SetBlendShapeWeight(14, (ValueSlider[8].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(16, 0);	
			
		}
		if(ValueSlider[8].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(16,Mathf.Abs (ValueSlider[8].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(14, 0);
		}
		
		//Cheekbone prominence
		if(ValueSlider[9].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(17, (ValueSlider[9].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(18, 0);			

		}
		if(ValueSlider[9].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(18,Mathf.Abs (ValueSlider[9].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(17, 0);	

		}
		
		
		
		//ForHeadRows
		
		//Forehead Back
		
		MorphControl.SetBlendShapeWeight(26, ValueSlider[10].sliderValue * 100);
		
		//Forehead Skew
		if(ValueSlider[11].sliderValue > SlidermidValue){
			MinusValue = false;
			
			MorphControl.SetBlendShapeWeight(19, (ValueSlider[11].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(20, 0);	
				
		}
		if(ValueSlider[11].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(20,Mathf.Abs (ValueSlider[11].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(19, 0);	

		}
		
		//Forehead Width
		if(ValueSlider[12].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(21, (ValueSlider[12].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(22, 0);			

		}
		if(ValueSlider[12].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(22,Mathf.Abs (ValueSlider[12].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(21, 0);	

		}
		
		//Forehead pull
		if(ValueSlider[13].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(23, (ValueSlider[13].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(24, 0);			

		}
		if(ValueSlider[13].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(24,Mathf.Abs (ValueSlider[13].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(23, 0);	

		}
		
		//Forehead push
		if(ValueSlider[14].sliderValue > SlidermidValue){
			MinusValue = false;
			
			MorphControl.SetBlendShapeWeight(25, (ValueSlider[14].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(27, 0);	
					
		}
		if(ValueSlider[14].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(27,Mathf.Abs (ValueSlider[14].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(25, 0);	

		}
		//Forehead Lift
		if(ValueSlider[15].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(28, (ValueSlider[15].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(29, 0);			

		}
		if(ValueSlider[15].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(29,Mathf.Abs (ValueSlider[15].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(28, 0);	

		}
		
		//Forehead Evil
		if(ValueSlider[16].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(30, (ValueSlider[16].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(31, 0);			

		}
		if(ValueSlider[16].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(31,Mathf.Abs (ValueSlider[16].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(30, 0);	

		}
		
		//Forehead Evil
		if(ValueSlider[17].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(32, (ValueSlider[17].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(33, 0);			

		}
		// Shape 33 is also set just below from ValueSlider[18]. Within one frame, that later call
		// decides the final weight of shape 33.
		if(ValueSlider[17].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(33,Mathf.Abs (ValueSlider[17].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(32, 0);	

		}
		
		
		//NoseBase
		
		//Nose Base Back
		//Tip Angle (works!)
		MorphControl.SetBlendShapeWeight(33, ValueSlider[18].sliderValue*100 );
		
		// Slider 19 and the sliders after it continue the pairs from shape 34 upward, two
		// consecutive shapes per slider, up to slider 37 with shapes 70 and 71.
		if(ValueSlider[19].sliderValue > SlidermidValue){
			
	MinusValue = false;
			MorphControl.SetBlendShapeWeight(34, (ValueSlider[19].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(35, 0);	
			
		}
		if(ValueSlider[19].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(35,Mathf.Abs (ValueSlider[19].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(34, 0);	

		}
		//Brow Evil update!
		if(ValueSlider[20].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(36, (ValueSlider[20].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(37, 0);			

		}
		if(ValueSlider[20].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(37,Mathf.Abs (ValueSlider[20].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(36, 0);	

		}
		//Nasal Width
		if(ValueSlider[21].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(38, (ValueSlider[21].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(39, 0);			

		}
		if(ValueSlider[21].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(39,Mathf.Abs (ValueSlider[21].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(38, 0);	

		}

		//Nasal Height 
		if(ValueSlider[22].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(40, (ValueSlider[22].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(41, 0);			

		}
		if(ValueSlider[22].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(41,Mathf.Abs (ValueSlider[22].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(40, 0);	

		}

		//Nasal Lift
		if(ValueSlider[23].sliderValue > SlidermidValue){
			MinusValue = false;
		
			MorphControl.SetBlendShapeWeight(42, (ValueSlider[23].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(43, 0);		
		}
		if(ValueSlider[23].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(43,Mathf.Abs (ValueSlider[23].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(42, 0);	

		}
		
		
		//BaseRows
		
		//Nasal Lower
		if(ValueSlider[24].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(44, (ValueSlider[24].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(45, 0);			

		}
		if(ValueSlider[24].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(45,Mathf.Abs (ValueSlider[24].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(44, 0);	

		}
		
		//Nasal Tip Up
		
		if(ValueSlider[25].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(46, (ValueSlider[25].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(47, 0);			

		}
		if(ValueSlider[25].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(47,Mathf.Abs (ValueSlider[25].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(46, 0);	

		}
		
		//Collumella Short
		if(ValueSlider[26].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(48, (ValueSlider[26].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(49, 0);			

		}
		if(ValueSlider[26].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(49,Mathf.Abs (ValueSlider[26].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(48, 0);	

		}
		
		//Collumella Long
		if(ValueSlider[27].sliderValue > SlidermidValue){
			MinusValue = false;
				
			MorphControl.SetBlendShapeWeight(50, (ValueSlider[27].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(51, 0);	
			
		}
		if(ValueSlider[27].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(51,Mathf.Abs (ValueSlider[27].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(50, 0);	

		}
		
		//Nose Base Center
		if(ValueSlider[28].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(52, (ValueSlider[28].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(53, 0);			

		}
		if(ValueSlider[28].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(53,Mathf.Abs (ValueSlider[28].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(52, 0);	

		}
		
		//Nose Base Width
		if(ValueSlider[29].sliderValue > SlidermidValue){
			MinusValue = false;
		
			MorphControl.SetBlendShapeWeight(54, (ValueSlider[29].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(55, 0);
			
		}
		if(ValueSlider[29].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(55,Mathf.Abs (ValueSlider[29].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(54, 0);	

		}
		
		//Nasal Evil
		if(ValueSlider[30].sliderValue > SlidermidValue){
			MinusValue = false;
	
			MorphControl.SetBlendShapeWeight(56, (ValueSlider[30].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(57, 0);	
			
		}
		if(ValueSlider[30].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(57,Mathf.Abs (ValueSlider[30].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(56, 0);	

		}
		
		//Nasal Ridge Width
		if(ValueSlider[31].sliderValue > SlidermidValue){
			MinusValue = false;
		
			MorphControl.SetBlendShapeWeight(58, (ValueSlider[31].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(59, 0);
			
		}
		if(ValueSlider[31].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(59,Mathf.Abs (ValueSlider[31].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(58, 0);	

		}
		
		//Nose Width
		if(ValueSlider[32].sliderValue > SlidermidValue){
			MinusValue = false;
		
			MorphControl.SetBlendShapeWeight(60, (ValueSlider[32].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(61, 0);
			
		}
		if(ValueSlider[32].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(61,Mathf.Abs (ValueSlider[32].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(60, 0);	

		}
		//Nose Base Center
		if(ValueSlider[33].sliderValue > SlidermidValue){
			MinusValue = false;
		
			MorphControl.SetBlendShapeWeight(62, (ValueSlider[33].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(63, 0);
			
		}
		if(ValueSlider[33].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(63,Mathf.Abs (ValueSlider[33].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(62, 0);	

		}
		//Nose right
		if(ValueSlider[34].sliderValue > SlidermidValue){
			MinusValue = false;
		
			MorphControl.SetBlendShapeWeight(64, (ValueSlider[34].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(65, 0);
			
		}
		if(ValueSlider[34].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(65,Mathf.Abs (ValueSlider[34].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(64, 0);	

		}
		//Nose Right nasol
		if(ValueSlider[35].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(66, (ValueSlider[35].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(67, 0);			

		}
		if(ValueSlider[35].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(67,Mathf.Abs (ValueSlider[35].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(66, 0);	

		}
		//Nose right Contours
		if(ValueSlider[36].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(68, (ValueSlider[36].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(69, 0);			

		}
		if(ValueSlider[36].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(69,Mathf.Abs (ValueSlider[36].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(68, 0);	

		}
		//Nose Right Slide Up
		if(ValueSlider[37].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(70, (ValueSlider[37].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(71, 0);			

		}
		if(ValueSlider[37].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(71,Mathf.Abs (ValueSlider[37].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(70, 0);	

		}
		
		//Base Left
		if(ValueSlider[38].sliderValue > SlidermidValue){

			// Slider 38 jumps to shapes 78 and 79, and slider 39 uses 80 and 81. Shapes 72 to 77
			// are not set by this method.
			MorphControl.SetBlendShapeWeight(78, (ValueSlider[38].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(79, 0);			

		}
		if(ValueSlider[38].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(79,Mathf.Abs (ValueSlider[38].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(78, 0);	

		}
		
		//nose left nasol
		if(ValueSlider[39].sliderValue > SlidermidValue){

			MorphControl.SetBlendShapeWeight(80, (ValueSlider[39].sliderValue - SlidermidValue) * ValueMultiplicatorPlus);
			MorphControl.SetBlendShapeWeight(81, 0);			

		}
		if(ValueSlider[39].sliderValue < SlidermidValue){

			MorphControl.SetBlendShapeWeight(81,Mathf.Abs (ValueSlider[39].sliderValue - SlidermidValue) * ValueMultiplicatorMinus);
			MorphControl.SetBlendShapeWeight(80, 0);
		}
		
		 // Panel branches for each step. They are separate if blocks, so if two flags are true
		 // both run in this order, and the later branch wins for any object they both set. Each
		 // branch enables its own panel, disables the others and sets the label.
		 if(Mode[0] == true){
		 	
		 
		 	// Step 0, skin colour: no shape panel is shown and PreviousButton is hidden because
		 	// there is no earlier step. NextButton is not changed here.
		 	Stripes.SetActive(false);
		 	
		 	
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);
			
			SavingView = false;
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 	
		 ModeDisplay.text = "Skin Color";
		 
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		MouthSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		PreviousButton.SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		}
		
		 // Step 1, iris colour: still no shape panel. PreviousButton is shown again so the user
		 // can return to step 0.
		 if(Mode[1] == true){
		 	
		 	
		 	Stripes.SetActive(false);
		 	
		 
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);
		 	
		 	SavingView = false;
		 	
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 ModeDisplay.text = "Iris Color";
		 
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		MouthSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		PreviousButton.SetActive(true);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		}

		// Step 2 shows GeneralSliders. From here to step 14, both navigation buttons are enabled.
		if(Mode[2] == true){
			
			
			Stripes.SetActive(false);
			
			
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);

			SavingView = false;
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 ModeDisplay.text = "General Shape";
		 
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		 
		MouthSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		GeneralSliders.SetActive(true);
		ForHeadSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);

		}
		
		
		// Step 3 shows the forehead panel, which holds the sliders feeding shapes 19 to 33 in
		// Update.
		if(Mode[3] == true){
			
			
			Stripes.SetActive(false);
			
			
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);

			SavingView = false;
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 ModeDisplay.text = "Forhead";
		 
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		 
		MouthSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(true);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);

		}
		// Step 4 shows CheekSliders and hides every other shape panel.
		if(Mode[4] == true){
			
			
			Stripes.SetActive(false);
			
			
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);

			SavingView = false;
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 ModeDisplay.text = "Cheek";
		 
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		 
		MouthSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(true);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);
		}
		
		
		// Step 5 shows JawSliders and hides every other shape panel.
		if(Mode[5] == true){
			
			
			Stripes.SetActive(false);
			
			
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);

			SavingView = false;
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 ModeDisplay.text = "Jaw";
		 
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		 
		MouthSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(true);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);

		}
		// Step 6 shows EyeSliders and hides every other shape panel.
		if(Mode[6] == true){
			
			
			Stripes.SetActive(false);
			
			
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);

			SavingView = false;
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 ModeDisplay.text = "Eyes";
		 
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		 
		MouthSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(true);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);

		}
		
		
			// Step 7 shows the first nose panel. Step 8 uses the same "Nose" label with the second
			// panel, so the label alone does not tell the two apart.
			if(Mode[7] == true){
				
				
				Stripes.SetActive(false);
				
				
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);

			SavingView = false;
			ShareButton.SetActive(false);
			
		ModeDisplay.text = "Nose";
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		 
		MouthSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(true);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		
		 	MimikSliders .SetActive (false);
		 	
		 PreviousButton.SetActive(true);
		NextButton.SetActive(true);

		}
		
		// Step 8 shows NoseSliders2 and hides the first nose panel.
		if(Mode[8] == true){
			
			
			Stripes.SetActive(false);
			
			
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);
		 	
		 	MimikSliders .SetActive (false);
		 	
		 	SavingView = false;
			ShareButton.SetActive(false);
		 
		ModeDisplay.text = "Nose";
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		 
		MouthSliders.SetActive(false);
		NoseSliders2.SetActive(true);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);

		}
		
		// Step 9 shows NoseTrailSliders under the "Nose Tail" label.
		if(Mode[9] == true){
			
			
			Stripes.SetActive(false);
			
			
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);
		 	
		 	MimikSliders .SetActive (false);
		 	
		 	SavingView = false;
			ShareButton.SetActive(false);
		 
		ModeDisplay.text = "Nose Tail";
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(true);
		 
		MouthSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);

		}
		
		// Step 10 shows MouthSliders alone. Step 11 shows MouthSliders2 instead.
		if(Mode[10] == true){
			
			
			Stripes.SetActive(false);
			
			
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);

			SavingView = false;
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 ModeDisplay.text = "Mouth";
		 
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		 
		MouthSliders.SetActive(true);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);

		}
		
		// Step 11 shows two panels at once, LipSliders and MouthSliders2.
		if(Mode[11] == true){
			
			
			Stripes.SetActive(false);
			
			
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);

			SavingView = false;
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 ModeDisplay.text = "Lips";
		 
		
		LipSliders.SetActive(true);
		MouthSliders2.SetActive(true);
		MouthSliders.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);

		}
		
		// Step 12 shows EarSliders and hides every other shape panel.
		if(Mode[12] == true){
			
			
			Stripes.SetActive(false);
			
			ModeDisplay.enabled = true;
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);
		 	SavingView = false;
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 ModeDisplay.text = "Ears";
		 
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		MouthSliders.SetActive(false);
		EarSliders .SetActive(true);
		NoseTrailSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);

		}
		
		
		
		// Step 13 shows Stripes unless Holographic is set, together with the first slider-group
		// panel instead of a shape panel.
		if(Mode[13] == true){
			
			if(!Holographic){
      			Stripes.SetActive(true);
      		}
			
			ModeDisplay.enabled = true;
			
			SavingView = false;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 ModeDisplay.text = "Stripes";
		 
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		MouthSliders.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);
		
		// Group one is shown and group two hidden, the reverse of step 14.
		SliderGroupOneHolder.SetActive(true);
          SliderGroupTwoHolder .SetActive (false);
		}	
		
		
	  // Step 14, background, shows the second slider-group panel and Stripes unless Holographic is
	  // set. SetTo12 jumps straight here.
	  if(Mode[14] == true){
			
			
			if(!Holographic){
      			Stripes.SetActive(true);
      		}
			
			ModeDisplay.enabled = true;
			
			TypeText1.SetActive(false);
			TypeText2.SetActive(false);
			
			SavingView = false;
			
			ShareButton.SetActive(false);
			
		 	MimikSliders .SetActive (false);
		 	
		 ModeDisplay.text = "BackGround";
		 
		
		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		MouthSliders.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		PreviousButton.SetActive(true);
		NextButton.SetActive(true);
		
		SliderGroupTwoHolder.SetActive(true);
		SliderGroupOneHolder.SetActive(false);
		}	
		
		// Step 15, the share view: all shape panels and both navigation buttons are hidden, the
		// type-text objects and ShareButton are shown, and the label is cleared.
		if(Mode[15] == true){
			
			TypeTextLabel1.enabled = true;
			TypeTextLabel2.enabled =true;
			
			if(!Holographic){
      			Stripes.SetActive(true);
      		}
			
			TypeText1.SetActive(true);
			TypeText2.SetActive(true);
			
			SliderGroupOneHolder.SetActive(false);
		 	SliderGroupTwoHolder.SetActive(false);
			
			// Raised every frame in this step. On the next Update, the edit branch sees it and
			// leaves the camera where the orbit script or the JIB pose put it.
			SavingView = true;
			
			
		 	MimikSliders .SetActive (false);
		 	

		 ModeDisplay.text = null;
		 
		

		LipSliders.SetActive(false);
		MouthSliders2.SetActive(false);
		MouthSliders.SetActive(false);
		EarSliders .SetActive(false);
		NoseTrailSliders.SetActive(false);
		NoseSliders2.SetActive(false);
		NoseSliders.SetActive(false);
		EyeSliders.SetActive(false);
		JawSliders.SetActive(false);
		CheekSliders .SetActive(false);
		GeneralSliders.SetActive(false);
		ForHeadSliders.SetActive(false);
		PreviousButton.SetActive(false);
		NextButton.SetActive(false);
		
		ShareButton.SetActive(true);
		
		// Both control sets are hidden, so the share view has neither the orbit nor the edit
		// controls. This runs after the orbit and edit branches, so it overrides whatever they
		// enabled earlier in this frame.
		NonOrbitControls.SetActive(false);
		OrbitModeControls.SetActive(false);
		
			// Same camera handling as orbit mode: the orbit script is enabled unless JackInDaBox
			// is set, in which case the camera takes the fixed JIB pose.
			if(!JackInDaBox) {
            	OrbitScript.enabled = true;
            }
			else{
			 CameraObject.transform.position = JIBGiftPosition.transform.position;
			 CameraObject.transform.eulerAngles = JIBGiftPosition.transform.eulerAngles;
			}
			
		// Disabled last, after the earlier branches that may have enabled it in this frame, so the
		// label stays hidden in the share view.
		ModeDisplay.enabled = false;
		
		}	
		

		

	}	
	
	
}
