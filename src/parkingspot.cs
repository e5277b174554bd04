/*
 * Reports whether the trailer stands parked in this object's collider by counting trailer sensor
 * objects inside its bounds every frame and setting the game's trailerParked flag.
 */
using UnityEngine;

public class parkingspot : MonoBehaviour
{

    bool parked = false;
    game gameScript;

    // Use this for initialization
    void Start()
    {
        gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
    }

    void Update()
    {
    	int corners=0;
    	Bounds bound;
        GameObject trailer = GameObject.FindGameObjectWithTag("trailer");
        if (trailer)
        {
            bound = gameObject.collider.bounds;
            GameObject[] trailerCorners = GameObject.FindGameObjectsWithTag("sensor");
            foreach (GameObject go in trailerCorners)
            {
                if (bound.Contains(go.transform.position)) 
                	++corners;

            }
            // Five sensors inside and a speed under 0.5 km/h mark it parked; with no trailer the
            // flag keeps its last value.
            if (corners >= 5)
            {
            	float kmh=trailer.rigidbody.velocity.magnitude*3.6f;
                if(kmh<0.5f)
                    gameScript.trailerParked=true;
                else
                    gameScript.trailerParked=false;
            }
            else 
                gameScript.trailerParked=false;
        }
    }
}
