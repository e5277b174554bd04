/*
 * Lowers the cargo's center of mass and reports the cargo as lost when it touches anything not
 * tagged trailer or crate.
 */
using UnityEngine;

public class Cargo : MonoBehaviour
{
	Car carScript;
	
	void Awake () {
		gameObject.rigidbody.centerOfMass=new Vector3(0,-0.35f,0);
		carScript=GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}
	
	void OnCollisionEnter(Collision col) {
		string otherTag=col.gameObject.tag;
		if(otherTag!="trailer" && otherTag!="crate")
		{
			carScript.LostObject();
		}
	}
}
