/*
 * Tutorial firefly: when the player touches it, it completes a firefly tutorial step, plays
 * collect particles and sound, and flags itself for removal.
 */
using UnityEngine;

public class TutorialFly : MonoBehaviour {
	
	bool mbCollected;
	
	
	
	void OnTriggerEnter ( Collider other ) {
		TutorialTrigger lTut	= TutorialTrigger._ActiveTutorialTrigger;
		// The active trigger only acts on this when its own type is FireFly.
		if(lTut != null && other.CompareTag("Player")) {
			lTut.OnTutorialComplete(TutorialTrigger.eTutorialType.FireFly);
		}
		
		if(other.CompareTag("Player")) {
			
			Player lPlayer	= other.GetComponent<Player>();
			lPlayer.PlayParticleWith("CollectParticlePoolHandler", new Vector3(0, 0, 0));
			lPlayer.PlayParticleWith("FireFlyCatchParticlePoolHandler", new Vector3(0, 0.7f, 0.2f));
			CSoundManager.Instance.SFXPlayer.Play("FR_Collect_FireFly");
			mbCollected	= true;
		}
	}
	
	
	
	
	
	void Update () {
		// Destruction waits for the next Update after the trigger fired.
		if(mbCollected == true) {
			Destroy(this.gameObject);
		}
	}
}
