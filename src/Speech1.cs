/*
 * A coroutine started in Start shows one tutorial line in a GUIText every two seconds, with the
 * counter i choosing the line.
 */
using UnityEngine;
using System.Collections;

public class Speech1 : MonoBehaviour {
	
	private float distance;
	
	public int i;
	public string[] speech;
	public GUIText speechout;


	
	
	void Start () {
		
		speech = new string[] {"Tap to Start", "Tap to Jump", "In the air, tap again \n to use thrusters!", "You can only use \n thrusters once", "but you can also \n use them if falling", "Good luck!", ""};
	
		StartCoroutine(RepeatingFunction());
		
	}
	
	IEnumerator RepeatingFunction() {
		// Starting from i = 0, the first pass shows nothing; i from 1 to 7 shows speech[0] to
		// speech[6], where the final empty line clears the text, and i = 8 only waits.
		while (i <= 8){
		if (i == 1) {
			SetSpeech(speech[(i - 1)]);
			}
		if (i == 2) {
 			SetSpeech(speech[(i - 1)]);
			}
		if (i == 3) {
 			SetSpeech(speech[(i - 1)]);
			}
		if (i == 4) {
 			SetSpeech(speech[(i - 1)]);
			}
		if (i == 5) {
 			SetSpeech(speech[(i - 1)]);
			}
		if (i == 6) {
 			SetSpeech(speech[(i - 1)]);
			}
		if (i == 7) {
 			SetSpeech(speech[(i - 1)]);
			}
		i ++;
		yield return new WaitForSeconds(2);
		}
	}
	
	
	
	public void SetSpeech(string frogspeech) {
		
				
		speechout.text = frogspeech;
	}
}
