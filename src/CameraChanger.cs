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
		scale.x = Screen.width/originalWidth;
    	scale.y = Screen.height/originalHeight;
    	scale.z = 1;
    	var svMat = GUI.matrix;
    	GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		if(GUI.Button(new Rect(890,20,128,109),cameraTexture,"Camera")){
			whichCamera++;
			changeView();
		}
		GUI.matrix=svMat;
	}
	
	public void changeView () {
		bool started=true;
		if(((Camera)mainCamera.GetComponent(typeof(Camera))).enabled==started && whichCamera==2) {
			((Camera)mainCamera.GetComponent(typeof(Camera))).enabled=false;
			((Camera)frontCamera.GetComponent(typeof(Camera))).enabled=true;
		}
		if(((Camera)frontCamera.GetComponent(typeof(Camera))).enabled==started && whichCamera ==3) {
			((Camera)frontCamera.GetComponent(typeof(Camera))).enabled=false;
			((Camera)leftCamera.GetComponent(typeof(Camera))).enabled=true;
		}
		if(((Camera)leftCamera.GetComponent(typeof(Camera))).enabled==started && whichCamera ==4) {
			((Camera)leftCamera.GetComponent(typeof(Camera))).enabled=false;
			((Camera)rightCamera.GetComponent(typeof(Camera))).enabled=true;
		}
		if(((Camera)rightCamera.GetComponent(typeof(Camera))).enabled==started && whichCamera==5) {
			((Camera)rightCamera.GetComponent(typeof(Camera))).enabled=false;
			((Camera)mainCamera.GetComponent(typeof(Camera))).enabled=true;
			whichCamera=1;
		}
	}

}
