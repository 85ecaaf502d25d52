using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The polaroid on the game-over panel: a picture of the screen at the moment of death.
/// </summary>
public class PolaroidImage : MonoBehaviour {
	public RawImage photo;

	Texture2D picture;

	public void UpdateImage () {
		picture = new Texture2D (Screen.width, Screen.height);
		picture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		picture.Apply ();
	}

	void ShowPolaroid () {
		photo.texture = picture;
		photo.gameObject.SetActive (true);
	}
}
