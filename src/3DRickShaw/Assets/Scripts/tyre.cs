/*
 * Spins each object in wheelTransform every frame about one local axis chosen by direction, at
 * wheelRotationSpeed degrees per second, and Play loads build index 1.
 */
using UnityEngine;

public class tyre : MonoBehaviour {
    public GameObject[] wheelTransform;

    public enum directions { right, left, up, down, back, forward }
    public directions direction;

    /// <summary>
    /// Degrees per second, scaled by Time.deltaTime; for example, at 400 and a 0.02 s frame each
    /// wheel turns 8 degrees in that frame.
    /// </summary>
    public float wheelRotationSpeed = 400.0f;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        foreach(GameObject wheel in wheelTransform)
        {
            // direction holds a single value, so exactly one of these independent checks matches
            // for each wheel, and their order has no effect.
            if(direction == directions.right)
            {
                // Transform.Rotate with a direction vector turns about the wheel's own local axis
                // by default.
                wheel.transform.Rotate(Vector3.right * wheelRotationSpeed * Time.deltaTime);
            }
            if (direction == directions.left)
            {
                wheel.transform.Rotate(Vector3.left * wheelRotationSpeed * Time.deltaTime);
            }
            if (direction == directions.down)
            {
                wheel.transform.Rotate(Vector3.down * wheelRotationSpeed * Time.deltaTime);
            }
            if (direction == directions.up)
            {
                wheel.transform.Rotate(Vector3.up * wheelRotationSpeed * Time.deltaTime);
            }
            if (direction == directions.back)
            {
                wheel.transform.Rotate(Vector3.back * wheelRotationSpeed * Time.deltaTime);
            }
            if (direction == directions.forward)
            {
                wheel.transform.Rotate(Vector3.forward * wheelRotationSpeed * Time.deltaTime);
            }
        }
	}

    public void Play()
    {
        Application.LoadLevel(1);
    }
}
