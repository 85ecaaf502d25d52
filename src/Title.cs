/*
 * Title screen that begins loading on its first fixed update without waiting for a tap: it stops
 * particle emission, starts an async load of Endless if that was lastModeName and of Main
 * otherwise, hides the tap prompt and animates loading dots.
 */
using UnityEngine;

public class Title : MonoBehaviour
{
	public GameStateControl gsc;
	public UnityEngine.UI.Text clickToStartText,loadingText;
	public ParticleSystem ps;

	private bool sceneChangeStarted = false;
	// Use this for initialization
	void Start ()
	{
		clickToStartText.text = "Tap to start";
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		if(!sceneChangeStarted)
		{
			ps.enableEmission = false;
			// Flag keeps the load from starting again on later fixed updates.
			sceneChangeStarted = true;
		
			if(gsc.lastModeName!=null && gsc.lastModeName!=string.Empty)
			{
				if(gsc.lastModeName =="Endless")
					Application.LoadLevelAsync(gsc.lastModeName);
				else
					Application.LoadLevelAsync("Main");
			}
			else
				Application.LoadLevelAsync("Main");

			clickToStartText.enabled = false;
			AnimateLoadingText ();
		}
	}

	private void AnimateLoadingText()
	{
		switch (loadingText.text)
		{
		case("Loading"): loadingText.text = "Loading."; break;
		case("Loading."): loadingText.text = "Loading..";break;
		case("Loading.."): loadingText.text = "Loading...";break;
		default: loadingText.text = "Loading";break;
		}
		
		Invoke("AnimateLoadingText",0.3f);
	}	
}
