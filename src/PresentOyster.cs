/*
 * Runs an oyster reward screen. The first press opens the oyster, rolls a prize, spawns it under
 * presentPosition and disables the three buttons. ProcessPresent is not called in this class; it
 * relies on present and wonItem set by OysterPressed, then reports the prize, schedules the next
 * present and saves through gsc. Pearls are then collected two seconds later by CollectPearl,
 * while a won item re-enables the buttons at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;


public class PresentOyster : MonoBehaviour
{
	public Animator anim;  //Animator is the sequence editor in Unity
	public Text topText,bottomText,starfishText; //to access UI Text object in Unity
	public Transform presentPosition;
	public GameObject pearl1, pearl2, pearl3, pearl4, pearl5,starfishImage;

	
	public GameStateControl gsc;
	public Button button1, button2, button3;

	
	private GameObject present, presentInstance;
	public AudioClip presentTune;
	private UnlockableItem wonItem;
	/// <summary>
	/// Set once and never reset here, so OysterPressed does its work only once per component
	/// instance.
	/// </summary>
	private bool oysterOpened = false;

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
	}

	public void PlayAudioClip(){
		AudioSource.PlayClipAtPoint(presentTune, Camera.main.transform.position, 0.75f);					
	}
	
	public void OysterPressed()
	{
		if(!oysterOpened)
		{
			oysterOpened = true;

			anim.SetBool  ("open", true);
			topText.text = string.Empty;
			bottomText.text = string.Empty;

			button1.interactable = false;
			button2.interactable = false;
			button3.interactable = false;

			// Candidate pool is every non-consolation item minus those already unlocked; Remove on
			// an item not in the list does nothing.
			List<UnlockableItem> allAvailableItemList = new List<UnlockableItem>();
			for(int i=0;i<gsc.AllAvailableItems.Count;i++){
				if(gsc.AllAvailableItems[i].type!=UnlockableType.Consolation)
					allAvailableItemList.Add(gsc.AllAvailableItems[i]);
			}
			foreach(UnlockableItem item in gsc.UnlockedItems)
				allAvailableItemList.Remove(item);
			// Range(1, 101) yields 1 to 100, so rolls 1 to 9 win an item, a 9% chance; an empty
			// pool always falls back to a pearl.
			if(UnityEngine.Random.Range(1, 101) < 10 && allAvailableItemList.Count > 0)
			{
				// The integer Range excludes its maximum, so the index stays within the list.
				wonItem = allAvailableItemList[UnityEngine.Random.Range(0, allAvailableItemList.Count)];
				present = wonItem.associatedPrefab;
				gsc.UnlockedItems.Add(wonItem);

				GameStateControl.IncrementAchievementByName("fashionAddict", 1);

				// The won item is equipped at once; a type without a case here sets nothing.
				switch(wonItem.type)
				{
				case UnlockableType.Hat: gsc.currentHatId = wonItem.id; break;
				case UnlockableType.Glasses: gsc.currentGlassesId = wonItem.id; break;
				case UnlockableType.Clothing: gsc.currentClothingId = wonItem.id; break;
				case UnlockableType.Beard: gsc.currentBeardId = wonItem.id; break;
				case UnlockableType.Accessoire: gsc.currentAccessoireId = wonItem.id; break;
				}
			}
			else
			{
				// Weights out of 100: 1–50 pearl1 (50%), 51–70 pearl2 (20%), 71–85 pearl3 (15%),
				// 86–95 pearl4 (10%), 96–100 pearl5 (5%); a roll of 72 gives pearl3.
				int presentIndex = UnityEngine.Random.Range(1, 101);

				if(presentIndex <= 50) present = pearl1;
				else if(presentIndex <= 70) present = pearl2;
				else if(presentIndex <= 85) present = pearl3;
				else if(presentIndex <= 95) present = pearl4;
				else if(presentIndex > 95) present = pearl5;
			}

			presentInstance = (GameObject)Instantiate(present, presentPosition.position, new Quaternion());
			presentInstance.transform.parent = presentPosition;
			presentInstance.transform.localScale = new Vector3(1.0f,1.0f,1.0f);


			// Moves every renderer of the prize, particle renderers included, to the UI_Modelfish
			// sorting layer so it draws on that layer.
			ParticleSystem[] childParticles = presentInstance.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem item in childParticles)
				item.GetComponent<Renderer>().sortingLayerName = "UI_Modelfish";
			
			Renderer[] childRenderers = presentInstance.GetComponentsInChildren<Renderer>();
			foreach(Renderer item in childRenderers)
				item.sortingLayerName = "UI_Modelfish";
				
		}
	}

	/// <summary>
	/// Pearls are recognised by the prefab's name, so pearl prefabs must carry exactly these names;
	/// any other name is treated as a won item and reads wonItem.DisplayName.
	/// </summary>
	private void ProcessPresent()
	{
		// Calls Activate on this object and on each of its ancestors that has it.
		SendMessageUpwards("Activate");


		if(present.name == "brownPearl")
		{
			topText.text = "Brown Pearl! Worth:";
			topText.rectTransform.localPosition = new Vector3(-75,topText.rectTransform.localPosition.y,topText.rectTransform.localPosition.z);

			starfishImage.SetActive(true);
			starfishText.text = "x 50";
			// Collection waits 2 seconds so the worth text stays readable first; the buttons stay
			// disabled until then.
			Invoke("CollectPearl",2.0f);
		}
		else if(present.name == "redPearl")
		{
			topText.text = "Red Pearl! Worth:";
			topText.rectTransform.localPosition = new Vector3(-75,topText.rectTransform.localPosition.y,topText.rectTransform.localPosition.z);

			starfishImage.SetActive(true);
			starfishText.text = "x 100";
			Invoke("CollectPearl",2.0f);
		}
		else if(present.name == "greenPearl")
		{
			topText.text = "Green Pearl! Worth:";
			topText.rectTransform.localPosition = new Vector3(-75,topText.rectTransform.localPosition.y,topText.rectTransform.localPosition.z);

			starfishImage.SetActive(true);
			starfishText.text = "x 150";
			Invoke("CollectPearl",2.0f);
		}
		else if(present.name == "bluePearl")
		{
			topText.text = "Blue Pearl! Worth:";
			topText.rectTransform.localPosition = new Vector3(-75,topText.rectTransform.localPosition.y,topText.rectTransform.localPosition.z);

			starfishImage.SetActive(true);
			starfishText.text = "x 200";
			Invoke("CollectPearl",2.0f);
		}
		else if(present.name == "blackPearl")
		{
			topText.text = "Black Pearl! Worth: 300";
			topText.rectTransform.localPosition = new Vector3(-75,topText.rectTransform.localPosition.y,topText.rectTransform.localPosition.z);

			starfishImage.SetActive(true);
			starfishText.text = "x 300";
			Invoke("CollectPearl",2.0f);
		}
		else
		{
			topText.text = "Unlocked: " + wonItem.DisplayName;
			button1.interactable = true;
			button2.interactable = true;
			button3.interactable = true;
		}
		// Earlier local notifications are cleared before the one for the next present is
		// scheduled.
		NativeToolkit.ClearLocalNotifications();
		
		//schedule present notification
		if(gsc.presentNotifcationsEnabled){
			string message = "Start Blowy Fish to claim your prize!";
			NativeToolkit.ShowLocalNotification("Blowy Fish present ready", message, gsc.currentPresentDelay, "sound_notification", true, "icon_notification", "icon_notification_large");	
			// Requires a PachinkoWin component on the parent object.
			transform.parent.GetComponent<PachinkoWin> ().notificationScheduled = true;
		}
		
		// currentPresentDelay is used as minutes: times 60 it is added to the timestamp, and below
		// it is split into hours and minutes.
		gsc.presentAvailableTime = GameStateControl.getUnixTimestamp() + gsc.currentPresentDelay*60;
		
		bottomText.text = "Next present: ";
		// A delay of 140 shows "2 h 20 m".
		bottomText.text+=Mathf.FloorToInt(gsc.currentPresentDelay/60f)+" h ";	
		bottomText.text+=(gsc.currentPresentDelay%60)+" m ";
		bottomText.text += ", Reminder: ";
		if(gsc.presentNotifcationsEnabled)
			bottomText.text+= "On";
		else
			bottomText.text += "Off";
		
		// Delay grows by 20 per present, capped at 360 (350 becomes 360); the notification and
		// text above use the value before this increase.
		gsc.currentPresentDelay = Mathf.Min(360,gsc.currentPresentDelay + 20);
		
		// Saves after the next present time and the new delay are both set.
		gsc.Save();
	}

	/// <summary>
	/// Assumes the pearl prefab carries a Starfish component; sorting order 100 lifts it above
	/// other renderers on its layer before TriggerCollect.
	/// </summary>
	private void CollectPearl()
	{
		Renderer[] childRenderers = presentInstance.GetComponentsInChildren<Renderer>();
		foreach(Renderer item in childRenderers)
		{
			item.sortingLayerName = "UI_Modelfish";
			item.sortingOrder = 100;
		}

		presentInstance.GetComponent<Starfish>().TriggerCollect();
		gsc.Save();
		button1.interactable = true;
		button2.interactable = true;
		button3.interactable = true;
	}

}
