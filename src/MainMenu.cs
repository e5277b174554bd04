using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	//this is for setting the size of the button
	private int buttonHeight = 100, buttonWidth = 200, spacing = 10;

	//texture to be shown on the button
	public Texture2D center;

	//to get the sound added in the gameobject so that it can be called
	public AudioSource buttonsound;
	
	public Texture2D logo;

    public float originalWidth = 640; // define here the original resolution
    public float originalHeight = 400; // you can modify these values

    private Vector3 scale;

	public virtual void start()
    {
    }

	public virtual void OnGUI()
    {
        // compute a scale value based on current width
        scale.x = Screen.width/originalWidth; // calculate h scale
        scale.y = Screen.height/originalHeight; // calculate v scale
        scale.z = 1;

        // cache the GUI original matrix
        var svMat = GUI.matrix; // save current matrix

        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

        //calling the function of gui to add the logo
        GUI.Label (new Rect (20, 20, 512, 200), logo, "logo");

        //will place the button below logo on Y axis
        //calling the function the create the Play Game button
        if (GUI.Button(
			new Rect (
				200, 
				(210),
				230, 
				91), 
				center, "PLAY GAME")
		)
        {
			buttonsound.PlayOneShot(audio.clip); 
			Application.LoadLevel("Level 1");
		}

        // restore matrix before returning
        GUI.matrix = svMat; // restore matrix
    }
}
