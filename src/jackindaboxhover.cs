/*
 * On each physics step, pushes the body up when ground lies within hoverDistance below and down
 * otherwise, keeping it near that height.
 */
using UnityEngine;

public class jackindaboxhover : MonoBehaviour {

	public float hoverDistance;
	public float hoverForce;

	
	void FixedUpdate()
	{
		
		if(Physics.Raycast(transform.position, -Vector3.up, hoverDistance))
		{
			
			GetComponent<Rigidbody>().AddForce(Vector3.up*hoverForce);
		}
		else
		{
		
		
			GetComponent<Rigidbody>().AddForce(Vector3.down*hoverForce);
		
		
		}
			
		

	}
}
