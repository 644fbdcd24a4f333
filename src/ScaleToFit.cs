using UnityEngine;

public class ScaleToFit : MonoBehaviour {
	
	public int calcHeight = 800; 					//Zu vergleichbare Höhe
	public int calcWidth = 480;					//Zu vergleichbare Breite
	public bool bestFit =true;					//Skaliert bestmöglich an Bildschirmformat
	
	// Use this for initialization
	void Start () {
		
		// The reference size is replaced by the current screen before the aspect is computed.
		calcHeight = Screen.height;
		calcWidth = Screen.width;
		
		//Aspectratio (Eignungsgrad)Berechnung vom eingestellten Format
		float aspect = (float)calcWidth/calcHeight;
		
		//Aspectratio vom derzeit genutzen Bildschirm
		float targetaspect = (float)Screen.width / Screen.height;
		
		float scalerX = gameObject.transform.localScale.x/aspect*targetaspect;
		float scalerZ = gameObject.transform.localScale.z/aspect*targetaspect;
		// With bestFit, a screen wider than the reference keeps the original x and z. Otherwise
		// they shrink by targetaspect / aspect, e.g. 0.5 against 0.6 gives 0.833.
		if(bestFit)
		{
			if(aspect<targetaspect)
			{
				scalerX = gameObject.transform.localScale.x;
				scalerZ = gameObject.transform.localScale.z;
				
			}
			else
			{
				scalerX = gameObject.transform.localScale.x/aspect*targetaspect;
				scalerZ = gameObject.transform.localScale.z/aspect*targetaspect;
				
			}
		}
		
		//Transformation anpassen
		gameObject.transform.localScale = new Vector3(scalerX,gameObject.transform.localScale.y,(scalerZ/((float)Screen.height/Screen.width)));
		
		
	}
	
	
}
