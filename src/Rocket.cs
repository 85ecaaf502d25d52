using UnityEngine;

public class Rocket : MonoBehaviour
{
	public ParticleSystem ps;

    // Use this for initialization
    void Start()
    {
	
	}

    // Update is called once per frame
    void FixedUpdate()
    {
		
	}

	public void StartEmission()
	{
		// Stop then Play restarts the system from the beginning even while it is already playing.
		ps.Stop();
		ps.Play();
		ps.enableEmission = true;
	}

	public void StopEmission()
	{
		ps.enableEmission = false;
	}
}
