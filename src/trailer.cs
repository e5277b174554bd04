/*
 * Counts the trailer hitting any listed obstacle tag as a car crash; other contacts, including
 * crates and walls, are ignored.
 */
using UnityEngine;

public class Trailer : MonoBehaviour
{
	private Car carScript;

	void Awake () {
		carScript=GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}

	void OnCollisionEnter(Collision col) {
		switch (col.gameObject.tag) 
		{
			case "cone":
			case "baricade":
			case "fence":
			case "pole":
			case "garadge":
			case "block":
			case "pipe":
		         carScript.Crashed();
		    break;
		    default:break;
		}
	}
}
