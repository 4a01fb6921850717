/*
 * Loops this object's first AudioSource, muted while StartScene.bChooseMusic is false, and plays
 * the click clip once whenever StartScene.bPlaySoundClicked is set while bChooseSound is true.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

	public AudioClip ClikedSound;
	AudioSource mySound;
	// Use this for initialization
	void Start () {
		AudioSource[] audios = GetComponents<AudioSource>();
		mySound = audios[0];
		mySound.enabled = true;
		mySound.Play();
		mySound.loop = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(StartScene.bChooseSound && StartScene.bPlaySoundClicked ){
			// Clearing the flag makes each request play once.
			StartScene.bPlaySoundClicked = false;
			  AudioSource.PlayClipAtPoint(ClikedSound, Camera.main.transform.position);
		}
		
		if(StartScene.bChooseMusic)
			mySound.mute = false;
		else mySound.mute = true;

	}
}
