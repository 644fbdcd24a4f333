using UnityEngine;

public class Scissor : MonoBehaviour 
{
	public Camera Cam;
	public Rect scissorRect = new Rect (0.0f, 0.0f, 1.0f, 1.0f);
	
	public static void SetScissorRect (Camera cam, Rect r) 
	{
		// Clamps r into the 0..1 viewport. A negative x shrinks the width by the overhang: x -0.2,
		// width 0.5 becomes x 0, width 0.3. Width and height must stay above zero, since the
		// matrices divide by them.
		if (r.x < 0.0f) {
			r.width += r.x;
			r.x = 0.0f;
		}
		if (r.y < 0.0f) {
			r.height += r.y;
			r.y = 0.0f;
		}
		r.width = Mathf.Min (1 - r.x, r.width);
		r.height = Mathf.Min (1 - r.y, r.height);
		
		// Set up the camera to render the whole viewport
		cam.rect = new Rect (0.0f, 0.0f, 1.0f, 1.0f);
		// Resetting with the full rect first gives the projection for the whole viewport, which is
		// then narrowed to r.
		cam.ResetProjectionMatrix();
		Matrix4x4 projectionMatrix = cam.projectionMatrix;
		
		// Set up the camera to render within the scissor rectangle
		cam.rect = r;
		// Technically ScaleAndTranslate is all that's needed, but there is a quirk
		// with scaling a projection matrix with non-invertable depth, like
		// this one, such that the results end up behind the near plane.
		// This is fixed by scaling the near and far planes by the same factor.
		Matrix4x4 ScaleAndTranslate = Matrix4x4.TRS(new Vector3(r.x, r.y,0),Quaternion.identity, new Vector3(r.width, r.height,1));
		Matrix4x4 NearAndFarPlaneScale = Matrix4x4.TRS(new Vector3(1.0f/r.width-1, 1.0f/r.height-1, 0), Quaternion.identity, new Vector3(1.0f/r.width, 1.0f/r.height, 1));
		Matrix4x4 HorizScale = Matrix4x4.TRS(new Vector3(-r.x*2.0f/r.width, -r.y*2.0f/r.height, 0), Quaternion.identity, Vector3.one);
		
		cam.projectionMatrix = HorizScale * NearAndFarPlaneScale * projectionMatrix;
	}
	
	void OnPreRender () 
	{
		// Reapplied before every render, so changes to scissorRect show on the next frame.
		SetScissorRect(Cam, scissorRect);
	}
}
