using UnityEngine;

/// <summary>
/// Shows the jack at SmallFactor of its start scale while ScaleSmall is set, and at its start
/// scale once it is cleared.
/// </summary>
public class Jack_Box_Control : MonoBehaviour {

	public bool ScaleSmall;
	public float SmallFactor = 0.3f;

	private Vector3 startScale;

	void Start () {
		startScale = transform.localScale;
	}

	void Update () {
		if(ScaleSmall){
			transform.localScale = startScale * SmallFactor;
		}else{
			transform.localScale = startScale;
		}
	}
}
