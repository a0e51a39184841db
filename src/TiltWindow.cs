/*
 * Tilts the object slightly from its starting rotation, following the device accelerometer and
 * easing toward each new tilt.
 */
using UnityEngine;


public class TiltWindow : MonoBehaviour
{
    public Vector2 range = new Vector2(5f, 3f);

	private Transform mTrans;

	private Quaternion mStart;
	private Vector2 mRot = Vector2.zero;

	

	void Start ()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
	}
	

	void Update ()
	{
		// Scaling by 10 before clamping means about 0.1 g of tilt already reaches the ±1 limit.
		Vector3 acc = Input.acceleration * 10f;

		float rx = Mathf.Clamp(acc.x, -1f, 1f);
		float ry = Mathf.Clamp(acc.y, -1f, 1f);

		mRot = Vector2.Lerp(mRot, new Vector2(rx, ry), Time.deltaTime);
		
		// With the default range, full tilt turns at most 3 degrees around x and 5 around y.
		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
	}
}
