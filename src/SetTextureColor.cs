using UnityEngine;

/// <summary>
/// Tints its own renderer's material.
/// </summary>
public class SetTextureColor : MonoBehaviour {

	public void RandomizeTextureColor () {
		GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value);
	}
}
