/*
 * Two entry points that play AudioManager button sounds 4 (OK) and 5 (KO).
 */
using UnityEngine;

public class MatchPoint : MonoBehaviour {

	public void playOKSound () {
		AudioManager.instance.playButton (4);
	}

	public void playKOSound () {
		AudioManager.instance.playButton (5);
	}
}
