/*
 * Drives the car from four on-screen touch buttons and the Space key, and reports crashes and lost
 * cargo to the game script. FixedUpdate turns touches into a forward or reverse input and a
 * steering angle, then sets brake or motor torque on all four wheel colliders. The crashed,
 * lostObj, outOfTime, clear and pause flags cut motor torque; OnGUI adds a hook button that
 * couples or uncouples the trailer guide.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
	public WheelCollider frontRight,frontLeft,backRight,backLeft;
	public float maxAngle;
	public float maxTorque;
	public int brakeTorque=0;
	[HideInInspector]
	public float wheelAngle;
	public float turnSpeed;
	[HideInInspector]
	public bool lostObj=false;
	[HideInInspector]
	public bool crashed=false;
	[HideInInspector]
	public bool outOfTime=false;
	[HideInInspector]
	public bool clear=false;
	[HideInInspector]
	public game gameScript;
	[HideInInspector]
	public bool pause=false;

	public GUITexture gasButton;
	public GUITexture brakeButton;
	public GUITexture leftTurnButton;
	public GUITexture rightTurnButton;
	public float originalWidth = 1024f;  // define here the original resolution
	public float originalHeight = 768f; // you used to create the GUI contents 
	private Vector3 scale;
	
	public int motorInputTouch=0;
	public int motorGeriTouch=0;

	public float brakePower=200;
	
	public Texture2D hookTexture;

	void Awake()
	{
		// Buttons are found by object name, so the scene must hold objects with these names, each
		// carrying a GUITexture.
		gasButton=GameObject.Find("gaz").guiTexture;
		brakeButton=GameObject.Find("firen").guiTexture;
		leftTurnButton=GameObject.Find("solyon").guiTexture;
		rightTurnButton=GameObject.Find("sagyon").guiTexture;
	}
	
	void Start()
	{
		// Lowers the center of mass to 0.05 units below the body's origin, which makes the car
		// harder to tip over.
		rigidbody.centerOfMass=new Vector3(0,-0.05f,0);
		gameScript=GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	}
	
	void FixedUpdate () {
		
		// Buttons only register while a touch is held still; any touch that ends, wherever it was,
		// clears both drive inputs.
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Stationary && brakeButton.HitTest(touch.position))
				motorGeriTouch=-1;
			else if(touch.phase == TouchPhase.Ended)
			{
				if(brakeButton)
				{
					motorGeriTouch=0;
				}
			}
				
			if(touch.phase == TouchPhase.Stationary && gasButton.HitTest(touch.position))
				motorInputTouch=1;
			else if(touch.phase == TouchPhase.Ended)
			{
				if(gasButton)
				{
					motorInputTouch=0;
				}
			}
			
			if(touch.phase == TouchPhase.Stationary && leftTurnButton.HitTest(touch.position))
			{
			    // Steering moves by turnSpeed times the step time per held touch, e.g. 60 times
			    // 0.02 gives 1.2 degrees, and is clamped at the limit on the next step; nothing
			    // here recenters it.
			    if(wheelAngle > -maxAngle){wheelAngle -= turnSpeed * Time.deltaTime;}	else wheelAngle=-maxAngle;

				frontRight.steerAngle = wheelAngle;
				frontLeft.steerAngle = wheelAngle;
			}
			
			if(touch.phase == TouchPhase.Stationary && rightTurnButton.HitTest(touch.position))
			{
				if(wheelAngle < maxAngle){wheelAngle += turnSpeed * Time.deltaTime;}	else wheelAngle=maxAngle;

				frontRight.steerAngle = wheelAngle;
				frontLeft.steerAngle = wheelAngle;
			}
		}
		
		// Space or a cleared level applies brakeTorque to every wheel and cuts motor torque.
		if(Input.GetKey(KeyCode.Space) || clear==true)
		{
			backLeft.brakeTorque=brakeTorque;
			backRight.brakeTorque=brakeTorque;
			frontLeft.brakeTorque=brakeTorque;
			frontRight.brakeTorque=brakeTorque;
			backLeft.motorTorque=0;
			backRight.motorTorque=0;
			frontLeft.motorTorque=0;
			frontRight.motorTorque=0;
		}
		else
		{
			backRight.brakeTorque=0;	
			backLeft.brakeTorque=0;
			frontRight.brakeTorque=0;	
			frontLeft.brakeTorque=0;
			
			// Gas takes priority over reverse, and any raised state flag leaves the car coasting;
			// torque scales with step time, e.g. maxTorque 5000 at 0.02 s gives 100.
			if(motorInputTouch!=0 && crashed==false && lostObj==false && outOfTime==false && clear==false && pause==false)
			{
				backRight.motorTorque=maxTorque*motorInputTouch*Time.deltaTime;
				backLeft.motorTorque=maxTorque*motorInputTouch*Time.deltaTime;
				frontRight.motorTorque=maxTorque*motorInputTouch*Time.deltaTime;
				frontLeft.motorTorque=maxTorque*motorInputTouch*Time.deltaTime;
			}
			else if(motorGeriTouch!=0 && crashed==false && lostObj==false && outOfTime==false && clear==false && pause==false)
			{
				backRight.motorTorque=maxTorque*motorGeriTouch*Time.deltaTime;
				backLeft.motorTorque=maxTorque*motorGeriTouch*Time.deltaTime;
				frontRight.motorTorque=maxTorque*motorGeriTouch*Time.deltaTime;
				frontLeft.motorTorque=maxTorque*motorGeriTouch*Time.deltaTime;
			}
			else
			{
				backRight.motorTorque=0;
				backLeft.motorTorque=0;
				frontLeft.motorTorque=0;
				frontRight.motorTorque=0;
			}
		}		
	}
	
	void OnGUI () {
		scale.x = Screen.width/originalWidth;
    	scale.y = Screen.height/originalHeight;
    	scale.z = 1;
    	var svMat = GUI.matrix;
    	GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
	
		if(GUI.Button(new Rect(15,200,75,87),hookTexture,"HOOK"))
		{	
			GameObject guide=GameObject.FindGameObjectWithTag("guide");
			GameObject hookObj=GameObject.FindGameObjectWithTag("hook");
			// Starting at float.MaxValue means a missing guide or hook never passes the 0.8 unit
			// range check.
			float distance=float.MaxValue;
			if(guide && hookObj)
				distance=Vector3.Distance(guide.transform.position, hookObj.transform.position);
			if(distance<0.8f)
			{
				// A non-kinematic guide is free, so the press couples it; a kinematic one is
				// already coupled, so the press releases it.
				if(!guide.rigidbody.isKinematic)
					guide.GetComponent<Guide>().MakeConnection();
				else
					guide.GetComponent<Guide>().DisconnectTrailer();
			}
		}
		GUI.matrix=svMat;
	}

	void OnCollisionEnter(Collision col)
	{
		// Only the listed obstacle tags count as a crash; any other contact is ignored.
		switch (col.gameObject.tag)
		{
			case "cone":
			case "baricade":
			case "crate":
			case "fence":
			case "pole":
			case "wall":
			case "block":
			case "pipe":
				Crashed();
			break;
			default:break;
		}
	}

	public void Crashed()
	{
		crashed=true;
		gameScript.Crashed();
	}

	public void LostObject()
	{
		lostObj=true;
		gameScript.CargoLost();
	}

	/// <summary>
	/// OutOfTime, Clear and Pauses only raise flags that FixedUpdate reads; nothing here lowers
	/// them again.
	/// </summary>
	public void OutOfTime()
	{
		outOfTime=true;
	}

	public void Clear()
	{
		clear=true;
	}

	public void Pauses()
	{
		pause=true;
	}
}
