using UnityEngine;

/// <summary>
/// The camera during the crane phase, after IntroCamera: follows the crane smoothly and looks at its
/// "CraneView" point.
/// </summary>
public class CraneCameraControl : MonoBehaviour {

	static readonly Vector3 offset = new Vector3(-12f, 9f, 10f);
	const float damping = 2f;
	Transform view;

	void Start () {
		view = GameObject.Find("CraneView").transform;
	}

	void LateUpdate () {
		float t = damping * Time.deltaTime;
		transform.position = Vector3.Lerp(transform.position, view.position + offset, t);
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(view.position - transform.position), t);
	}
}
