using UnityEngine;

public class windUpKey : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Tilts 36° on z once, then spins 1° per fixed step around y.
		GetComponent<Transform>().Rotate(0.0f,0.0f,36.0f);
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		GetComponent<Transform>().Rotate(0.0f,1.0f,0.0f);
	}
}
