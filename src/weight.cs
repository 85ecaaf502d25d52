using UnityEngine;

public class weight : MonoBehaviour
{
	float currentScale=0.1f;
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		// Steps through 0.2, 0.3 and so on until x reaches 1.0; z stays 1.
		if(GetComponent<Transform>().localScale.x <1.0f)
		{
			currentScale+=0.1f;
			GetComponent<Transform>().localScale = new Vector3(currentScale,currentScale,1);
		}
	}
}
