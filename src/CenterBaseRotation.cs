using UnityEngine;

/// <summary>
/// Spins this object about its local Y axis at f_RotationSpeed degrees per second, e.g. 10 gives
/// about 0.17 degrees per frame at 60 fps.
/// </summary>
public class CenterBaseRotation : MonoBehaviour
{
    public float f_RotationSpeed=10;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x, this.transform.localEulerAngles.y + Time.deltaTime * f_RotationSpeed, this.transform.localEulerAngles.z);
	}
}
