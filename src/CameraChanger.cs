/*
 * Switches the view between four cameras with one scaled on-screen button. Start enables only the
 * main camera; each press increments whichCamera, and changeView hands over along the cycle main,
 * front, left, right, then main again.
 */
using UnityEngine;

public class CameraChanger : MonoBehaviour 
{
	public Camera mainCamera;
	public Camera rightCamera;
	public Camera leftCamera;
	public Camera frontCamera;
	public int whichCamera = 1;
	public Texture2D cameraTexture;
	
	public float originalWidth = 640f;  // define here the original resolution
	public float originalHeight = 400f; // you used to create the GUI contents 
	private Vector3 scale;
	
	// Use this for initialization
	void Start () {
		mainCamera.camera.enabled=true;
		frontCamera.camera.enabled=false;
		leftCamera.camera.enabled=false;
		rightCamera.camera.enabled=false;
	}
	
	void OnGUI () {
		// The factors map the reference layout to the real screen, e.g. 1280x800 gives (2, 2, 1),
		// doubling every GUI rect.
		scale.x = Screen.width/originalWidth;
    	scale.y = Screen.height/originalHeight;
    	scale.z = 1;
    	var svMat = GUI.matrix;
    	GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		if(GUI.Button(new Rect(890,20,128,109),cameraTexture,"Camera")){
			whichCamera++;
			changeView();
		}
		// Restoring the saved matrix keeps this scaling out of other OnGUI drawing.
		GUI.matrix=svMat;
	}
	
	public void changeView () {
		// Each check needs both the current camera and the matching count, so one press moves one
		// step; the fifth press resets the count to 1.
		if(mainCamera.enabled && whichCamera==2) {
			mainCamera.enabled=false;
			frontCamera.enabled=true;
		}
		if(frontCamera.enabled && whichCamera ==3) {
			frontCamera.enabled=false;
			leftCamera.enabled=true;
		}
		if(leftCamera.enabled && whichCamera ==4) {
			leftCamera.enabled=false;
			rightCamera.enabled=true;
		}
		if(rightCamera.enabled && whichCamera==5) {
			rightCamera.enabled=false;
			mainCamera.enabled=true;
			whichCamera=1;
		}
	}

}
