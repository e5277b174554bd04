/*
 * Reports whether the car stands parked in this object's collider: every frame it counts car
 * sensor objects inside the bounds and sets the game's carParked flag.
 */
using UnityEngine;

public class CarParkingSpot : MonoBehaviour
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
        GameObject car = GameObject.FindGameObjectWithTag("car");

        if (car)
        {
            bound = gameObject.collider.bounds;
            GameObject[] carCorners = GameObject.FindGameObjectsWithTag("carsensor");
            foreach (GameObject go in carCorners)
            {
                if (bound.Contains(go.transform.position)) 
                	++corners;

            }
            // Four sensors inside plus a speed under 0.5 km/h (velocity in m/s times 3.6, about
            // 0.14 m/s) mark it parked; with no car the flag is left as it was.
            if (corners >= 4)
            {
            	float kmh=car.rigidbody.velocity.magnitude*3.6f;
                if(kmh<0.5f)
                    gameScript.carParked=true;
                else
                    gameScript.carParked=false;
            }
            else 
                gameScript.carParked=false;
        }
    }
}
