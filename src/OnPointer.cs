using UnityEngine;

[System.Serializable]
public partial class OnPointer : MonoBehaviour {
	GameObject lastHitObject;
	

	/// <summary>
	/// Runs every frame over all active touches. lastHitObject is one shared field, so with several
	/// fingers a later Began overwrites an earlier one.
	/// </summary>
	public virtual void Update () {
   	RaycastHit2D hit;
	 for (int i = 0;i < Input.touchCount; ++i) {
				
				// create a ray with values from mobile touch 
  	    Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.GetTouch (i).position);
   	    // 2D raycast from the ray origin along its direction; only colliders with Collider2D are
   	    // found.
   	    hit = Physics2D.Raycast(ray.origin, ray.direction);
				
				// if there is a hit with any object
	     
			if(hit.collider != null){
				// Touches that hit nothing send nothing, so an Ended off any object sends no
				// OnPointerUp; it still ends the tracking below.
				GameObject obj = hit.transform.gameObject;
				// if touch is in the began state 
				if(Input.GetTouch(i).phase == TouchPhase.Began){
					
					// here i keep track of the last object being hit over the began and end phase of the touch
					// because the touch can hit different objects
	       	 lastHitObject = obj;
					 // call "OnPointerDown" on the object that was hit
	        obj .SendMessage("OnPointerDown");
					}
					
				// if the touch has ended... send message to "OnPointerUp"
				if(Input.GetTouch(i).phase == TouchPhase.Ended){	
						// if the touch ended on the object it began on, send "OnPointerUpAsButton"
				 	if (lastHitObject == obj)
	            obj .SendMessage("OnPointerUpAsButton");
					// when touch ends send message to "OnPointerUp"
					obj .SendMessage("OnPointerUp");
						// reset the variable to null
					lastHitObject = null;
					
				}
			}
			else if(Input.GetTouch(i).phase == TouchPhase.Ended)
				lastHitObject = null;
	}
   }
}
