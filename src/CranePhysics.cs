/*
 * Lets the player steer a crane until the train starts. Arrow keys, or touches on the Up, Down,
 * Left and Right button colliders, slide the crane along its local z axis at 5 units a second and
 * turn MachineBase about its up axis. Its world z is held between the two blocker positions. Start
 * fills the camera and blocker references that Update reads and publishes Instance, so it has to
 * run before the first Update. Steering can also start the instruction hand's EnableHand
 * coroutine. While CheckGoodsFall.Instance.isTrainStart is true, Update does nothing.
 */
using UnityEngine;

public class CranePhysics : MonoBehaviour {
 //crane position left, right, back, front  
    //** Camerafor Crane (camera for ui) Accepts Raycast**//**
    private Camera CraneUicam;
    //craneMachineBase , to rotate crane left and right[and limit crane movement]
    public GameObject MachineBase;
    //crane hydroulics physics 
    public GameObject Hydrolics;
    //crane blockerPoints f/b to front and back of Train
    private Transform FrontBlocker, BackBlocker;
    //CamPoints for crane intro  
    public Transform[] CamPoints;
    //ray to hit the button to move crane
    private Ray ray;
    //hit the position the ray position
    private RaycastHit hit;
    //* to make sure that the crane will not collide with the object we need to disable the collider */
    public GameObject[] Colliders;
    //instance for the script
    public static CranePhysics Instance;
	
	// Use this for initialization
	void Start () {
        // GameObject.Find needs an active object with exactly this name; if there is none, it
        // returns null and the GetComponent call throws.
        CraneUicam = GameObject.Find("CraneControlsCam").GetComponent<Camera >();
        CraneUicam.enabled = true ;
        Instance = this;
        JointPosDown();
        FrontBlocker = GameObject.Find("FrontBlocker").transform;
        BackBlocker = GameObject.Find("BackBlocker").transform;
        // The start sound plays now, and two seconds later changeSound switches to the idle sound;
        // Invoke finds that method by name, so the string must match it.
        SoundController.Instance.StartCraneSound();
        Invoke("changeSound", 2);
	}

    private void changeSound()
    {
        SoundController.Instance.StartCraneIdle(true);
    }

    public void JointPosUp ()
    {
        // Both joint methods tween only the local x rotation, over 0.3 s with linear easing: to 9
        // degrees here and to 2.5 degrees in JointPosDown.
        iTween.RotateTo(Hydrolics.gameObject, iTween.Hash("x",9f, "time",0.3f, "easeType", iTween.EaseType.linear, "islocal", true));
    }

    public void JointPosDown()
    {
        iTween.RotateTo(Hydrolics.gameObject, iTween.Hash("x",2.5f, "time",0.3f, "easeType", iTween.EaseType.linear, "islocal", true));
    }

