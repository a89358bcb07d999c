using UnityEngine;
using System.Collections;

[System.Serializable]
public class AlertManager : MonoBehaviour {
	public int totalAlertsInList;
	public object  currentAlert;
	public ArrayList  alertList;
	public bool  currentAlertStarted;
	
	public void Start () {
		// Created in Start, so nothing may add alerts before this has run.
		alertList = new ArrayList (  );
	}
	
	public void Update () {
		totalAlertsInList = alertList.Count ;
		if ( totalAlertsInList != 0 ) { //if the list isnt empty
			// Only the head of the queue is handled; every entry must be a Component whose
			// GameObject carries a PlayerAlert.
			currentAlert =  ( ( Component ) alertList [ 0 ] ) . gameObject  . GetComponent ( typeof(PlayerAlert ) );
			PlayerAlert alert = ( PlayerAlert ) currentAlert ;
			// Looked up every frame, so an object tagged Player with a RayCaster must exist. With
			// more than one alert queued, an unseen head that needsToBeSeen returns below before
			// it starts.
			RaycastHit alertHit = ( ( RayCaster ) GameObject . FindGameObjectWithTag ( "Player" ) . GetComponent ( "RayCaster" ) ) . hit; 
				//to know what the player is looking at every frame
			
			if ( alertHit . collider != alert . gameObject . collider &&
				totalAlertsInList > 1 &&
				    alert . needsToBeSeen ) { return; }//boolean logic to check if already had been seen
			
			// Starts the fade-in once per head alert; the flag is cleared only when that alert
			// leaves the queue.
			if ( ! currentAlertStarted ) { //makes sure the next alert trigger wont pop up again and you cant re-enter the alert
				currentAlertStarted = true ;
				alert . StartCoroutine ( alert . FadeInCoroutine (  ) ); //where the animations happen, and when you act on the popup.
			}
			
			if ( alert . needsToBeSeen ) { //if the alert needs to be initiated in the game scene before displaying
				if ( alertHit . collider != alert . gameObject . collider || alertHit . collider == null ) {
				//boolean logic: what happens when you remove your crosshair over the object that acivates the alert.
					alert . StartCoroutine ( alert . GuiDisplayTimer (  ) );
				}
				
				else if ( alert . takesInput ) { //if the alert takes the player input into account with each frame of unity
					// Removal keys "0", "1" and "2" mean mouse buttons; any other string is read
					// as a key name.
					if ( alert . removalKey == "0" || alert . removalKey == "1" || alert . removalKey == "2" ) { 
						//if the removal key from the current alert is a mouse key
						
						     if ( Input . GetMouseButtonDown ( int.Parse ( alert . removalKey ) ) ) { 
							//intParse converts the removal key into an integer, which then gets the current mousebutton by 0,1,2
						     	alert . StartCoroutine ( alert . FadeOutCoroutine (  ) ); //fades out the popup
						}
					}
					
					else if ( Input . GetKeyDown ( alert . removalKey ) ) { //else the removal key is a keyboard key
						alert . StartCoroutine ( alert . FadeOutCoroutine (  ) ); //then simply fade out the popup.
					}
				}
			}
			
			else if ( alert . readyForLerpOut ) { //else if the FadeInCoroutine is completed and it is ready to fadeout
				alert . StartCoroutine ( alert . GuiDisplayTimer (  ) ); 
				//allows the text to fade out
			}
			
			else if ( alert . takesInput ) { //if the alert wants to take input.
				if ( alert . removalKey == "0" || alert . removalKey == "1" || alert . removalKey == "2" ) { 
					//if it is a mouse key the action needs to be taken.
					     if ( Input . GetMouseButtonDown ( int.Parse ( alert . removalKey ) ) ) { 
					     	alert . StartCoroutine ( alert . FadeOutCoroutine (  ) ); 
					     }//same as up above
				}
				
				else  if ( Input . GetKeyDown ( alert . removalKey ) ) { //else just fade out of its a keyboard key.
					alert . StartCoroutine ( alert . FadeOutCoroutine (  ) );
				}
			}
			
			if ( alert . resolveAlert ) { // if a popup has been resolved and all items requires to trigger the end of it are complete
				alert . complete = true ;
			}	
			
			// complete alone is not enough; the alert must also reach readyForLerpIn before it
			// leaves the queue.
			if ( alert . complete && alert . readyForLerpIn && alert . resolveAlert ) {  
			//if a popup has been resolved and all items requires to trigger the end of it are complete and the second fade-in has already popped up
				currentAlertStarted = false ; //Logic check
				if ( alert . removeable ) { //if the alert is suppossed to removed after resolved.
					// Taken before RemoveAt, after which index 0 holds the next alert.
					GameObject removeObject = ( ( Component ) alertList [ 0 ] ) . gameObject ;
					alertList . RemoveAt ( 0 ) ;//remove the first alert.
					Destroy ( removeObject ) ; //destroy the current alert gameObject
				}
				
				else {
					//else we mark the PlayerAlert component of the alert gameObject as no longer enqueued
						( ( PlayerAlert ) ( ( Component ) alertList [ 0 ] ) . gameObject . GetComponent( typeof( PlayerAlert ) ) ) . enqueued = false ; 
					//and remove it from the list
					alertList . RemoveAt ( 0 ) ;
				}
			}	
		}
	}
}
