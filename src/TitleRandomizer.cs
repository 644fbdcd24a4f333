/*
 * Gives a title-screen character a new random look at random intervals. Start launches DoRandomize
 * once. Each run waits, calls Randomize to set blend shape weights on CharacterMorpher, then
 * starts the next run before choosing random face and eye textures and recoloring the stripes and
 * the character texture. The loop continues with no further calls from outside. Randomize picks
 * one shape from each pair of blend shape indices and gives it a random weight.
 */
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
		// The coroutine restarts itself at the end of each cycle, so this one call keeps the
		// randomizing going.
		StartCoroutine (DoRandomize ());
	}

	/// <summary>
	/// Randomizes the character faces
	/// </summary>
	public IEnumerator DoRandomize () {
		// The float overload of Random.Range can return either bound. With both fields left at 0,
		// each wait is requested as zero seconds, so cycles follow each other as fast as the
		// engine resumes coroutines.
		yield return new WaitForSeconds (Random.Range (MinimumRandomWaitTime, MaximumRandomWaitTime));

		Randomize ();

		// The new coroutine runs at once up to its own wait and then returns control here. That is
		// why the texture and color steps below still run in this cycle. After them this coroutine
		// ends, so only the newly started one is left pending.
		StartCoroutine (DoRandomize ());

		// The integer overload of Random.Range excludes its upper bound, so the index falls in 0
		// to Length - 1. For example, 4 face textures give 0, 1, 2 or 3.
		FaceTextureControl.TextureIndicator = Random.Range(0, FaceTextureControl.FaceTextures.Length);
		EyeTextureControl.TextureIndicator = Random.Range(0, EyeTextureControl.FaceTextures.Length);

		// Both indices are assigned before either switch runs, so each switch call comes after its
		// own controller's pick for this cycle.
		FaceTextureControl.SwitchTexture();
		EyeTextureControl.SwitchTexture();

		// Stripe and texture colors are re-rolled on the same timer as the face, so all of them
		// change in the same cycle.
		StripeRandomizer.RandomizeColors ();
		TextureColorControl.RandomizeTextureColor ();
	}

	/// <summary>
	/// Randomizes the character faces
	/// </summary>
	public void Randomize () {
		// Random.Range(0, 100) yields 0 to 99 and this test passes on 51 to 99. So the first shape
		// of each pair is chosen 49 times in 100 and the second 51 times. The weight comes from
		// the integer overload, giving whole values 0 to 69. The shape not picked keeps its
		// earlier weight, so after a few cycles both shapes in a pair can be nonzero.
		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (0, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (1, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (2, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (3, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (4, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (5, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (6, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (7, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (8, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (9, Random.Range(0, 70));
		}

		// Shape 10 has no partner. It gets a new weight 49 times in 100 and otherwise keeps its
		// previous one.
		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (10, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (11, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (12, Random.Range(0, 70));
		}

		// This pair uses 13 and 15, so index 14 is not set by this method.
		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (13, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (15, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (16, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (17, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (18, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (19, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (20, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (21, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (22, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (23, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (24, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (25, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (26, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (27, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (28, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (29, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (30, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (31, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (32, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (33, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (34, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (35, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (36, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (37, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (38, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (39, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (40, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (41, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (42, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (43, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (44, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (45, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (46, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (47, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (48, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (49, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (50, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (51, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (52, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (53, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (54, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (55, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (56, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (57, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (58, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (59, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (60, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (61, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (62, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (63, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (64, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (65, Random.Range(0, 70));
		}


		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (66, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (67, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (68, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (69, Random.Range(0, 70));
		}

		// This pair uses 70 and 72, and the next pair uses 73 and 75. So indices 71 and 74 are not
		// set by this method.
		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (70, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (72, Random.Range(0, 70));
		}

		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (73, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (75, Random.Range(0, 70));
		}

		// Index 77 is the highest this method sets. Any shapes above it keep whatever weights they
		// already have.
		if(Random.Range(0, 100) > 50) {
			CharacterMorpher.SetBlendShapeWeight (76, Random.Range(0, 70));
		}else{
			CharacterMorpher.SetBlendShapeWeight (77, Random.Range(0, 70));
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update () {
	}
}
