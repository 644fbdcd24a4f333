using UnityEngine;
using System.Collections;

/// <summary>
/// A class responsible for managing the game's title.
/// </summary>
public class TitleRandomizer : MonoBehaviour {
	//The character's rendering mesh
	public SkinnedMeshRenderer CharacterMorpher;
	//The face texture that gets applied
	public FaceTextureSwitcher FaceTextureControl;
	//The eye texture that gets applied
	public FaceTextureSwitcher EyeTextureControl;
	//The minimum random wait time
	public float MinimumRandomWaitTime = 0;
	//The maximum random wait time
	public float MaximumRandomWaitTime = 0;
	//The character's textures
	public SetTextureColor TextureColorControl;
	//The stripes that will be randomized
	public StartScreenStripeRandomizer StripeRandomizer;

	/// <summary>
	/// Starts this instance.
	/// </summary>
	public void Start () {
		// Starts the loop only once; every pass of DoRandomize launches the next one itself.
		StartCoroutine (DoRandomize ());
	}

	/// <summary>
	/// Randmizes the character faces
	/// </summary>
	public IEnumerator DoRandomize () {
		// The float overload includes both bounds. With both left at 0, there is no real pause
		// between passes.
		yield return new WaitForSeconds (Random.Range (MinimumRandomWaitTime, MaximumRandomWaitTime));

		// This runs after the wait, so the first reshape appears only after one full wait period.
		Randomize ();

		// The new pass runs synchronously only up to its own wait. So the texture and colour
		// changes below still finish in this frame, before the next pass begins. Each pass is a
		// separate coroutine rather than a loop inside this one.
		StartCoroutine (DoRandomize ());

		// The int overload excludes the maximum, giving 0 to Length - 1. For example, Length 4
		// gives 0 to 3. An empty array gives 0.
		FaceTextureControl.TextureIndicator = Random.Range(0, FaceTextureControl.FaceTextures.Length);
		EyeTextureControl.TextureIndicator = Random.Range(0, EyeTextureControl.FaceTextures.Length);

		FaceTextureControl.SwitchTexture();
		EyeTextureControl.SwitchTexture();

		StripeRandomizer.RandomizeColors ();
		TextureColorControl.RandomizeTextureColor ();
	}

	/// <summary>
	/// Randmizes the character faces
	/// </summary>
	public void Randomize () {
		// Random.Range(0, 100) yields 0 to 99, and only 51 to 99 pass. The first shape of each
		// pair is chosen 49% of the time and the second 51%. Only the chosen shape gets a new
		// weight; the other keeps whatever weight an earlier pass gave it. Weights are whole
		// numbers from 0 to 69, because the upper bound is excluded.
		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (0, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (1, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (2, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (3, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (4, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (5, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (6, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (7, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (8, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (9, (float)Random.Range(0, 70));
		}

		// This shape has no partner. Its weight changes on only 49% of passes and otherwise stays
		// as it was.
		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (10, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (11, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (12, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (13, (float)Random.Range(0, 70));
		}else{
			// This pair is 13 and 15, not consecutive indices, so shape 14 is never changed here.
			CharacterMorpher.SetBlendShapeWeight (15, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (16, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (17, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (18, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (19, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (20, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (21, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (22, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (23, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (24, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (25, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (26, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (27, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (28, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (29, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (30, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (31, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (32, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (33, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (34, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (35, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (36, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (37, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (38, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (39, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (40, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (41, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (42, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (43, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (44, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (45, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (46, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (47, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (48, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (49, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (50, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (51, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (52, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (53, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (54, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (55, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (56, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (57, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (58, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (59, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (60, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (61, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (62, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (63, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (64, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (65, (float)Random.Range(0, 70));
		}


		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (66, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (67, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (68, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (69, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (70, (float)Random.Range(0, 70));
		}else{
			// Pairs from here on also skip indices: 70/72 and 73/75, so 71 and 74 are never set.
			CharacterMorpher.SetBlendShapeWeight (72, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (73, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (75, (float)Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (76, (float)Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (77, (float)Random.Range(0, 70));
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update () {
	}
}
