using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RigidBodyBasedCharacterController : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	float v;
	float h;

	// FixedUpdate is called once per physics step
	void FixedUpdate () {

		v = CrossPlatformInputManager.GetAxis("Vertical");
		h = CrossPlatformInputManager.GetAxis("Horizontal");
		
		float y = transform.eulerAngles.y + h;
		// The turn is applied only while the resulting yaw stays below 75 or above 285 degrees,
		// which keeps the heading within 75 degrees of zero.
		if(y<75||y>285)
		{
			transform.Rotate(0,h,0);
			
		}
		
		// Force is applied along the local x axis, at 20 per unit of vertical input.
		Vector3 targetDelta = Vector3.right * v*20;
		GetComponent<Rigidbody>().AddRelativeForce(targetDelta);
	}
}
