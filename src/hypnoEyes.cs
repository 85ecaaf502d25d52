using UnityEngine;

public class hypnoEyes : MonoBehaviour
{
	public Transform leftEye,rightEye;

    // Use this for initialization
    void Start()
    {
	
	}

    // Update is called once per frame
    void FixedUpdate()
    {
		// Turns 5° per fixed step in opposite directions, about 250°/s at 50 steps per second.
		leftEye.Rotate(0.0f,0.0f,5.0f); 
		rightEye.Rotate(0.0f,0.0f,-5.0f); 	
	}
}
