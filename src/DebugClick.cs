/*
 * Test hook whose successive clicks fire the two ad callbacks in turn.
 */
using UnityEngine;

public class DebugClick : MonoBehaviour {
	private int count;
	void OnClick()
	{
		// Even counts fire the receive callback and odd counts fire the audio-finished one.
		switch(count%2)
		{
		case 0:
			AdColony.instance.callbackReceiveSuccessful();
			break;
		case 1:
			AdColony.instance.callbackFinishPlayAudio();
			break;
		default:
			break;
		}
		count++;
	}
}
