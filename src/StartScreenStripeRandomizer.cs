using UnityEngine;

/// <summary>
/// Colours the title screen's stripes.
/// </summary>
public class StartScreenStripeRandomizer : MonoBehaviour {

	public Renderer[] Stripes;

	public void RandomizeColors () {
		foreach(Renderer stripe in Stripes){
			stripe.material.color = new Color(Random.value, Random.value, Random.value);
		}
	}
}
