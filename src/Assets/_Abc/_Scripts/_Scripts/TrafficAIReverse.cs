/*
 * Stops a spline-moving object and its walk animation while an object tagged "vehicle" is inside
 * this trigger. Five seconds after the vehicle leaves, it restarts the movement one waypoint back
 * from where it stopped.
 */
using UnityEngine;


public class TrafficAIReverse : MonoBehaviour {
    private AudioSource aud;
    public SWS.splineMove obj;
    public SWS.splineMove walk;
    int temppoint;

   private void Start () {
	
	}
	
	private void Update () {
	}

    void OnTriggerEnter(Collider other) {

               if (other.gameObject.tag=="vehicle")
            {

            print("Hit..............................");
                // Cancels a pending restart, so a vehicle arriving within 5 s of the last one
                // leaving keeps the walker stopped.
                CancelInvoke("restart");
                obj.gameObject.GetComponent<SWS.splineMove>().Stop();
                walk.gameObject.GetComponent<Animation>().enabled = false;

            }
    }
    void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "vehicle")
            {        
                Invoke("restart", 5);
            }
        }



        public void restart()
        {
        temppoint = obj.gameObject.GetComponent<SWS.splineMove>().currentPoint;
        // Steps back one waypoint: stopped at 20, it restarts at 19. At 0 or 58 it restarts at 1
        // instead.
        if(temppoint == 58 || temppoint == 0)
        {
            temppoint = 1;
        }
        else
        {
            temppoint = temppoint - 1;
        }

        obj.gameObject.GetComponent<SWS.splineMove>().startPoint = temppoint;

        // Sets startPoint and moveToPath before StartMove, so the walker moves to that waypoint
        // before resuming the path.
        obj.gameObject.GetComponent<SWS.splineMove>().moveToPath = true;

            obj.gameObject.GetComponent<SWS.splineMove>().StartMove();

            walk.gameObject.GetComponent<Animation>().enabled = true;

        }

     }
