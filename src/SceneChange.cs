/*
 * Loading screen that labels the mode being entered, then after one second starts an async load of
 * the other scene: Endless when lastLoadedLevelName is Main, otherwise Main, while animating dots
 * on loadingText.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneChange : MonoBehaviour
{
	public Text gameModeText,loadingText;
	public ScreenFader sf;
	
	
	// Use this for initialization
	void Start ()
	{
		if(GameStateControl.lastLoadedLevelName =="Main")
			gameModeText.text = "Endless Mode";
		else
			gameModeText.text = "Level Mode";

		Invoke("BeginLoad",1.0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	private void BeginLoad()
	{
		if(GameStateControl.lastLoadedLevelName =="Main")
			Application.LoadLevelAsync("Endless");
		else
			Application.LoadLevelAsync("Main");

		AnimateLoadingText ();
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
		
		// Reschedules itself every 0.3 s, cycling Loading, Loading., Loading.., Loading... and
		// back; any other text restarts at Loading.
		Invoke("AnimateLoadingText",0.3f);
	}
}
