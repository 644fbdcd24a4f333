/*
 * Flickers a light: when a per-frame countdown reaches zero, the light takes a random intensity
 * between MinimumValue and MaximumValue and the plane renderer is hidden for that one frame.
 */
using UnityEngine;

public class FlickeringLigth : MonoBehaviour {

	public Light LightToAffect;
	public float IntervalTime;
	public float TimeCount;
	public float MinimumValue;
	public float MaximumValue;
	public Material BeamMaterialToAffect;
	public float MinimumAlpha;
	public float MaximumAlpha;
	public MeshRenderer PlaneRenderer;

	// Use this for initialization
	void Start () {
		// The first countdown uses the IntervalTime set in the Inspector, because it is randomized
		// only after this line.
		TimeCount = IntervalTime;
		BeamMaterialToAffect = PlaneRenderer.sharedMaterial;
		IntervalTime = Random.Range (0.01f, 0.028f);
	}
	
	// Update is called once per frame
	void Update () {
		TimeCount -= Time.deltaTime;

		PlaneRenderer.enabled = true;
		if (TimeCount <= 0) {
			PlaneRenderer.enabled = false;
			LightToAffect.intensity = Random.Range (MinimumValue, MaximumValue);
			IntervalTime = Random.Range (0.2f, 0.7f);
			TimeCount = IntervalTime;
		}
	}
}
