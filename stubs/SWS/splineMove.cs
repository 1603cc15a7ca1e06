// Replacement for the Simple Waypoint System asset's walker: moves its object from waypoint to waypoint along a looped path.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] waypoints;
        public float speed = 1;
        public int startPoint;
        public int currentPoint;
        public bool moveToPath;
        bool moving;
        int target;

        void Start()
        {
            StartMove();
        }

        void Update()
        {
            if (!moving)
            {
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, waypoints[target], speed * Time.deltaTime);
            if ((transform.position - waypoints[target]).magnitude == 0)
            {
                currentPoint = target;
                target = (target + 1) % waypoints.Length;
            }
        }

        public void StartMove()
        {
            target = startPoint;
            if (!moveToPath)
            {
                transform.position = waypoints[target];
            }
            moving = true;
        }

        public void Stop()
        {
            moving = false;
        }
    }
}
