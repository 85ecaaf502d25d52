/*
 * Shows a hint when the player can afford an unlock or a free present is waiting. CheckState
 * resets the hint, fills the text and schedules Activate after three seconds; Activate starts the
 * text's Animator and sets displayRequired, after which FixedUpdate fades the logo to transparent.
 */
using UnityEngine;
using UnityEngine.UI;
public class TipTextGroup : MonoBehaviour {
	public Image logo;
	public Text tipText;
	public GameObject textObject;
	public GameStateControl gsc;
	private bool displayRequired=false;
	float currentAlpha=1.0f;
	
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(displayRequired){
			if(currentAlpha>0)
			{
				// Drops 0.01 per fixed step, so a full fade from 1.0 takes about 100 steps; Max
				// keeps alpha from going below zero.
				currentAlpha=Mathf.Max(0.0f,currentAlpha-0.01f);
				logo.color = new Color(logo.color.r,logo.color.g,logo.color.b,currentAlpha);
			}
		}
	}
	
	void Activate()
	{
		displayRequired=true;
		textObject.GetComponent<Animator>().enabled = true;
	}
	
	/// <summary>
	/// Resets first, a pending Activate included. If both conditions hold, the present tip
	/// overwrites the starfish tip and Activate is invoked twice.
	/// </summary>
	public void CheckState(){
		displayRequired=false;
		CancelInvoke("Activate");
		textObject.SetActive(false);
		currentAlpha=1.0f;
		logo.color = new Color(logo.color.r,logo.color.g,logo.color.b,currentAlpha);
		
		// Both tips need at least 3 deaths counted in deathsSinceToDo; the present tip also needs
		// more than 5 unlocked items and a present time already reached.
		if(gsc.starfishCount>=gsc.gambleFee && gsc.deathsSinceToDo>=3){
			tipText.text = "You have collected enough starfish to unlock new items! ";
			tipText.text += "Tap";
			tipText.text += " the flashing button below to start!";
			textObject.SetActive(true);
			Invoke("Activate",3.0f);
		}
		
		if(gsc.presentAvailableTime <= GameStateControl.getUnixTimestamp() && gsc.UnlockedItems.Count>5 && gsc.deathsSinceToDo>=3){
			tipText.text = "A free present is waiting for you! No strings attached. ";
			tipText.text += "Tap";
			tipText.text += " the flashing button below to start!";
			textObject.SetActive(true);
			Invoke("Activate",3.0f);
		}
	}
}
