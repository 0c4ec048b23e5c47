using UnityEngine;

/// <summary>
/// Speed is multiplied in once at Start, and Update then rotates by that many degrees a second.
/// </summary>
public class rotateComponent : MonoBehaviour {
	
	public float xx;
	public float yy;
	public float zz;
	public float speed;
	
	// Use this for initialization
	void Start () {
		xx=xx*speed;
		yy=yy*speed;
		zz=zz*speed;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(xx*Time.deltaTime,yy*Time.deltaTime,zz*Time.deltaTime);
	}
}
