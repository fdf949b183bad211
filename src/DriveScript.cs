/*
 * Drives a vehicle built from WheelColliders and marks checklist spots it rolls over. Each frame
 * Update casts a ray 20 units straight down. When the ray lands on an object tagged as one of the
 * five spots, it asks HudCameraScript to show a progress bar for it. It then turns accelerator,
 * steer and brake into torques and steer angles, and spins the visual wheel models from the rpm of
 * collider 2. Input comes from the public fields and applyBreak/releaseBreak, or from the keyboard
 * in the editor.
 */
using UnityEngine;

public class DriveScript: MonoBehaviour
{
	/// <summary>
	/// Indices 0 to 3 must hold WheelColliders (0 and 1 steer and drive, 2 and 3 only brake), 4 and
	/// 5 are steered visual models and 6 to 9 are spun visual models, so at least ten entries are
	/// needed.
	/// </summary>
	public Transform[] wheels;
	
	public float enginePower = 40F;
	public float brakeValue = 0.05f;
	public float maxSteer = 35F;
	public float divider = 10F;
	public float engineStart;
	public Vector3 centerOfMass;
	public Vector3 centerOfMass_Brake;
	private Vector3 centerOfMass_Normal;

	public float power, brake, steer;
	public float busSpeed;
	public bool raceOn;
	public float accelerator;

	private RaycastHit hit;
	private Ray myRay;

	private GameObject hudCameraObj;
	private HudCameraScript hudScript;

	private RuntimePlatform Platform;
	private GameObject gameplay;

	void Start ()
	{
		Platform = Application.platform;
		centerOfMass_Normal = centerOfMass;

		hudCameraObj = GameObject.Find ("Hud Camera");
		// hudScript stays null when no object is named "Hud Camera", and the tag branches in
		// Update and OnCollisionEnter call it without this check.
		if(hudCameraObj != null){
		     hudScript=hudCameraObj.GetComponent<HudCameraScript>();
		}
	}

	void Update ()
	{
		// The center of mass is rewritten every frame from the field. A brake switches that field
		// to centerOfMass_Brake until the brake is released.
		rigidbody.centerOfMass = centerOfMass;
				
		Vector3 down = transform.TransformDirection (Vector3.down);
		if (Physics.Raycast (transform.position, down, out hit,20)) {

						Debug.DrawLine (transform.position, hit.point, Color.red);

						if(hit.collider.gameObject.tag == "startPosition")
						{
							hudScript.showProgressBar(hit.collider.gameObject);
						}

						if(hit.collider.gameObject.tag == "endPosition")
						{
							hudScript.showProgressBar(hit.collider.gameObject);
						}

						if(hit.collider.gameObject.tag == "gasStation")
						{
							hudScript.showProgressBar(hit.collider.gameObject);
						}

						if(hit.collider.gameObject.tag == "repairShop")
						{
							hudScript.showProgressBar(hit.collider.gameObject);
						}

						if(hit.collider.gameObject.tag == "sleepingPosition")
						{
							hudScript.showProgressBar(hit.collider.gameObject);
						}
				} else {
						if(hudScript != null){
						   hudScript.hideProgressBar();
						}
				}

		// engineStart works as an ignition switch, and 0 leaves power at 0. Example: accelerator
		// 1, enginePower 40 and engineStart 1 give 40, split as 20 motor torque on each of
		// colliders 0 and 1.
		power = accelerator * enginePower * engineStart;
		
		
		// In the editor, on OS X or Windows, keyboard axes replace the touch accelerator and
		// engineStart is ignored.
		if (Platform == RuntimePlatform.OSXEditor || Platform == RuntimePlatform.WindowsEditor) {
				power = Input.GetAxis ("Vertical") * enginePower;
				steer = Input.GetAxis ("Horizontal") * maxSteer;
				
				if (Input.GetKey ("space")) {
						applyBreak ();
				} else {
						releaseBreak ();
				}
		}
		
		// With maxSteer 35, full lock gives the colliders 35/1.5 ≈ 23.3 degrees while the models
		// at 4 and 5 turn 35·1.2 = 42 degrees.
		GetCollider (0).steerAngle = steer / 1.5f;
		GetCollider (1).steerAngle = steer / 1.5f;
		
		getWheel (4).transform.localRotation = Quaternion.Euler (0, steer * 1.2f, 0);
		getWheel (5).transform.localRotation = Quaternion.Euler (0, steer * 1.2f, 0);
		
		if (brake > 0) {
			
			centerOfMass=centerOfMass_Brake;

				// The front wheels get half the brake torque, and their motor torque is cut.
				GetCollider (0).brakeTorque = brake / 2;
				GetCollider (1).brakeTorque = brake / 2;
				GetCollider (2).brakeTorque = brake;
				GetCollider (3).brakeTorque = brake;
				GetCollider (0).motorTorque = 0;
				GetCollider (1).motorTorque = 0;
		} else {
				centerOfMass = centerOfMass_Normal;
				GetCollider (0).brakeTorque = 0;
				GetCollider (1).brakeTorque = 0;
				GetCollider (2).brakeTorque = 0;
				GetCollider (3).brakeTorque = 0;
				GetCollider (0).motorTorque = power / 2;
				GetCollider (1).motorTorque = power / 2;
		}
		
		// This is collider 2's rpm, not a linear speed.
		busSpeed = GetCollider (2).rpm;
		
		// rpm·6 is degrees per second, since one turn per minute is 360 degrees over 60 seconds.
		getWheel (6).transform.Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
		getWheel (7).transform.Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
		getWheel (8).transform.Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
		getWheel (9).transform.Rotate (GetCollider (2).rpm * 6 * Time.deltaTime, 0, 0);
	}

	public void applyBreak ()
	{
				// Scales with mass: a mass of 1000 at 0.05 gives 50, so colliders 2 and 3 get 50
				// and colliders 0 and 1 get 25.
				brake = rigidbody.mass * brakeValue;
	}

	public void releaseBreak ()
	{
				brake = 0;
	}

	void OnCollisionEnter (Collision collision)
	{
		Debug.Log("Collision Test");
		if (collision.gameObject.tag == "Hardle") {
						Debug.Log ("Hardle");
						Handheld.Vibrate ();
						hudScript.consumeLife();
		}
		
		if (collision.gameObject.tag == "UnderPass") {
			   Debug.Log("Underpass detected");
		}
		
	}
	void OnTriggerEnter(Collider c){
		
		if(c.tag == "UnderPass"){
		}
	}
	
	void OnTriggerExit(Collider c){
		
		if(c.tag == "UnderPass"){
			Debug.Log("UnderPass OnTriggerExit");
		}
	}

	GameObject getWheel (int n)
	{
				return wheels [n].gameObject;
	}

	WheelCollider GetCollider (int n)
	{
		return wheels [n].gameObject.GetComponent<WheelCollider> ();
	}
}
