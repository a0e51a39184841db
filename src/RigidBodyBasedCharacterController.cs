using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RigidBodyBasedCharacterController : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	float v;
	float h;

	// Update is called once per frame
	void Update () {

		v = CrossPlatformInputManager.GetAxis("Vertical");
		h = CrossPlatformInputManager.GetAxis("Horizontal");
		
		if(transform.eulerAngles.y<75||transform.eulerAngles.y>285)
		{
			transform.Rotate(0,h,0);
			
		}
		
		Vector3 targetDelta = transform.right * v*20;
		GetComponent<Rigidbody>().AddRelativeForce(targetDelta);
	}
}
