using UnityEngine;

public class rotate : MonoBehaviour {

    public GameObject mid;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Turns mid about its local up axis at 10 degrees per second.
        mid.transform.Rotate(Vector3.up * Time.deltaTime * 10);
    }
}
