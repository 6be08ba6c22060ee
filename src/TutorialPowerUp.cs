/*
 * Power-up pickup for the tutorial: player contact completes a PowerUp step on the active trigger,
 * plays a particle effect and sound, and marks itself collected.
 */
using UnityEngine;

public class TutorialPowerUp : MonoBehaviour {
	
	bool mbCollected;
	
	
	
	void OnTriggerEnter ( Collider other ) {
		
		TutorialTrigger lTut	= TutorialTrigger._ActiveTutorialTrigger;
		if(lTut != null && other.CompareTag("Player")) {
			lTut.OnTutorialComplete(TutorialTrigger.eTutorialType.PowerUp);
		}
		
		if(other.CompareTag("Player")) {
			
			Player lPlayer	= other.GetComponent<Player>();
			lPlayer.PlayParticleWith("CollectPowerParticlePoolHandler", new Vector3(0, 0.7f, 0.5f));
			CSoundManager.Instance.SFXPlayer.Play("FR_Collect_PowerUp");
			mbCollected	= true;
		}
	}
	
	
	
	
	
	void Update () {
		// The object is removed on the following Update.
		if(mbCollected == true) {
			Destroy(this.gameObject);
		}
	}
}
