using UnityEngine;

public class CameraScript : MonoBehaviour
{
	public static CameraScript Instance; 
	public Transform target;
	public float distance=10.0f;
	public float height =3.0f;
	public float heightDamping=2.0f;
	public float rotationDamping=3.0f;
	public float yRotation=90.0f;
	GameObject _cameraTarget1;
	GameObject _cameraTarget2;
	Transform _OriginalTarget;
	bool isAnimatinShowPlayArea;

	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}

	// Time goes back to normal when the camera goes with its scene, so a level left during the slow
	// motion leaves none behind.
	void OnDisable()
	{
		Time.timeScale = 1f;
	}

	void Start () 
	{
		// A zero entry uses the far clip plane, so only layers 29 and 30 are culled early, at 75
		// and 100 units.
		float[] distances = new float[32];
		distances[29] = 75.0f;
		distances[30] = 100.0f;
		Camera.main.layerCullDistances = distances;

		_OriginalTarget = target;
		// Both objects must be active in the scene; Find returns null otherwise and the next line
		// throws.
		_cameraTarget1 = GameObject.Find("CameraTarget1");
		_cameraTarget2 = GameObject.Find("CameraTarget2");
		target = _cameraTarget1.transform;

		Invoke("setPositionAfterDelay",0f);
	}

	void setPositionAfterDelay ()
	{
		transform.position = target.position;
	}

	float _fAnimationShowTimer;

	//Handle Camera Attaching
	void LateUpdate () 
	{
		if(!target)
			return;
		
		if(GlobalVariables.mGameState == eGAMESTATE.eGS_RUNNING)
		{
			// Reset every frame so the intro target is dropped once running begins.
			target = _OriginalTarget;
			if(!isAnimatinShowPlayArea)
			{
				// With yRotation 90 the camera sits on a line at 90 degrees to the player's
				// heading, distance units away.
				float wantedRotationAngle = target.eulerAngles.y + yRotation;
				float wantedHeight = target.position.y + height;
				
				float currentRotationAngle = transform.eulerAngles.y;
				float currentHeight = transform.position.y;
				
				// Damp the rotation around the y-axis
				currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle,rotationDamping * Time.deltaTime);
				
				// Damp the height
				currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
				
				// Convert the angle into a rotation
				Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
				
				// Set the position of the camera on the x-z plane to:
				// distance meters behind the target
				transform.position = target.position;
				// Only yaw and height are damped; x and z track the target exactly.
				transform.position -= currentRotation * Vector3.forward * distance;
				
				// Set the height of the camera
				Vector3 lCamPos = transform.position;
				lCamPos.y = currentHeight;
				transform.position = lCamPos;
			}
			else
			{
				// Time.deltaTime is scaled, so at timeScale 0.5 this takes about 4 real seconds.
				_fAnimationShowTimer += Time.deltaTime;

				if(_fAnimationShowTimer >= 2f)
				{
					_fAnimationShowTimer = 0f;
					isAnimatinShowPlayArea = false;
					// Undoes the slow motion set by OnAnimationShowTriggerEnter.
					Time.timeScale = 1f;
				}
			}
			// Always look at the target	
			transform.LookAt (target);
		}
		else if (GlobalVariables.mGameState == eGAMESTATE.eGS_PREGAME || GlobalVariables.mGameState == eGAMESTATE.eGS_INTRO)
		{
			// At 60 fps each frame closes about 0.17% of the gap, so the pan eases in without
			// quite arriving.
			transform.position = Vector3.Lerp(transform.position, _cameraTarget2.transform.position, Time.deltaTime * 0.1f);

			transform.LookAt (_OriginalTarget);
		}
		else if(GlobalVariables.mGameState == eGAMESTATE.eGS_FAIL)
		{
			transform.LookAt (_OriginalTarget);
			// Zooms by narrowing the field of view towards 30 degrees.
			GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, 30, Time.deltaTime * 3f);
		}
		else if(GlobalVariables.mGameState == eGAMESTATE.eGS_END)
		{
			// Orbits the player at 10 degrees per second.
			yRotation += Time.deltaTime * 10f;
			target = _OriginalTarget;
			float wantedRotationAngle = target.eulerAngles.y + yRotation;
			float wantedHeight = target.position.y + height;
			
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			
			// Damp the rotation around the y-axis
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle,rotationDamping * Time.deltaTime);
			
			// Damp the height
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			
			// Convert the angle into a rotation
			Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
			
			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			transform.position = target.position;
			transform.position -= currentRotation * Vector3.forward * distance;
			
			// Set the height of the camera
			Vector3 lCamPos = transform.position;
			lCamPos.y = currentHeight;
			transform.position = lCamPos;
			
			// Always look at the target	
			transform.LookAt (target);
		}
	}

	public void CalculatePositionForCameraOnLevelComplete()
	{
		int random = Random.Range(0,2);
		if(random == 0)
			random = -1;
		else
			random = 1;
		// Requires an active object named CameraEndPoint.
		transform.position = GameObject.Find("CameraEndPoint").transform.position;
	}

	public void OnAnimationShowTriggerEnter()
	{
		SoundManager.staticscript_soundMgr.CameraEffects();

		// The integer Range excludes 2, so this picks -1 or 1 evenly.
		int random = Random.Range(0,2);
		if(random == 0)
			random = -1;
		else
			random = 1;
		// Offsets are in the camera's own axes: 25 ahead, 3 down, 10 to a random side.
		transform.position += transform.forward*25 + transform.up * -3 + transform.right * 10 * random;
		Time.timeScale = 0.5f;
		isAnimatinShowPlayArea = true;
	}
}