    public void DisableAllColliders()
    {
        for (int i = 0; i < Colliders.Length; i++)
        {
            // Objects with no Collider are skipped, and only the Collider component is switched
            // off, so each object stays active and its renderer is untouched.
            if (Colliders[i].GetComponent<Collider>())
            {
                Colliders[i].GetComponent<Collider>().enabled = false;
            }
        }
    }
	// Update is called once per frame
	void Update () {
        //* crane can move in between the trains only */
        if (CheckGoodsFall.Instance.isTrainStart == false)
        {
            // Clamping comes before this frame's input, so a move can carry the crane past a
            // blocker for one frame until the next Update pulls it back. FrontBlocker's z must not
            // exceed BackBlocker's for this to act as a range.
            float MinZ = FrontBlocker.transform.position.z;
            float MaxZ = BackBlocker.transform.position.z;
            transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Clamp(transform.position.z, MinZ, MaxZ));


            if (Input.GetKey(KeyCode.UpArrow))
            {
                // Translate uses local space, so back is the crane's own -z. At 5 units a second
                // and 50 frames a second, one frame moves it 0.1 units.
                transform.Translate(Vector3.back * 5 * Time.smoothDeltaTime);
                if(CraneInstruction.Instance)
                {
                    // Each key hides the hand hint only at its own help step: forward at 3, right at
                    // 1, left at 4.
                    if(CraneInstruction.Instance.helpCount == 3)
                    {
                        if (CraneInstruction.Instance.HandImg)
                        {
                            if (CraneInstruction.Instance.HandImg.activeSelf)
                            {
                                StartCoroutine(CraneInstruction.Instance.EnableHand(false, 0.5f, CraneInstruction.Instance.Pos1));
                            }
                        }
                    }
                }
            }
            // Down moves the crane forward along its local z and never touches the hand hint, by
            // key or by touch.
            if (Input.GetKey(KeyCode.DownArrow))
            {
                transform.Translate(Vector3.forward * 5 * Time.smoothDeltaTime);
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                // Rotate defaults to local space, so MachineBase turns about its own up axis at
                // 100 degrees a second; the touch buttons turn it at 150.
                MachineBase.transform.Rotate(100 * Vector3.up * Time.smoothDeltaTime);
                if (CraneInstruction.Instance)
                {
                    if (CraneInstruction.Instance.HandImg && CraneInstruction.Instance.helpCount == 1)
                    {
                        if (CraneInstruction.Instance.HandImg.activeSelf)
                        {
                            StartCoroutine(CraneInstruction.Instance.EnableHand(false, 0.5f, CraneInstruction.Instance.Pos1));
                        }
                    }
                }
            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                MachineBase.transform.Rotate(100 * Vector3.down * Time.smoothDeltaTime);
                if (CraneInstruction.Instance)
                {
                    if (CraneInstruction.Instance.HandImg && CraneInstruction.Instance.helpCount == 4)
                    {
                        if (CraneInstruction.Instance.HandImg.activeSelf)
                        {
                            StartCoroutine(CraneInstruction.Instance.EnableHand(false, 0.5f, CraneInstruction.Instance.Pos1));
                        }
                    }
                }
            }
			// Each touch is handled on its own, so two fingers resting on Up move the crane twice
			// in one frame, at 10 units a second.
			if (Input.touchCount > 0)
			{
				foreach (Touch touch in Input.touches)
				{
					// Ended and Canceled touches are skipped, so a button acts on every frame a
					// finger stays on it.
					if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
					{					
                        // Rays are cast from the crane UI camera, not the main camera, and the
                        // nearest collider hit is matched by its exact name.
                        ray = CraneUicam.ScreenPointToRay(touch.position);
                        if (Physics.Raycast(ray, out hit))
						{
							string hitname = hit.collider.name;
							if(hitname == "Up")
							{
                                transform.Translate(Vector3.back * 5 * Time.smoothDeltaTime);
                                if (CraneInstruction.Instance)
                                {
                                    if (CraneInstruction.Instance.helpCount == 3)
                                    {
                                        if (CraneInstruction.Instance.HandImg)
                                        {
                                            if (CraneInstruction.Instance.HandImg.activeSelf)
                                            {
                                                StartCoroutine(CraneInstruction.Instance.EnableHand(false, 0.5f, CraneInstruction.Instance.Pos1));
                                            }
                                        }
                                    }
                                }
							}
							if(hitname == "Down")
							{							
                                transform.Translate(Vector3.forward * 5 * Time.smoothDeltaTime);
							}
							
							if(hitname == "Right")
							{
                                MachineBase.transform.Rotate(150 * Vector3.up * Time.smoothDeltaTime);
                                if (CraneInstruction.Instance)
                                {
                                    // Unlike the Right and Left arrow keys, the touch buttons
                                    // check no helpCount, so they start EnableHand at any help
                                    // step while the hand is shown.
                                    if (CraneInstruction.Instance.HandImg)
                                    {
                                        if (CraneInstruction.Instance.HandImg.activeSelf)
                                        {
                                            StartCoroutine(CraneInstruction.Instance.EnableHand(false, 0.5f, CraneInstruction.Instance.Pos1));
                                        }

                                    }
                                }

							}
							if(hitname == "Left")
							{
                                MachineBase.transform.Rotate(150 * Vector3.down * Time.smoothDeltaTime);
                                if (CraneInstruction.Instance)
                                {
                                    if (CraneInstruction.Instance.HandImg)
                                    {
                                        if (CraneInstruction.Instance.HandImg.activeSelf)
                                        {
                                            StartCoroutine(CraneInstruction.Instance.EnableHand(false, 0.5f, CraneInstruction.Instance.Pos1));
                                        }
                                    }
                                }
							}

							
							
						}
					}
				}
			}			
				
		}
	}
}
