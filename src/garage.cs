/*
 * Checks whether the car or the trailer sits stopped inside this object's collider and writes the
 * result to the game script's carParked and trailerParked flags. Each check counts tagged sensor
 * objects within the collider bounds, then tests speed against 0.5 km/h; with no matching vehicle
 * its flag is left untouched.
 */
using UnityEngine;

public class Garage : MonoBehaviour
{
    public bool parkCar = false;
    public bool parkTrailer = false;
    private game gameScript;

    // Use this for initialization
    void Start ()
    {
        gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
        // Turning on parkCar forces parkTrailer off, so a garage checks at most one vehicle.
        if(parkCar)
            parkTrailer=false;
    }

    // Update is called once per frame
    void Update ()
    {
        if (parkCar)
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
                // All four car sensors must be inside before the speed test, converted from m/s by
                // 3.6, runs.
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
        if (parkTrailer)
        {
            int corners=0;
            Bounds bound;
            GameObject trailer = GameObject.FindGameObjectWithTag("trailer");
            if (trailer)
            {
                bound = gameObject.collider.bounds;
                GameObject[] corner = GameObject.FindGameObjectsWithTag("sensor");
                foreach (GameObject go in corner)
                {
                    if (bound.Contains(go.transform.position)) 
                        ++corners;
                }
                // The trailer needs five of its sensor objects inside instead of four.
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
}
