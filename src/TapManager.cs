using UnityEngine;

/// <summary>
/// A tap or click sphere-casts (radius 1, 300 units). Layer 11 objects get pushed; a layer 13 hit
/// unshrinks the jack.
/// </summary>
public class TapManager : MonoBehaviour {
	private GameObject ManagerFeedBack;

	private RaycastHit hit;
	public GameObject Tapeffect;
	public GameObject sucessTap;
	
	public AudioSource SFXAudioHolder;
	public AudioClip BounceSound;


	public float movetime;
	public Jack_Box_Control JIBControl;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// Layer 11 gives mask 2048 and layer 13 gives mask 8192.
		int ballMask = 1 <<11;
		int jackMask = 1 <<13;
		
		//tap screen on ios / android
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{

			
			if(Input.touchCount > 0)
			{
				// Only the frame the touch begins fires, like the one-shot mouse click.
				if (Input.GetTouch(0).phase == TouchPhase.Began )
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
					
					if(Physics.SphereCast(ray,1,out hit, 300f, ballMask))
					{

							Vector3 up = new Vector3(0, 0, 1700);
							// A layer 11 object without a Rigidbody leaves this null.
							Rigidbody rb = hit.collider.GetComponent<Rigidbody>();
							rb.AddForce(up);
							Instantiate(Tapeffect, hit.transform.position, Camera.main.transform.rotation);
						
							SFXAudioHolder.PlayOneShot(BounceSound);


					}
					// This is a separate cast, so one tap can push a ball and unshrink the jack
					// together.
					if (Physics.SphereCast(ray,1,out hit, 300f, jackMask))
					{
						JIBControl.ScaleSmall = false;
					}
				}	
			}
		}
		
		
		//click in the editor on windows / mac
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			
			if (Input.GetMouseButtonDown (0)) // triggers just once when the click begins
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				if(Physics.SphereCast(ray,1,out hit, 300f, ballMask))
				{

						Vector3 up = new Vector3(0, 0, 1700);
						Rigidbody rb = hit.collider.GetComponent<Rigidbody>();
						rb.AddForce(up);
						Instantiate(Tapeffect, hit.transform.position, Camera.main.transform.rotation);
						
						//play a hit sound
						SFXAudioHolder.PlayOneShot(BounceSound);
				}
				if (Physics.SphereCast(ray,1,out hit, 300f, jackMask))
				{
					JIBControl.ScaleSmall = false;
				}
			}	
			
		}
		

	}
}
